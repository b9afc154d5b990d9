using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the game's sound effects and keeps them muted or not from the saved "AudioStatus"
/// (1 = muted).
/// </summary>
public class SoundMAnagement : MonoBehaviour
{
    public static SoundMAnagement instance;
    public AudioSource EffectSource;
    public AudioClip Thunder;
    public Sprite SoundOnSprite;
    public Sprite SoundOffSprite;

    void Awake()
    {
        instance = this;
    }

    public void OtherClipPlay(AudioClip clip)
    {
        EffectSource.PlayOneShot(clip);
    }

    public void ThunderPlay()
    {
        EffectSource.PlayOneShot(Thunder);
    }

    public void SoundOff()
    {
        EffectSource.mute = true;
    }

    public void SoundOn()
    {
        EffectSource.mute = false;
    }

    /// <summary>
    /// Shows the sound-on or sound-off sprite on the image from the saved setting.
    /// </summary>
    public void CheckSound(Image img)
    {
        if (PlayerPrefs.GetInt("AudioStatus") == 1)
        {
            img.sprite = SoundOffSprite;
        }
        else
        {
            img.sprite = SoundOnSprite;
        }
    }

    /// <summary>
    /// Toggles the saved setting as EventScript.SoundProcess does, then swaps the sprite.
    /// </summary>
    public void AudioOnOff(Image img)
    {
        if (PlayerPrefs.GetInt("AudioStatus") == 1)
        {
            PlayerPrefs.SetInt("AudioStatus", 0);
            EventScript.isSound = true;
            SoundOn();
        }
        else
        {
            PlayerPrefs.SetInt("AudioStatus", 1);
            EventScript.isSound = false;
            SoundOff();
        }
        CheckSound(img);
    }
}
