/*
 * Test hook: a UI click opens the leaderboard panel.
 */
using UnityEngine;

public class LeaderboardTest : MonoBehaviour 
{

	void Start () 
	{
	
	}

	public void OnClick()
	{
		LeaderboardManager.DoShow();
    }
}
