/*
 * Shows one leaderboard row: rank, name, score and avatar, with separate colours for the user's
 * own row and for other characters. SetData swaps in a character and league, resets the avatar and
 * calls DoRefresh, which rebuilds the texts and asks WebserviceHelper for the avatar image, tied
 * to this component. The view button opens the character viewer for the stored character and
 * league. The edit coroutine waits for the change-name dialog and then refreshes the row.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class LeaderboardItemController : MonoBehaviour
{
    #region Prefabs and references

    public RawImage avatar;
    public Texture2D defaultAvatar;

    public Text textName;
    public Text textScore;

    public Button buttonView;
    public Button buttonEdit;

    public Image panelBackground;

    #endregion

    #region Fields 

    public LeaderboardCharacter player;

    League.LeagueType typeLeague;

    /// <summary>
    /// Channels are 0–255 values divided by 255 because Unity colours use 0..1, and alpha defaults
    /// to 1.
    /// </summary>
    public static Color playerColor = new Color(157f / 255, 253f / 255, 6f / 255);
    public static Color playerBackgroundColor = new Color(65f / 255, 182f / 255, 251f / 255, 1);

    public static Color characterColor = new Color(255f/255, 248f/255, 0);
    /// <summary>
    /// An alpha of 100/255 (about 0.39) leaves the background of other characters' rows partly
    /// transparent.
    /// </summary>
    public static Color characterBackgroundColor = new Color(1, 1, 1, 100f/255);
    #endregion


    #region Member functions
    public void OnClickButtonView()
    {
        ViewCharacterManager.DoShow(player, typeLeague);
    }

    public void OnClickButtonEdit()
    {
        StartCoroutine(RoutineChangeName());
    }

    public IEnumerator RoutineChangeName()
    {
        // The dialog is yielded, so DoRefresh runs only after it finishes and can pick up the
        // changed name.
        yield return ChangeNameManager.DoShow();
        Debug.Log("DONE");
        DoRefresh();
    }
    #endregion

    #region Public Function
    public void SetData(LeaderboardCharacter player, League.LeagueType typeLeague)
    {
        // Runs only when the row already held a character, for example when it is given new data.
        // The old avatar URL and this component go to WebserviceHelper before the player is
        // replaced.
        if (this.player != null)
        {
            WebserviceHelper.Instance.DeleteImageOnFinishedAction(this.player.avatarUrl, this);
        }

        // Without this reset, a character whose avatarUrl is null would keep the previous
        // character's picture, because DoRefresh only sets the texture inside the URL branch.
        avatar.texture = defaultAvatar;
        this.player = player;
        this.typeLeague = typeLeague;
        DoRefresh();
    }

    public void DoRefresh()
    {
		string name = player.name.ToString();
        // For the user, a locally changed name replaces the server name. For example, rank 3 gives
        // "3. " plus playerName.
        if (player.isUser && PlayerSetting.Instance.isNameChanged)
        {
            name = PlayerSetting.Instance.playerName;
        }
        textName.text = player.rank.ToString() + ". " + name;

        if (player.isUser)
        {
            textName.color = playerColor;
            panelBackground.color = playerBackgroundColor;
        }
        else
        {
            textName.color = characterColor;
            panelBackground.color = characterBackgroundColor;
        }

        buttonEdit.gameObject.SetActive(false);
        buttonView.gameObject.SetActive(true);

        textScore.text = player.score.ToString() + " Pts";

        if (player.avatarUrl != null)
        {
            // The callback runs after the image request completes. A null texture falls back to
            // the default avatar.
            WebserviceHelper.Instance.GetImage(player.avatarUrl, this, (Texture2D texture) =>
            {
                if (texture != null)
                {
                    avatar.texture = texture;
                }
                else
                {
                    avatar.texture = defaultAvatar;
                }
            });
        }
    }
    #endregion


}
