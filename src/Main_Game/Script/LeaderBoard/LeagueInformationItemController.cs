/*
 * Fills one league row with icon, name and point range. The prizes button forwards the row's
 * league to the shared LeagueInformationManager controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeagueInformationItemController : MonoBehaviour
{
    #region Prefabs and References
    public Image imageIcon;
    public Text textName;
    public Text textPoints;

    public Button buttonPrizes;
    #endregion Prefabs and References


    #region Fields
    public League league;
	#endregion Fields
	
    #region Member function

    public void SetData(League league)
    {
        this.league = league;
        DoRefresh();
    }

    public void DoRefresh()
    {
        // A league without an icon keeps whatever sprite the image already shows.
        if (league.spriteIcon != null)
        {
            imageIcon.sprite = league.spriteIcon;
        }

        textName.text = league.typeLeague.ToString();

        string points = league.pointMin.ToString();
        // With min 100 and max 200 this gives "100 ~ 200 Pts". When min is not below max, say 5000
        // and 5000, it gives "5000 Pts +".
        points += (league.pointMin < league.pointMax) ? " ~ "+ league.pointMax + " Pts" : " Pts +";

        textPoints.text = points;
    }

    public void OnClickButtonView()
    {
        LeagueInformationManager.Controller.OnClickButtonView(league);
    }
    #endregion Member function
}
