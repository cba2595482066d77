/*
 * Holds the level-up animator and plays its sound at volume 0.2.
 */
using UnityEngine;

public class PanelLevelUpController : MonoBehaviour
{
	public Animator Anim;
	public AudioClip ClipSoundLevelUp;

	public void PlaySoundLevelUp()
	{
		AudioManager.PlaySound(ClipSoundLevelUp, 0.2f);
	}
}
