/*
 * Reports numbered UI events and end-of-game statistics to the Android activity hosting the game,
 * through one shared instance created on first use. Callers take an item number from the fields
 * and pass it to SendToAndroidWithItemInfo, or pass kills, headshots and a mode number to
 * SendToAndroidWithStatisticInfo. On any other platform both calls do nothing.
 */
using UnityEngine;

/// <summary>
/// Reports screens, buttons and results to the Android app that hosts the game; each item is a
/// distinct number.
/// </summary>
public class SendToAndroid {
	static SendToAndroid instance;
	public static SendToAndroid Instance {
		get {
			if (instance == null) {
				instance = new SendToAndroid();
			}
			return instance;
		}
	}

	public int MenuScene = 1;
	public int OptionScene = 2;
	public int LevelSelectScene = 3;
	public int WeaponScene = 4;
	public int GameScene = 5;
	public int PauseScene = 6;
	public int MissionCompleteScene = 7;
	public int MissionFailScene = 8;
	public int StartBtn = 9;
	public int SettingBtn = 10;
	public int RankBtn = 11;
	public int BackBtn = 12;
	public int PauseBtn = 13;
	public int ResumeBtn = 14;
	public int RateBtn = 15;
	public int NextBtn = 16;
	public int RestartBtn = 17;
	public int EscapeBtn = 18;
	public int ConfirmMSG = 19;

	public void SendToAndroidWithItemInfo(int item){
		if (Application.platform == RuntimePlatform.Android) {
			Activity().Call("SendToAndroidWithItemInfo", item);
		}
	}

	public void SendToAndroidWithStatisticInfo(int kills, int headShoots, int gameMode){
		if (Application.platform == RuntimePlatform.Android) {
			Activity().Call("SendToAndroidWithStatisticInfo", kills, headShoots, gameMode);
		}
	}

	/// <summary>
	/// Looks up the current activity anew on every report, through the UnityPlayer class's static
	/// currentActivity field.
	/// </summary>
	AndroidJavaObject Activity(){
		return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
	}
}
