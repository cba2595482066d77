/*
 * Test hook whose OnClick handler does nothing.
 */
using UnityEngine;

public class ViewCharacterTest : MonoBehaviour
{
    public void OnClick()
    {
    }
}
