/*
 * Fills a defeat screen's stat texts once, from the player's remaining hit points and GameLogic's
 * kill and headshot counters. Its retry and back actions reset the current kill count, restore
 * Time.timeScale to 1 and load scene 1 or scene 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoseView : MonoBehaviour
{
    // player
    public FPSPlayer PlayerCom;
    public Text headShootText;
    public Text killText;
    public Text timeText;
    public Text healthText;

    private int health;
    private int kills;
    private int headShoots;
    private int gameMode;
    /// <summary>
    /// The values are read once when the component wakes, so the texts are a snapshot and do not
    /// follow later counter changes. Each Text is optional and is skipped when unassigned.
    /// </summary>
    private void Awake()
    {
        gameMode = PlayerPrefs.GetInt("GameMode", 1);
        health = (int) PlayerCom.hitPoints;
        // 1 for mission mode
        // 2 for survival mode
        // 3 for endless mode
        if (gameMode == 3)
        {
            // Endless mode reports the TotalKills counter, while the other modes report CurKills.
            kills = GameLogic.share.TotalKills;
        }
        else
        {
            kills = GameLogic.share.CurKills;
        }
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
            // No elapsed time is computed, so this field always shows "--".
            timeText.text = "--";
        }
        if (healthText)
        {
            healthText.text = health.ToString();
        }
    }

    public void OnRetryDown()
    {
        SendToAndroid.Instance.SendToAndroidWithItemInfo(SendToAndroid.Instance.RestartBtn);
        
        GameLogic.share.CurKills = 0;
        // Time.timeScale is static and survives scene loads, so it is reset to 1 first; otherwise
        // a paused scale would carry into the loaded scene.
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
