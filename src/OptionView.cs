/*
 * Settings screen with four sliders, for move sensitivity, look sensitivity, music volume and
 * sound volume, each saved to PlayerPrefs. On each enable the sliders load their saved values,
 * defaulting to 0.5 for the sensitivities and 1.0 for the volumes. Update shows every slider as a
 * whole-number percentage each frame. The change handlers write values back to PlayerPrefs, and
 * the music and sound handlers then raise static events. The minus and plus handlers step a slider
 * by 0.1, clamp it at the ends and go through the same change handlers, so saving and events
 * happen in one place.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionView : MonoBehaviour
{
    public Text MoveValueText;
    public Text LookValueText;
    public Text MusicValueText;
    public Text SoundValueText;
    
    public Slider moveSlider;
    public Slider lookSlider;
    public Slider musicSlider;
    public Slider soundSlider;
    
    public GameObject MenuObj;
    
    /// <summary>
    /// These static delegates are shared by all instances and persist across enables. A null field
    /// means nothing is subscribed, so each is checked before it is invoked.
    /// </summary>
    public static OnMusicToggleEventDelegate OnMusicToggleEvent;
    public static OnSoundToggleEventDelegate OnSoundToggleEvent;   
    public static OnMoveSliderEventDelegate OnMoveSliderEvent;
    public static OnLookSliderEventDelegate OnLookSliderEvent;
    

    private void OnEnable()
    {
        SendToAndroid.Instance.SendToAndroidWithItemInfo(SendToAndroid.Instance.OptionScene);
        InitSettingItem();
    }

	void Update () {
	    // The int cast truncates rather than rounds, so a value of 0.574 shows 57. A value that
	    // ends slightly below a whole percent after repeated 0.1 steps shows one less.
	    MoveValueText.text = ((int) (moveSlider.value*100)).ToString();
        LookValueText.text = ((int) (lookSlider.value*100)).ToString();
        MusicValueText.text = ((int) (musicSlider.value*100)).ToString();
        SoundValueText.text = ((int) (soundSlider.value*100)).ToString();
	}

    public void BackCallBack()
    {
        AudioManager.share.PlayAudio(AudioType.SoundButton);
        SendToAndroid.Instance.SendToAndroidWithItemInfo(SendToAndroid.Instance.BackBtn);
        MenuObj.SetActive(true);
        gameObject.SetActive(false);
    }

    #region Init Setting Item
    void InitSettingItem()
    {
        // Keys that were never saved fall back to 0.5 for the sensitivities and 1.0 for the
        // volumes.
        moveSlider.value = PlayerPrefs.GetFloat("MoveSensitivity", 0.5f);
        lookSlider.value = PlayerPrefs.GetFloat("LookSensitivity", 0.5f);
        musicSlider.value = PlayerPrefs.GetFloat("MusicVolume", 1.0f);
        soundSlider.value = PlayerPrefs.GetFloat("SoundVolume", 1.0f);
    }
    #endregion

    #region BindEvent
    public void OnMoveSliderChange(Slider moveSliderCom)
    {
        PlayerPrefs.SetFloat("MoveSensitivity", moveSliderCom.value);
    }

    public void OnLookSliderChange(Slider lookSliderCom)
    {
        PlayerPrefs.SetFloat("LookSensitivity", lookSliderCom.value);
    }

    public void OnMusicSliderChange(Slider musicSliderCom)
    {
        PlayerPrefs.SetFloat("MusicVolume", musicSliderCom.value);
        // Listeners receive the value read back from PlayerPrefs, which is the value stored on the
        // line above.
        if(null != OnMusicToggleEvent)
            OnMusicToggleEvent(PlayerPrefs.GetFloat("MusicVolume", 1f));
    }

    public void OnSoundSliderChange(Slider soundSliderCom)
    {
        PlayerPrefs.SetFloat("SoundVolume", soundSliderCom.value);
        if(null != OnSoundToggleEvent)
            OnSoundToggleEvent(PlayerPrefs.GetFloat("SoundVolume", 1f));
    }
    
    public void OnMinusMoveDown(Slider moveSliderCom)
    {
        // Values of at least 0.1 drop by 0.1, for example 0.3 becomes about 0.2. Smaller values
        // snap to 0, so a step never goes negative.
        if (moveSliderCom.value >= 0.1f)
        {
            moveSliderCom.value -= 0.1f;
        }
        else
        {
            moveSliderCom.value = 0;
        }
        // The change handler is called directly so that a button step is saved the same way as a
        // slider drag.
        OnMoveSliderChange(moveSliderCom);
    }
    public void OnPlusMoveDown(Slider moveSliderCom)
    {
        // Values up to 0.9 rise by 0.1, for example 0.5 becomes about 0.6. Larger values, such as
        // 0.95, snap to 1.
        if (moveSliderCom.value <= 0.9f)
        {
            moveSliderCom.value += 0.1f;
        }
        else
        {
            moveSliderCom.value = 1;
        }
        OnMoveSliderChange(moveSliderCom);
    }

    /// <summary>
    /// The "sight" buttons adjust the look sensitivity slider and save under "LookSensitivity".
    /// </summary>
    public void OnMinusSightDown(Slider sightSliderCom)
    {
        if (sightSliderCom.value >= 0.1f)
        {
            sightSliderCom.value -= 0.1f;
        }
        else
        {
            sightSliderCom.value = 0;
        }
        OnLookSliderChange(sightSliderCom);
    }
    public void OnPlusSightDown(Slider sightSliderCom)
    {
        if (sightSliderCom.value <= 0.9f)
        {
            sightSliderCom.value += 0.1f;
        }
        else
        {
            sightSliderCom.value = 1;
        }
        OnLookSliderChange(sightSliderCom);
    }

    public void OnMinusMusicDown(Slider musicSliderCom)
    {
        if (musicSliderCom.value >= 0.1f)
        {
            musicSliderCom.value -= 0.1f;
        }
        else
        {
            musicSliderCom.value = 0;
        }
        // Going through OnMusicSliderChange also raises OnMusicToggleEvent, so listeners hear
        // about button steps too.
        OnMusicSliderChange(musicSliderCom);
    }
    public void OnPlusMusicDown(Slider musicSliderCom)
    {
        if (musicSliderCom.value <= 0.9f)
        {
            musicSliderCom.value += 0.1f;
        }
        else
        {
            musicSliderCom.value = 1;
        }
        OnMusicSliderChange(musicSliderCom);
    }
    
    public void OnMinusSoundDown(Slider soundSliderCom)
    {
        if (soundSliderCom.value >= 0.1f)
        {
            soundSliderCom.value -= 0.1f;
        }
        else
        {
            soundSliderCom.value = 0;
        }
        OnSoundSliderChange(soundSliderCom);
    }
    public void OnPlusSoundDown(Slider soundSliderCom)
    {
        if (soundSliderCom.value <= 0.9f)
        {
            soundSliderCom.value += 0.1f;
        }
        else
        {
            soundSliderCom.value = 1;
        }
        OnSoundSliderChange(soundSliderCom);
    }
    #endregion
}
