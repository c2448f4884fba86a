/*
 * Pause overlay. Resume restores Time.timeScale to 1, shows the game HUD and the optional mobile
 * input object, then hides the overlay. Menu restores the time scale and loads scene 0, and rate
 * only sends an event.
 */
using UnityEngine;

public class PauseView : MonoBehaviour
{
    public GameObject GameHudObj;
    public GameObject MobileInputObj;

    private void OnEnable()
    {
        SendToAndroid.Instance.SendToAndroidWithItemInfo(SendToAndroid.Instance.PauseScene);
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void OnResumeDown()
    {
        SendToAndroid.Instance.SendToAndroidWithItemInfo(SendToAndroid.Instance.ResumeBtn);
        
        Time.timeScale = 1;
        GameHudObj.SetActive(true);
        // MobileInputObj may be left unassigned, so it is null-checked. GameHudObj is used without
        // a check.
        if (MobileInputObj)
        {
            MobileInputObj.SetActive(true);
        }
        gameObject.SetActive(false);
    }

    public void OnRateDown()
    {
        SendToAndroid.Instance.SendToAndroidWithItemInfo(SendToAndroid.Instance.RateBtn);
    }
    
    public void OnMenuDown()
    {
        SendToAndroid.Instance.SendToAndroidWithItemInfo(SendToAndroid.Instance.BackBtn);
        
        // The time scale is static and survives scene loads, so it is reset before loading or the
        // menu would open still paused.
        Time.timeScale = 1;
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }
}
