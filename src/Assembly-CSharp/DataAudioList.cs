/*
 * Defines serializable groups of gameplay clips and UI clips, plus a DataObject asset that holds
 * both groups. Instance loads the asset named ListAudio on first access and caches it in a static
 * field for later calls. The gameplay group holds one field per sound event, plus the playback
 * list and clickOnButton, the one UI sound placed in that group.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ListAudioInUi
{
}

[System.Serializable]
public class ListAudioInGamePlay
{
	/// <summary>
	/// playback holds several clips as a list, unlike the single-clip fields below.
	/// </summary>
	public List<AudioClip> playback;
	public AudioClip collectCoint;
	public AudioClip collectPowerUp;
	public AudioClip collectGem;
	public AudioClip collectDoubleScore;
	public AudioClip usingPowerShot;
	public AudioClip usingSlow;
	public AudioClip meteorExplode;
	public AudioClip monsterDie;
	public AudioClip bossComing;
	public AudioClip bossDie;
	public AudioClip playerDie;
	public AudioClip treasureBoxDie;
	public AudioClip meteorAlert;
	public AudioClip meteorAppear;
	public AudioClip meteorFall;
	public AudioClip explosion;
	public AudioClip hyperDash;
	public AudioClip finalDash;
	public AudioClip hit;
	public AudioClip summonMiniMonster;
	public AudioClip bossAttack;
	public AudioClip laserAim;
	public AudioClip gunLaserShot;
	public AudioClip critical;
	public AudioClip createShield;
	public AudioClip breakShield;
	public AudioClip throwItem;
	public AudioClip changeBg;
	// audio in ui
	public AudioClip clickOnButton;
}

public class DataAudioList : DataObject<DataAudioList> {

	public ListAudioInGamePlay listAudioInGamePlay;
	public ListAudioInUi listAudioInUi;
	private static DataAudioList instance;
	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static DataAudioList Instance {
		get {
			// LoadAsset runs only while the cached field is null, so later reads reuse the same
			// asset.
			if (instance == null) {
				instance = LoadAsset ("ListAudio");
			}
			return instance;	
		}
	}
}
