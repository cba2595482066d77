/*
 * Sets the popup's text, triggers its Show animation, and returns itself to the "ScorePopup" pool
 * when DestroyScorePopup is called.
 */
using UnityEngine;
using PathologicalGames;

public class ScorePopupController : MonoBehaviour
{
	private UnityEngine.UI.Text text;
	private Animator animator;
	
	void Awake()
	{
		text = GetComponent<UnityEngine.UI.Text>();
		animator = GetComponent<Animator>();
	}
	
	public void SetUpShow(string text)
	{
		this.text.text = text;
		animator.SetTrigger("Show");
	}

	public void DestroyScorePopup()
	{
		PoolManager.Pools["ScorePopup"].Despawn(gameObject.transform);
	}
}
