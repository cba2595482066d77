/*
 * Drives the results panel. It shows or hides the pet panels, animates each pet's experience bar
 * through its level-ups, plays sounds, and speeds everything up when the screen is touched.
 * ResultsManager fills its fields and starts DoLevelUp for each pet. Each level-up routine ends by
 * increasing the AnimResult parameter "LevelUpShow" by one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ResultsController : MonoBehaviour
{
	//References
	public GameObject PanelPlayerImage;
	public GameObject PanelPetA;
	public GameObject PanelPetB;
	public Animator AnimResult;
	public Animator AnimLevelUpLeft;
	public Animator AnimLevelUpRight;
	public Image ImagePetA;
	public Image ImagePetB;
	public Image ImageExpPetA;
	public Image ImageExpPetB;
	public Text TextLevelPetA;
	public Text TextLevelPetB;
	public Text TextTravelScore;
	public Text TextKillingScore;
	public Text TextCoinsCollected;
	public Text TextTotalScore;
	public Text TextBestScore;
	public Button ButtonShare;
	
	public AudioClip soundShowPlayer;
	public AudioClip soundLandPlayer;
	public AudioClip soundShowText;
	public AudioClip soundShowButtons;
	public AudioClip soundNewBest;
	public AudioClip soundSwing;
	//Logic
	public bool IsShowPetA;
	public bool IsShowPetB;
	
	bool isSpeedUp;
	
	public float baseSmoothTime = 0.1f;
	public float speedMultiply = 5;
	float smoothTime = 0.1f;
	//Functions
	public void OnClickButtonContinue()
	{
		SceneLoader.LoadLevel("Home", true);
	}
	
	public void OnClickButtonShare()
	{
		Application.OpenURL("https://social.example/studio/");
	}
	
	/// <summary>
	/// Applies the IsShowPetA and IsShowPetB flags that DoShow sets.
	/// </summary>
	public void OnShowPet()
	{
		PanelPetA.gameObject.SetActive(IsShowPetA);
		PanelPetB.gameObject.SetActive(IsShowPetB);
	}
	
	public Coroutine DoLevelUp(ResultsManager.PetInformation info, Image imageExp, Text textLevel, Animator animatorLevelUp)
	{
		return StartCoroutine(RoutineLevelUp(info, imageExp, textLevel, animatorLevelUp));
	}
	
	/// <summary>
	/// Sets the bar and the level text to their starting values and waits for "Pet Show" to finish.
	/// It then fills the bar once per level gained, and finally fills it up to ExpAfter. For a pet
	/// going from level 4 at 0.3 to level 10 at 0.5, it fills six times showing 4 through 9, then
	/// shows 10 and stops near 0.495.
	/// </summary>
	public IEnumerator RoutineLevelUp (ResultsManager.PetInformation info, Image imageExp, Text textLevel, Animator animatorLevelUp)
	{
		imageExp.fillAmount = info.ExpBefore;
		textLevel.text = info.LevelBefore.ToString();
		
		yield return StartCoroutine(AnimResult.WaitForFinish("Pet Show"));
		
		float velocity = 0f;
		// SmoothDamp only approaches its target, so each fill stops at 0.99 of the target instead
		// of waiting to reach it exactly.
		float max = 0.99f;
		for (int i = info.LevelBefore; i < info.LevelAfter; i++)
		{
			textLevel.text = i.ToString();
			
			while (imageExp.fillAmount < max)
			{
				imageExp.fillAmount = Mathf.SmoothDamp(imageExp.fillAmount, 1, ref velocity, smoothTime);
				yield return 0;
			}
			
			// Fires the level-up animation, then empties the bar for the next level.
			animatorLevelUp.gameObject.SetActive(true);
			animatorLevelUp.SetTrigger("Show");
			
			imageExp.fillAmount = 0;
		}
		
		textLevel.text = info.LevelAfter.ToString();
		// With ExpAfter 0 the limit is 0, so the bar stays empty after the last level-up.
		max = info.ExpAfter * 0.99f;
		while (imageExp.fillAmount < max)
		{
			imageExp.fillAmount = Mathf.SmoothDamp(imageExp.fillAmount, info.ExpAfter, ref velocity, smoothTime);
			yield return 0;
		}
		
		// After a touch the pause drops from 1 s to 1 / speedMultiply, which is 0.2 s with the
		// default of 5.
		yield return new WaitForSeconds(isSpeedUp ? 1f / speedMultiply : 1f);
		
		AnimResult.SetInteger("LevelUpShow", AnimResult.GetInteger("LevelUpShow") + 1);
	}
	
	/// <summary>
	/// Speeds up the three animators and divides the smoothing time, giving 0.1 / 5 = 0.02 s with
	/// the defaults.
	/// </summary>
	public void OnTouchDown(UnityEngine.EventSystems.BaseEventData eventData)
	{
		isSpeedUp = true;
		AnimResult.speed = speedMultiply;
		AnimLevelUpLeft.speed = speedMultiply;
		AnimLevelUpRight.speed = speedMultiply;
		smoothTime = baseSmoothTime / speedMultiply;
	}
	
	public void OnTouchUp(UnityEngine.EventSystems.BaseEventData eventData)
	{
	}

	public void OnPlaySoundShowPlayer()
	{
		AudioManager.PlaySound(soundShowPlayer, 1);
	}

	public void OnPlaySoundShowText()
	{
		AudioManager.PlaySound(soundShowText, 1);
	}

	public void OnPlaySoundShowButtons()
	{
	}

	public void OnPlaySoundLandPlayer()
	{
		AudioManager.PlaySound(soundLandPlayer, 1);
	}

	public void OnPlaySoundNewBest()
	{
		AudioManager.PlaySound(soundNewBest, 1);
	}

	public void OnPlaySoundSwing()
	{
		AudioManager.PlaySound(soundSwing, 1);
	}
}
