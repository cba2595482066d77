/*
 * Shows a leaderboard character's profile. SetValues stores the character and league type and
 * rebuilds only when needed. DoRefresh fills in the name, score and league text and places copies
 * of the matching player and up to two pets. DoShow activates the panel, plays Show and yields
 * until the Hide wait ends after the close button triggers Hide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ViewCharacterController : MonoBehaviour
{
    public Text textName;
    public Text textScore;
    public Text textLeague;

    public RectTransform panelPetA;
    public RectTransform panelPetB;
    public RectTransform panelCharacter;

    public Text textLevelPetA;
    public Text textLevelPetB;
    public Text textLevelCharacter;

    public Animator anim;

    public DataPetList dataPetList;
    public DataPlayerList dataPlayerList;

    public LeaderboardCharacter character;
    /// <summary>
    /// Stored alongside character because DoRefresh reads both.
    /// </summary>
    private League.LeagueType typeLeague;

    public Coroutine DoShow(LeaderboardCharacter character, League.LeagueType typeLeague)
    {
        SetValues(character, typeLeague);
        gameObject.SetActive(true);
        return StartCoroutine(Routineshow());
    }

    public IEnumerator Routineshow()
    {
        anim.SetTrigger("Show");
        yield return StartCoroutine(anim.WaitForFinish("Hide"));

    }

    public void DoHide()
    {
        anim.SetTrigger("Hide");
    }

    public void SetValues(LeaderboardCharacter character, League.LeagueType typeLeague)
    {
        // A different character, or any entry flagged as the user, is rebuilt, so the user's
        // changed name is read again. Showing the same non-user character again keeps the existing
        // images and text, including the league type from the earlier call.
        if(character != this.character || character.isUser)
        {
            this.character = character;
            this.typeLeague = typeLeague;

            DoRefresh();
         }
    }


    public void DoRefresh()
    {
        // Only the user's own entry uses the name from PlayerSetting; every other entry shows its
        // leaderboard name.
        if (character.isUser && PlayerSetting.Instance.isNameChanged)
        {
            textName.text = PlayerSetting.Instance.playerName;
        }
        else
        {
            textName.text = character.name;
        }
        textScore.text = character.score.ToString();
        textLeague.text = typeLeague.ToString();

        Debug.Log(character.idCharacter.ToString());
        // ClearChildren runs on each panel before a new copy is added under it.
        panelCharacter.transform.ClearChildren();

        // The player prefab is matched on idPlayer equal to idCharacter. Find returns null when
        // nothing matches, and the following lines then fail.
        PcPlayerControler playerControler = dataPlayerList.listPlayer.Find(x => x.idPlayer == character.idCharacter);

        // CopyAsImage is given the prefab's transform, and the new object is placed under the
        // panel.
        GameObject characterObj = new GameObject();
        characterObj.CopyAsImage(playerControler.transform);
        // Passing false keeps local values, so the localPosition of zero centres the copy on the
        // panel's pivot.
        characterObj.transform.SetParent(panelCharacter.transform, false);
        characterObj.transform.localPosition = Vector3.zero;

        panelPetA.transform.ClearChildren();

        // NameOfPet.none marks an empty slot: no copy is added, and the level label is cleared.
        if (character.namePet1 != NameOfPet.none)
        {
            // Pets are matched on nameOfPet; a name missing from listPetController gives null, as
            // with the player.
            PetControler petA = dataPetList.listPetController.Find(x => x.nameOfPet.Equals(character.namePet1));

            GameObject petAObj = new GameObject();

            petAObj.CopyAsImage(petA.transform);
            petAObj.transform.SetParent(panelPetA.transform, false);
            petAObj.transform.localPosition = Vector3.zero;
            textLevelPetA.text = character.levelPet1.ToString();
        }
        else
        {
            textLevelPetA.text = null;
        }

        panelPetB.transform.ClearChildren();
        // The second pet slot repeats the same steps as pet A.
        if (character.namePet2 != NameOfPet.none)
        {
            PetControler petB = dataPetList.listPetController.Find(x => x.nameOfPet.Equals(character.namePet2));

            GameObject petBObj = new GameObject();

            petBObj.CopyAsImage(petB.transform);
            petBObj.transform.SetParent(panelPetB.transform, false);
            petBObj.transform.localPosition = Vector3.zero;

            textLevelPetB.text = character.levelPet2.ToString();
        }
        else
        {
            textLevelPetB.text = null;
        }
        // The character level label shows levelBullet.
        textLevelCharacter.text = character.levelBullet.ToString();
    }

    public void OnClickClose()
    {
        DoHide();
    }
}
