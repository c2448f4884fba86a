/*
 * Victory screen. It fills its stat texts once, from the player's hit points and GameLogic's
 * current kills and headshots. Next resets the current kills, re-shows the optional mobile input
 * and HUD objects, hides the screen, restores Time.timeScale and loads scene 1. Back resets the
 * kills, restores the time scale and loads scene 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinView : MonoBehaviour
{
    // player
    public FPSPlayer PlayerCom;
    public GameObject MobileInputObj;
    public GameObject GameHudObj;
    public Text headShootText;
    public Text killText;
    public Text timeText;
    public Text healthText;

    private int health;
    private int kills;
    private int headShoots;

    /// <summary>
    /// The stats are a snapshot taken when the component wakes. Each Text is optional and is
    /// skipped when unassigned.
    /// </summary>
    private void Awake()
    {
        health = (int) PlayerCom.hitPoints;
        // Unlike LoseView, this always shows CurKills, even in endless mode.
        kills = GameLogic.share.CurKills;
        headShoots = GameLogic.share.HeadShoots;

        if (headShootText)
        {
            headShootText.text = headShoots.ToString();
        }
        if (killText)
        {
            killText.text = kills.ToString();
        }
        if (timeText)
        {
            timeText.text = "--";
        }
        if (healthText)
        {
            healthText.text = health.ToString();
        }
    }

    public void OnNextDown()
    {
        SendToAndroid.Instance.SendToAndroidWithItemInfo(SendToAndroid.Instance.NextBtn);
        
        // CurKills is cleared before the scene loads, so the next round starts counting from zero.
        GameLogic.share.CurKills = 0;
        if (MobileInputObj)
        {
            MobileInputObj.SetActive(true);
        }
        if (GameHudObj)
        {
            GameHudObj.SetActive(true);
        }
        gameObject.SetActive(false);
        // Time.timeScale persists across scene loads, so it is reset to 1 before loading;
        // otherwise a paused scale would freeze the new scene.
        Time.timeScale = 1;
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }

    public void OnBackDown()
    {
        SendToAndroid.Instance.SendToAndroidWithItemInfo(SendToAndroid.Instance.BackBtn);
        
        GameLogic.share.CurKills = 0;
        Time.timeScale = 1;
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }
}
