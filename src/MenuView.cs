/*
 * Main menu view. It reports the menu scene through SendToAndroid on each enable and starts the
 * menu background audio in Start. Its play and setting buttons hand over to the mode or option
 * view by activating that object and deactivating itself. The rank button only plays a sound and
 * sends an event.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuView : MonoBehaviour
{
    public Button buttonPlay;
    public Button buttonSetting;
    public Button buttonRank;
    public Image imageTitle;

    public GameObject OptionViewObj;
    public GameObject ModeViewObj;

    void OnEnable()
    {
        SendToAndroid.Instance.SendToAndroidWithItemInfo(SendToAndroid.Instance.MenuScene);
    }
    
    void Start()
    {
        AudioManager.share.PlayAudio(AudioType.BGMenu);
    }

    void Update()
    {
        // On Android, Escape corresponds to the hardware back key. The press is only reported;
        // this view neither quits nor navigates on it.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            SendToAndroid.Instance.SendToAndroidWithItemInfo(SendToAndroid.Instance.EscapeBtn);
        }
    }
    
    public void PlayCallBack()
    {
        SendToAndroid.Instance.SendToAndroidWithItemInfo(SendToAndroid.Instance.StartBtn);
        
        AudioManager.share.PlayAudio(AudioType.SoundButton);
        
        // Activating the target first runs its OnEnable, and the menu then hides itself. Every
        // view in this flow uses the same hand-off.
        ModeViewObj.SetActive(true);
        gameObject.SetActive(false);
    }

    public void SettingCallBack()
    {
        SendToAndroid.Instance.SendToAndroidWithItemInfo(SendToAndroid.Instance.SettingBtn);
        
        AudioManager.share.PlayAudio(AudioType.SoundButton);
        OptionViewObj.SetActive(true);
        gameObject.SetActive(false);
    }

    public void RankCallBack()
    {
        AudioManager.share.PlayAudio(AudioType.SoundButton);
        SendToAndroid.Instance.SendToAndroidWithItemInfo(SendToAndroid.Instance.RankBtn);
    }
}
