using UnityEngine;

/// <summary>
/// Plays the music and the sound effects. The sound and music settings are stored in PlayerPrefs
/// with keys that end with Application.identifier, as UtilsGame's do, and are on by default.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    public AudioSource musicSource;
    public AudioSource effectSource;

    [Header("Music")]
    public AudioClip homeMusic;
    public AudioClip gameMusic;

    [Header("Sound")]
    public AudioClip startGongClip;
    public AudioClip missionCompletedClip;
    public AudioClip missionLoseClip;
    public AudioClip tapClip;
    public AudioClip purchaseClip;
    public AudioClip gotItemBeltClip;
    public AudioClip gotItemItemClip;
    public AudioClip gotItemCoinClip;
    public AudioClip soulCollectClip;
    public AudioClip gotHitClip;
    public AudioClip specialSkillClip;
    public AudioClip endFatalityClip;
    public AudioClip starClip;
    public AudioClip hitClip;
    public AudioClip missClip;

    private void Awake()
    {
        // Only the first instance survives scene loads. Any later copy destroys itself.
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public bool isSound()
    {
        return PlayerPrefs.GetInt("GAME_STICKMAN_SOUND_" + Application.identifier, 1) == 1;
    }

    public void setSound(bool isOn)
    {
        SetSetting("GAME_STICKMAN_SOUND_", isOn);
    }

    public bool isMusic()
    {
        return PlayerPrefs.GetInt("GAME_STICKMAN_MUSIC_" + Application.identifier, 1) == 1;
    }

    public void setMusic(bool isOn)
    {
        SetSetting("GAME_STICKMAN_MUSIC_", isOn);
    }

    private static void SetSetting(string key, bool isOn)
    {
        PlayerPrefs.SetInt(key + Application.identifier, isOn ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void ToggleSound(bool isOn)
    {
        effectSource.mute = !isOn;
    }

    /// <summary>
    /// Plays the track MusicGame chose last, or stops the music.
    /// </summary>
    public void ToggleMusic(bool isOn)
    {
        if (isOn)
        {
            musicSource.Play();
        }
        else
        {
            musicSource.Stop();
        }
    }

    /// <summary>
    /// True picks the home track, false the gameplay track; it plays only while music is on.
    /// </summary>
    public void MusicGame(bool isHome)
    {
        musicSource.clip = isHome ? homeMusic : gameMusic;
        if (isMusic())
        {
            musicSource.Play();
        }
    }

    private void PlaySound(AudioClip clip)
    {
        if (isSound())
        {
            effectSource.PlayOneShot(clip);
        }
    }

    public void StartGongSound() { PlaySound(startGongClip); }
    public void MissionCompletedSound() { PlaySound(missionCompletedClip); }
    public void MissionLoseSound() { PlaySound(missionLoseClip); }
    public void TapSound() { PlaySound(tapClip); }
    public void PurchaseSound() { PlaySound(purchaseClip); }
    public void GotItemBeltSound() { PlaySound(gotItemBeltClip); }
    public void GotItemItemSound() { PlaySound(gotItemItemClip); }
    public void GotItemCoinSound() { PlaySound(gotItemCoinClip); }
    public void SoulCollectSound() { PlaySound(soulCollectClip); }
    public void GotHit() { PlaySound(gotHitClip); }
    public void SpecialSkillSoundPlay() { PlaySound(specialSkillClip); }
    public void EndFatalitySound() { PlaySound(endFatalityClip); }
    public void StarSoundPlay() { PlaySound(starClip); }

    /// <summary>
    /// A slash that hit nothing plays the miss clip, any other the hit clip. The two other flags
    /// and the weapon id do not change the sound.
    /// </summary>
    public void HitSound(bool isSpecial, bool isMissed, bool isCritical, string weaponId)
    {
        PlaySound(isMissed ? missClip : hitClip);
    }
}
