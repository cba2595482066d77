/*
 * Shows a league's prize table. SetData stores the league and fills in its icon, its upper-cased
 * name, and one prize row for each child of panelItems. DoShow then activates the panel, plays
 * Show, and yields until the Hide wait ends after the close button triggers Hide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LeaguePrizeController : MonoBehaviour
{
    public Image imageIcon;

    public Text textName;

    public GameObject panelItems;

    public Animator mecanim;

    public League league;

    public void SetData(League league)
    {
        this.league = league;
        DoRefresh();
    }

    public void DoRefresh()
    {
        // Without an icon, the image keeps whatever sprite it already had.
        if(league.spriteIcon != null)
        {
            imageIcon.sprite = league.spriteIcon;
        }
        textName.text = league.typeLeague.ToString().ToUpper();

        // The row count comes from the prefab's children, not the prize list, so listPrizes needs
        // at least that many entries; child i gets prize i.
        int numChild = panelItems.transform.childCount;

        for(int i = 0; i < numChild; i++)
        {
            // Each child needs a LeaguePrizeItemController, or GetComponent returns null.
            LeaguePrizeItemController child = panelItems.transform.GetChild(i).GetComponent<LeaguePrizeItemController>();
            child.SetData(league.listPrizes[i], i);
        }
    }

    public Coroutine DoShow()
    {
        gameObject.SetActive(true);
        return StartCoroutine(RoutineShow());
    }

    public IEnumerator RoutineShow()
    {
        mecanim.SetTrigger("Show");
        yield return StartCoroutine(mecanim.WaitForFinish("Hide"));
    }

    public void OnClickButtonClose()
    {
        mecanim.SetTrigger("Hide");
    }


}
