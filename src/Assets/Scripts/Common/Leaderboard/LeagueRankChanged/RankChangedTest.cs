/*
 * Test hook whose OnClick handler does nothing.
 */
using UnityEngine;

public class RankChangedTest : MonoBehaviour
{
    public void OnClick()
    {
    }
}
