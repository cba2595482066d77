/*
 * Renders one prize row. The position range comes from the static League.listPositions at this
 * row's index, and the amount and the diamond or coin icon come from the prize.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaguePrizeItemController : MonoBehaviour
{
    public Image imageDiamond;
    public Image imageCoin;

    public Text textPosition;
    public Text textPrize;

    public int index;

    public League.Prize prize;

    public void SetData(League.Prize prize, int index)
    {
        Debug.Log("sdafas");
        this.prize = prize;
        this.index = index;
        DoRefresh();

    }

    public void DoRefresh()
    {
        // x holds the first rank of the range and y the last, both cast to int.
        int from = (int)League.listPositions[index].x;
        int to = (int)League.listPositions[index].y;

        string rankStr = from.ToString();
        // x=4, y=10 reads "4 ~ 10"; equal bounds such as 1 and 1 read just "1".
        if(from < to)
        {
            rankStr += " ~ " + to.ToString();
        }
        textPosition.text=rankStr;

        textPrize.text = prize.prizeValue.ToString();

        // Mineral shows the coin image; any other type besides Diamond hides both icons.
        imageDiamond.gameObject.SetActive(prize.typePrize == League.Prize.PrizeType.Diamond);
        imageCoin.gameObject.SetActive(prize.typePrize == League.Prize.PrizeType.Mineral);
    }
}
