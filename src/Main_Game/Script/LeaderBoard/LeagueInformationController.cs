/*
 * Lists the leagues from a DataLeagueList asset in a recycled scroll view and runs the window's
 * animations. Start gives the optimizer the item count, and the optimizer then calls OnItemChange
 * with a pooled item and an index to fill. DoShow activates the window and triggers Show. Viewing
 * a league disables the window, waits for the prize panel, then re-enables it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LeagueInformationController : MonoBehaviour 
{
	#region Prefabs and references
	public ScrollRectOptimizer scrollOptimizer;

	public DataLeagueList dataLeagueList;

    public GameObject panelWindow;
    public GameObject panelItem;

    public Animator mecanim;

    #endregion

    #region Fields
    List<League> listLeagues;
    #endregion

    #region Properties
    List<League> ListLeagues
	{
		get
		{
			// Filled lazily on first access. It is the asset's own list reference, so changes to
			// either show in both.
			if (listLeagues == null)
			{
				listLeagues = dataLeagueList.list;
			}
			return listLeagues;
		}
	}
    #endregion

    public void Start()
    {
		scrollOptimizer.listSize = ListLeagues.Count;
        scrollOptimizer.isAutoUpdate = true;
    }

    #region Delegation
    public void OnItemChange(GameObject item, int index)
    {
        // The index is expected within 0..Count-1, matching the listSize set in Start.
        item.GetComponent<LeagueInformationItemController>().SetData(ListLeagues[index]);
    }
    #endregion

    #region Member functions
    public void DoShow()
    {
        gameObject.SetActive(true);
        StartCoroutine(RoutineShow());
    }

    public IEnumerator RoutineShow()
    {
        panelWindow.gameObject.SetActive(true);
        mecanim.SetTrigger("Show");
        // Waits on the "Hide" state, which OnClickExit triggers.
        yield return StartCoroutine(mecanim.WaitForFinish("Hide"));
    }

    public void OnClickButtonView(League league)
    {
        StartCoroutine(RoutineViewLeague(league));
    }

    public IEnumerator RoutineViewLeague(League league)
    {
        mecanim.SetTrigger("Disable");
        yield return StartCoroutine(mecanim.WaitForFinish("Disable"));
        // Yielded, so the Enable trigger fires only after the prize panel's routine completes.
        yield return LeaguePrizeManager.DoShow(league);
        mecanim.SetTrigger("Enable");
        yield return StartCoroutine(mecanim.WaitForFinish("Enable"));
    }

    public void OnClickExit()
    {
        mecanim.SetTrigger("Hide");
    }
    #endregion
}
