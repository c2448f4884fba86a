/*
 * Drives a level-selection screen. Picking one of three game modes stores the mode under
 * "GameMode" in PlayerPrefs, shows that mode's crosshair and enables only the level buttons that
 * the saved progress for that mode allows. The first mode pick after each enable also shrinks the
 * three mode buttons, moves them onto their anchors and reveals the level panel one second later.
 * Later picks only refresh the buttons. Choosing a level stores it under "CurrentLevel" and swaps
 * this view for the weapon view, while back swaps it for the menu view.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectView : MonoBehaviour
{
    public RectTransform _buttonMission;
    public RectTransform _buttonSurvival;
    public RectTransform _buttonEndless;
    public RectTransform anchorMissionRect;
    public RectTransform anchorSurvivalRect;
    public RectTransform anchorEndlessRect;
    public GameObject _buttonNextPage;
    public GameObject _imageMissionCrosshair;
    public GameObject _imageSurvivalCrosshair;
    public GameObject _imageEndlessCrosshair;
    public Image _imageBlueLine;
    public GameObject _imageLevelGroupPanel;
    public Button[] _buttonLevelArray;
    public GameObject MenuViewObj;
    public GameObject WeaponViewObj;

    /// <summary>
    /// Set to true on every enable and cleared by Refresh, so the intro animation plays once per
    /// visit, on the first mode pick.
    /// </summary>
    private bool isFirstTime;
    
    // Use this for initialization
    void OnEnable()
    {
        SendToAndroid.Instance.SendToAndroidWithItemInfo(SendToAndroid.Instance.LevelSelectScene);
        isFirstTime = true;
    }

    public void MissionCallBack()
    {
        AudioManager.share.PlayAudio(AudioType.SoundButton);
        
        PlayerPrefs.SetInt("GameMode", 1);
        _imageBlueLine.DOFade(0, 0.5f);
        
        _imageMissionCrosshair.SetActive(true);
        _imageSurvivalCrosshair.SetActive(false);
        _imageEndlessCrosshair.SetActive(false);
        // Refresh reads "GameMode" back from PlayerPrefs, so it must run after the SetInt above or
        // it would unlock levels for the previous mode.
        Refresh();
    }

    public void SurvivalCallBack()
    {
        AudioManager.share.PlayAudio(AudioType.SoundButton);
        
        PlayerPrefs.SetInt("GameMode", 2);
        _imageBlueLine.DOFade(0, 0.5f);
        
        _imageMissionCrosshair.SetActive(false);
        _imageSurvivalCrosshair.SetActive(true);
        _imageEndlessCrosshair.SetActive(false);
        Refresh();
    }

    public void EndlessCallBack()
    {
        AudioManager.share.PlayAudio(AudioType.SoundButton);
        
        PlayerPrefs.SetInt("GameMode", 3);
        _imageBlueLine.DOFade(0, 0.5f);
        
        _imageMissionCrosshair.SetActive(false);
        _imageSurvivalCrosshair.SetActive(false);
        _imageEndlessCrosshair.SetActive(true);
        Refresh();
    }

    /// <summary>
    /// Stores the level number exactly as the button passes it. Which levels can be chosen is
    /// decided by RefreshLevels, which sets each button's interactable flag.
    /// </summary>
    public void LevelCallBack(int level)
    {
        AudioManager.share.PlayAudio(AudioType.SoundButton);
        
        PlayerPrefs.SetInt("CurrentLevel", level);
        WeaponViewObj.SetActive(true);
        gameObject.SetActive(false);
    }

    public void BackCallBack()
    {
        AudioManager.share.PlayAudio(AudioType.SoundButton);
        
        MenuViewObj.SetActive(true);
        gameObject.SetActive(false);
    }

    void Refresh()
    {
        if (isFirstTime)
        {
            isFirstTime = false;
            PlayThreeButtonFlyAnim();
            PlayConcreteLevelsAnim();
        }
        RefreshLevels();
    }
    
    void PlayThreeButtonFlyAnim()
    {
        // Each scale tween lasts 1 second and each move lasts 0.5 seconds, so the buttons reach
        // their anchors halfway through shrinking to 65 percent.
        _buttonMission.DOScale(new Vector3(0.65f,0.65f,0.65f),1f);
        _buttonMission.DOMove(anchorMissionRect.position, 0.5f);
        
        _buttonSurvival.DOScale(new Vector3(0.65f,0.65f,0.65f),1f);
        _buttonSurvival.DOMove(anchorSurvivalRect.position, 0.5f);
        
        _buttonEndless.DOScale(new Vector3(0.65f,0.65f,0.65f),1f);
        _buttonEndless.DOMove(anchorEndlessRect.position, 0.5f);
    }

    void PlayConcreteLevelsAnim()
    {
        // The 1-second delay matches the scale tween length in PlayThreeButtonFlyAnim, so the
        // level panel appears as the buttons finish shrinking.
        StartCoroutine(ShowLevelDetail(1f));
    }

    IEnumerator ShowLevelDetail(float duration)
    {
        yield return new WaitForSeconds(duration);
        _imageLevelGroupPanel.SetActive(true);
    }
    
    void RefreshLevels()
    {
        // Stays 1 when "GameMode" holds a value other than 1, 2 or 3, so the first level is always
        // reachable.
        int maxAvaLevel = 1; // at least
        
        int gameMode = PlayerPrefs.GetInt("GameMode", 1);
        if (gameMode == 1)
        {
            maxAvaLevel = PlayerPrefs.GetInt("MissionModeMaxLevel", 1);
        }
        else if (gameMode == 2)
        {
            maxAvaLevel = PlayerPrefs.GetInt("SurvivalModeMaxLevel", 1);
        }
        else if (gameMode == 3)
        {
            // Endless mode never unlocks more than the first level, whatever progress is saved.
            maxAvaLevel = 1;
        }

        for (int i = 0;i < _buttonLevelArray.Length;i++)
        {
            // Button indices start at 0 and level counts start at 1. With maxAvaLevel 3, indices
            // 0, 1 and 2 become interactable and index 3 onward does not. A saved value of 0 or
            // less disables every button.
            if (i<=maxAvaLevel-1)
            {
                _buttonLevelArray[i].interactable = true;
            }
            else
            {
                _buttonLevelArray[i].interactable = false;
            }
        }
    }
}
