/*
 * In-game HUD. Every frame it shows the player's health as a fraction of the maximum on the slider
 * and the current weapon's ammo as loaded/reserve. Its pause button freezes time, shows the pause
 * view, hides the mobile controls and then hides the HUD itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameHudView : MonoBehaviour {
	public Slider HealthSlider;
	public Text BulletText;
	public FPSPlayer PlayerCom;

	public GameObject PauseViewObj;
	public GameObject MobileInputObj;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		HealthSlider.value = (PlayerCom.hitPoints / PlayerCom.maximumHitPoints);
		// For example, 12 bullets loaded and 60 in reserve show as 12/60.
		BulletText.text = PlayerCom.WeaponBehaviorComponent.bulletsLeft.ToString() + "/" + PlayerCom.WeaponBehaviorComponent.ammo.ToString();
	}

	public void OnPauseDown(){
		SendToAndroid.Instance.SendToAndroidWithItemInfo (SendToAndroid.Instance.PauseBtn);
		Time.timeScale = 0;
		if(PauseViewObj){
			PauseViewObj.SetActive(true);
		}

		if (MobileInputObj) {
			MobileInputObj.SetActive(false);
		}
		this.gameObject.SetActive(false);
	}
}
