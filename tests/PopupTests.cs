using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PopupTests : GameTest
{
	// Job 36: the whole-row bonus panel shows its score; a score popup appears on the Canvas where the kill was.
	[Fact]
	public void WholeRowAndScorePopupsShowTheirScores()
	{
		Transform canvas = new GameObject("Canvas").AddComponent<Canvas>().transform;

		WholeRowManager.DoShow("600");
		Assert.True(WholeRowManager.Instance.Controller.gameObject.activeSelf);
		Assert.Equal("600", WholeRowManager.Instance.Controller.TextScore.text);

		ScorePopupManager.CreatePopup(new Vector2(1.5f, 2f), "5x\n250");
		Transform popup = canvas.GetChild(canvas.childCount - 1);
		Assert.Equal("5x\n250", popup.GetComponent<Text>().text);
		Assert.Equal(new Vector2(1.5f, 2f), (Vector2)popup.position);
	}
}
