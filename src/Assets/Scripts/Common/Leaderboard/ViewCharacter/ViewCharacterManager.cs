/*
 * Opens the character profile panel under the scene Canvas, passing the character and league type
 * straight to the controller's DoShow and returning its coroutine.
 */
using UnityEngine;

public class ViewCharacterManager : BaseManager<ViewCharacterManager, ViewCharacterController>
{
    protected override string GetPrefabPath()
    {
        return "Leaderboard/ViewCharacter/PanelViewCharacter";
    }

    protected override Transform GetParent()
    {
        return GameObject.Find("Canvas").transform;
    }

    public static Coroutine DoShow(LeaderboardCharacter character, League.LeagueType typeLeague)
    {
        return Controller.DoShow(character, typeLeague);
    }


}
