/*
 * Test hook: a UI click opens the league information panel.
 */
using UnityEngine;

public class LeagueInformationTest : MonoBehaviour 
{
    public void OnClick()
    {
        LeagueInformationManager.DoShow();
    }
}
