/*
 * Runs a level. Awake sets share, reads the mode and level from PlayerPrefs, and subscribes to the
 * enemy death, headshot and player death events that drive scoring and endings. Mode 1 wins when
 * the level's kill target is reached. Mode 2 wins when a countdown runs out. Mode 3 treats the
 * kill target as a wave and opens the shop between waves. Endings hide the HUD and input, show a
 * result view, report to SendToAndroid and freeze time after a short coroutine delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameLogic : MonoBehaviour {
	public static GameLogic share;
	/// <summary>
	/// When true, Awake skips HideWeapon, so each gun keeps the haveWeapon value set in the scene.
	/// </summary>
	public bool isVIP_Test = false;
	[HideInInspector]
	public Transform HidePointTrans;
	public Transform HidePointTrans_L;
	public Transform HidePointTrans_R;

	public WaypointGroup WayPointsArray;

	public Transform IgnorePlayerPoint;
	
	private int HidePointDirection;
	private float HidePointStartTimer;
	private float HidePointTimerRecorder;
	private bool GameEnd = false;

	[HideInInspector]
	public bool isMissionModeWin = false;


	public FPSRigidBodyWalker FPSWalkerComponent;

	public InputControl FPSInputComponent;

	public GameObject playerObj;
	public GameObject highAIEnemyObj;
	public GameObject AIEnemyObj;
	public GameObject[] enemyObjs;
	public Transform[] playerSpawnPos;
	public Transform[] enemySpawnPos; 
	/// <summary>
	/// Kill target per level, indexed by CurLevel - 1, so level 1 reads entry 0.
	/// </summary>
	public int[] KillEnemies;
	GameObject enemyObj;
	[HideInInspector]
	public int CurKills = 0;
	[HideInInspector]
	public int TotalKills = 0;
	[HideInInspector]
	public int HeadShoots = 0;
	int MissionKills;

	public WeaponBehavior[] PlayerGuns;
	int GameMode; 

	[HideInInspector]
	public int CurLevel;

	/// <summary>
	/// Mode 2 countdown in seconds: 60 plus 10 for each level above the first, so level 3 gets 80.
	/// </summary>
	float SurviveTargetTime;
	
	public GameObject HeadShotObj;

	public Text TimerText;
	public Text LevelText;
	public GameObject PauseView;
	public GameObject WinView;
	public GameObject LoseView;
	public GameObject BuyItemView;
	public GameObject GameHud_2;
	public GameObject MobileInputUI;


	void OnEnable(){
		CurKills = 0;
		TotalKills = 0;
	}

	void Awake(){
		SendToAndroid.Instance.SendToAndroidWithItemInfo(SendToAndroid.Instance.GameScene);
		share = this;

		Init();


		// Each subscription to these static events is removed in OnDestroy, so a destroyed
		// instance is not called after a scene change.
		CharacterDamage.OnEnemyDieEvent+= OnEnemyDie;
		LocationDamage.OnHeadShotEvent += OnHeadShot;
		if(!isVIP_Test)
		{
			HideWeapon();
		}
		FPSPlayer.OnPlayerDieEvent+= GameOverDie;

	}

	void OnDestroy(){
		CharacterDamage.OnEnemyDieEvent-= OnEnemyDie;
		LocationDamage.OnHeadShotEvent -= OnHeadShot;
		FPSPlayer.OnPlayerDieEvent-= GameOverDie;
	}

	public void Init(){
		GameEnd = false;
		isMissionModeWin = false;
		// Game mode defaults to 1. Modes 1 and 2 resume the saved CurrentLevel, and mode 3 always
		// starts at level 1.
		GameMode = PlayerPrefs.GetInt("GameMode",1);
		if(GameMode == 1 || GameMode == 2){
			CurLevel = PlayerPrefs.GetInt("CurrentLevel",1);
		}else if(GameMode == 3){
			CurLevel = 1;
		}
		
		CurKills = 0;
		TotalKills = 0;
		MissionKills = KillEnemies[CurLevel - 1];
		SurviveTargetTime = 60 + 10 * (CurLevel - 1);
		LevelText.text = "LV"+ CurLevel;
		if(GameMode == 1 || GameMode == 3)
		{
			TimerText.text = "&";
		}
	}

	void InitGuns(){
		for (int i = 0; i <= 10; i++) {
			if(PlayerPrefs.GetInt("HasEquipeGun" + i) == 1){
				break;
			}
		}
		HideWeapon();
	}

	/// <summary>
	/// A gun whose HasEquipeGun flag is 0 or was never saved (GetInt defaults to 0) loses
	/// haveWeapon. The loop covers indexes 0 to 10, so PlayerGuns needs eleven entries.
	/// </summary>
	void HideWeapon(){
		for (int i = 0; i <= 10; i++) {
			if(PlayerPrefs.GetInt("HasEquipeGun" + i) == 0){
				RemoveGun(i);
			}
		}
	}

	void RemoveGun(int index){
		PlayerGuns[index].haveWeapon = false;
	}

	void Start(){
		AudioManager.share.PlayAudio(AudioType.BGMissionMod);
		HidePointStartTimer = Time.time;
		HidePointTimerRecorder = Time.time;
		HidePointTrans = HidePointTrans_R;
		HidePointDirection = 1;
		
		SpawnPlayer();
		SpawnEnemy();
	}

	void SwitchHidePoint(){
		if (HidePointDirection == 1) {
						HidePointDirection = 0;
						HidePointTrans = HidePointTrans_L;
				} else {
						HidePointDirection = 1;
						HidePointTrans = HidePointTrans_R;
				}
	}

	void Update(){
		HidePointStartTimer += Time.deltaTime;
		// Both values follow scaled time, so the 10-second bird and hide-point cycle stops while
		// Time.timeScale is 0.
		if (HidePointStartTimer >= HidePointTimerRecorder + 10) {
			AudioManager.share.PlayAudio(AudioType.SoundBird);
			HidePointTimerRecorder = Time.time;
			SwitchHidePoint();
				}

		if (GameMode == 2 && !GameEnd) {
			TimerText.text = ((int)SurviveTargetTime).ToString();
			// The countdown runs only at normal speed, so a pause or a freeze stops it. The
			// display truncates, so 59.7 shows 59.
			if(Time.timeScale == 1){
				SurviveTargetTime -= Time.deltaTime;
			}
			
			// At zero the timer is clamped and SurvivalWin runs; its GameEnd flag keeps it from
			// running twice.
			if (SurviveTargetTime <= 0) {
				SurviveTargetTime = 0;
				SurvivalWin ();
			}
				}
	}

	void SpawnPlayer(){
		// The integer Random.Range excludes its maximum, so it picks 0, 1 or 2 and playerSpawnPos
		// needs at least three points.
		int pos = Random.Range (0, 3);
		playerObj.transform.position = playerSpawnPos[pos].position;
	}

	void SpawnEnemy(){
						// The enemy prefab and its spawn point share an index, so enemySpawnPos
						// must be at least as long as enemyObjs.
						int order = Random.Range (0, enemyObjs.Length);

						Instantiate (enemyObjs [order],
			                        enemySpawnPos [order].position , 
			                        enemyObjs[order].transform.rotation);

		// GameObject.Find matches by name, so this check that keeps a single high AI enemy depends
		// on the prefab's name plus Unity's (Clone) suffix.
		if(GameObject.Find("CilverFighterColliders HighAI(Clone)") == null)
		{
			Instantiate (highAIEnemyObj,
			            enemySpawnPos [order].position , 
			            highAIEnemyObj.transform.rotation);
		}
		
	}

	public void OnHeadShot(){
		HeadShoots ++;
		// If the banner is already active it is left running rather than re-enabled.
		if(!HeadShotObj.activeSelf){
			HeadShotObj.SetActive(true);
		}
		AudioManager.share.PlayAudio(AudioType.SoundHeadShoot);
	}

	public void OnEnemyDie(){
		CurKills ++;
		TotalKills ++;
		// Every kill adds 100 to the saved money at once, in every mode.
		int money = PlayerPrefs.GetInt("PlayerMoney",0);
		money += 100;
		PlayerPrefs.SetInt("PlayerMoney",money);

		if(GameMode == 1 )
		{
			if(CurKills >= MissionKills){
				isMissionModeWin = true;
				SendToAndroid.Instance.SendToAndroidWithItemInfo (SendToAndroid.Instance.MissionCompleteScene);
				SendToAndroid.Instance.SendToAndroidWithStatisticInfo (CurKills, HeadShoots, GameMode);
				AudioManager.share.PlayAudio(AudioType.SoundMissionComplete);
				if(GameHud_2){
					GameHud_2.SetActive(false);
				}
				if(MobileInputUI){
					MobileInputUI.SetActive(false);
				}
				if(WinView){
					WinView.SetActive(true);
				}
				
				// Progress is saved as the new CurrentLevel, and MissionModeMaxLevel only ever
				// rises.
				CurLevel ++;
				MissionKills = KillEnemies[CurLevel - 1];
				
				int maxLevel = PlayerPrefs.GetInt("MissionModeMaxLevel",1);
				if(CurLevel > maxLevel){
					PlayerPrefs.SetInt("MissionModeMaxLevel",CurLevel);
				}
				PlayerPrefs.SetInt("CurrentLevel",CurLevel);
				// Time freezes after 0.5 seconds. Movement, sprint and fire input are cleared so
				// the player does not keep moving or shooting.
				StartCoroutine(StopTheTime(0.5f));
				FPSWalkerComponent.inputX = 0;
				FPSWalkerComponent.inputY = 0;
				FPSWalkerComponent.cancelSprint = true;
				if(FPSInputComponent){
					FPSInputComponent.OnFireUp();
				}
				if(FPSInputComponent){
					FPSInputComponent.ResetInput();
				}
			}
		}
		else if(GameMode == 3 )
		{
			// CurKills counts the current wave and is reset in SetResumeBuyItem, while TotalKills
			// runs for the whole game and is the value reported.
			if(CurKills >= MissionKills){
				SendToAndroid.Instance.SendToAndroidWithItemInfo (SendToAndroid.Instance.MissionCompleteScene);
				SendToAndroid.Instance.SendToAndroidWithStatisticInfo (TotalKills, HeadShoots, GameMode);
				AudioManager.share.PlayAudio(AudioType.SoundMissionComplete);
				if(GameHud_2){
					GameHud_2.SetActive(false);
				}
				if(MobileInputUI){
					MobileInputUI.SetActive(false);
				}
				if(BuyItemView){
					BuyItemView.SetActive(true);
				}
				CurLevel ++;
				LevelText.text = "LV"+ CurLevel;
				// Waves beyond the kill table keep its last entry.
				MissionKills = KillEnemies[Mathf.Min(CurLevel, KillEnemies.Length) - 1];
				
				StartCoroutine(StopTheTime(0.5f));
				FPSWalkerComponent.inputX = 0;
				FPSWalkerComponent.inputY = 0;
				FPSWalkerComponent.cancelSprint = true;
				if(FPSInputComponent){
					FPSInputComponent.OnFireUp();
				}
				if(FPSInputComponent){
					FPSInputComponent.ResetInput();
				}
			}
		}

		// isMissionModeWin is only set in mode 1, so modes 2 and 3 always spawn a replacement
		// enemy.
		if(!isMissionModeWin){
			SpawnEnemy();
		}
		
		AudioManager.share.PlayAudio(AudioType.SoundDie);
		
	}

	/// <summary>
	/// Called by the shop's Next button. Resetting CurKills makes the next wave count from zero
	/// toward the new MissionKills.
	/// </summary>
	public void SetResumeBuyItem(){
		// A delayed stop still pending from the cleared wave must not freeze the next one.
		StopAllCoroutines();
		Time.timeScale = 1;
		if(GameHud_2){
			GameHud_2.SetActive(true);
		}
		if(MobileInputUI){
			MobileInputUI.SetActive(true);
		}
		CurKills = 0;
	}

	public void SurvivalWin(){

		if (!GameEnd) {
			SendToAndroid.Instance.SendToAndroidWithItemInfo (SendToAndroid.Instance.MissionCompleteScene);
			SendToAndroid.Instance.SendToAndroidWithStatisticInfo (CurKills, HeadShoots, GameMode);
			GameEnd = true;
			AudioManager.share.PlayAudio(AudioType.SoundMissionComplete);
			if(GameHud_2){
				GameHud_2.SetActive(false);
			}
			if(MobileInputUI){
				MobileInputUI.SetActive(false);
			}
			if(WinView){
				WinView.SetActive(true);
			}
			// CurLevel rises by one and is saved; SurvivalModeMaxLevel only increases.
			int maxLevel = PlayerPrefs.GetInt("SurvivalModeMaxLevel",1);
			CurLevel ++;
			if(CurLevel > maxLevel){
				PlayerPrefs.SetInt("SurvivalModeMaxLevel",CurLevel);
			}
			PlayerPrefs.SetInt("CurrentLevel",CurLevel);
			StartCoroutine(StopTheTime(0.8f));
			FPSWalkerComponent.inputX = 0;
			FPSWalkerComponent.inputY = 0;
			FPSWalkerComponent.cancelSprint = true;
			if(FPSInputComponent){
				FPSInputComponent.OnFireUp();
			}
			if(FPSInputComponent){
				FPSInputComponent.ResetInput();
			}
		}
	}

	/// <summary>
	/// The GameEnd guard makes a repeated death event do nothing. The fail sound plays only if an
	/// AudioManager exists, and time freezes after 3 seconds.
	/// </summary>
	public void GameOverDie(){
		if (!GameEnd) {
			GameEnd = true;
			if(AudioManager.share){
				AudioManager.share.PlayAudio(AudioType.SoundMissionFail);
			}
		
			if(GameHud_2){
				GameHud_2.SetActive(false);
			}
			if(MobileInputUI){
				MobileInputUI.SetActive(false);
			}
			if(LoseView){
				LoseView.SetActive(true);
			}

			SendToAndroid.Instance.SendToAndroidWithItemInfo (SendToAndroid.Instance.MissionFailScene);
			SendToAndroid.Instance.SendToAndroidWithStatisticInfo (TotalKills, HeadShoots, GameMode);

			StartCoroutine(StopTheTime(3.0f));
		}
	}

	/// <summary>
	/// WaitForSeconds counts scaled time, so the wait never finishes while Time.timeScale is
	/// already 0.
	/// </summary>
	IEnumerator StopTheTime(float duration){
		yield return new WaitForSeconds (duration);
		Time.timeScale = 0;
	}

}
