/*
 * Plays one-shot sound effects and looping background music through two AudioSources, made on
 * first use. On/off flags for sound and music are kept in PlayerPrefs and default to on. Sound
 * effects are dropped while sound is off; music calls still set the clip while music is off, and
 * turning the flag back on resumes it. Clips come in directly or are loaded by name from the
 * Resources folders "Sounds/" and "Musics/".
 */
using UnityEngine;

public class AudioManager
{
    static AudioSource soundSource;
    static AudioSource musicSource;

    // Both sources sit on one hidden object kept across scenes, made on first use.
    static void Install()
    {
        // Checking soundSource alone is enough because both sources are always assigned together
        // in this block.
        if (soundSource == null)
        {
            GameObject obj = new GameObject("AudioManager");
            obj.hideFlags |= HideFlags.HideInHierarchy;
            Object.DontDestroyOnLoad(obj);
            soundSource = obj.AddComponent<AudioSource>();
            musicSource = obj.AddComponent<AudioSource>();
            musicSource.loop = true;
        }
    }

    static AudioSource Sound
    {
        get { Install(); return soundSource; }
    }

    static AudioSource Music
    {
        get { Install(); return musicSource; }
    }

    public static bool IsEnableSound
    {
        // A missing key reads as 1, so sound and music are on until the player turns them off.
        get { return PlayerPrefs.GetInt("IsEnableSound", 1) == 1; }
        set { PlayerPrefs.SetInt("IsEnableSound", value ? 1 : 0); }
    }

    public static bool IsEnableMusic
    {
        get { return PlayerPrefs.GetInt("IsEnableMusic", 1) == 1; }
        set
        {
            PlayerPrefs.SetInt("IsEnableMusic", value ? 1 : 0);
            // Turning music off pauses rather than stops, so turning it on again picks the track
            // up where it left off.
            if (value)
                ResumeMusic();
            else
                PauseMusic();
        }
    }

    public static void PlaySound(AudioClip clip, float volume = 1f)
    {
        if (IsEnableSound)
            Sound.PlayOneShot(clip, volume);
    }

    public static void PlaySound(string name)
    {
        // The name becomes a Resources path such as "Sounds/GetGold", and the clip plays at full
        // volume.
        PlaySound(Resources.Load("Sounds/" + name, typeof(AudioClip)) as AudioClip);
    }

    public static void PlayMusic(AudioClip clip, float volume)
    {
        // Clip and volume are stored even while music is off, so a later ResumeMusic or
        // RestartMusic plays this track.
        Music.clip = clip;
        Music.volume = volume;
        if (IsEnableMusic)
            Music.Play();
    }

    public static void PlayMusic(string name)
    {
        PlayMusic(Resources.Load("Musics/" + name, typeof(AudioClip)) as AudioClip, 1f);
    }

    public static void StopMusic(bool removeClip = false)
    {
        Music.Stop();
        // Unless removeClip is set, the clip stays, so ResumeMusic can start it again from the
        // beginning.
        if (removeClip)
            Music.clip = null;
    }

    public static void PauseMusic()
    {
        Music.Pause();
    }

    // Play() goes on from where a paused clip stopped.
    public static void ResumeMusic()
    {
        // The isPlaying check keeps a track that is already playing from restarting.
        if (IsEnableMusic && !Music.isPlaying)
            Music.Play();
    }

    public static void RestartMusic()
    {
        // Stopping first makes a paused clip start over instead of resuming.
        Music.Stop();
        if (IsEnableMusic)
            Music.Play();
    }

    public static void PlayGetGoldSound()
    {
        PlaySound("GetGold");
    }

    public static void PlayConsumeGoldSound()
    {
        PlaySound("ConsumeGold");
    }

    public static void PlayGetDiamondSound()
    {
        PlaySound("GetDiamond");
    }

    public static void PlayConsumeDiamondSound()
    {
        PlaySound("ConsumeDiamond");
    }
}
