/*
 * Shop screen shown between waves. On enable it hides the buttons for guns the player lacks and
 * loads the saved money. Each buy refills one gun's ammo to its maximum for that gun's cost and
 * saves the new balance. Next resumes play through GameLogic.SetResumeBuyItem, while Menu restores
 * the time scale and loads scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BuyItemView : MonoBehaviour {
	public Text PlayerMoneyText;
	public GameObject[] gunButtons;

	public int[] AddAmmos;

	public int[] GunCosts;
	public WeaponBehavior[] PlayerGuns;

	int PlayerMoney;

	void OnEnable(){
		// Indexes 0 through 10, so gunButtons and PlayerGuns need at least eleven entries. Buttons
		// hidden here are never shown again by this script.
		for (int i = 0; i <= 10; i++) {
			if(!PlayerGuns[i].haveWeapon){
				gunButtons[i].SetActive(false);
			}
		}

		PlayerMoney = PlayerPrefs.GetInt("PlayerMoney",0);
		Refresh();
		SendToAndroid.Instance.SendToAndroidWithItemInfo (SendToAndroid.Instance.MissionCompleteScene);
	}

	public void OnBuyDown(int id){
		AudioManager.share.PlayAudio(AudioType.SoundButton);
		// A buy needs enough money and a gun below max ammo. For example, 500 money and a cost of
		// 300 leaves 200, which is saved at once.
		if (PlayerMoney >= GunCosts [id] && PlayerGuns[id].ammo < PlayerGuns[id].maxAmmo) {
			PlayerMoney -= GunCosts[id];
			PlayerPrefs.SetInt("PlayerMoney",PlayerMoney);
			AddAmmo(id);
			Refresh();
		}
	}

	void AddAmmo(int id){
		PlayerGuns[id].ammo = PlayerGuns[id].maxAmmo;
	}

	void Refresh(){
		PlayerMoneyText.text = PlayerMoney.ToString();
	}

	public void OnMenuDown(){
		SendToAndroid.Instance.SendToAndroidWithItemInfo (SendToAndroid.Instance.BackBtn);
		Time.timeScale = 1;
		SceneManager.LoadScene (0);
	}

	public void OnNextDown(){
		SendToAndroid.Instance.SendToAndroidWithItemInfo (SendToAndroid.Instance.ResumeBtn);
		Time.timeScale =  1;
		GameLogic.share.SetResumeBuyItem ();
		gameObject.SetActive (false);
	}
}
