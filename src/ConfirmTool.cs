/*
 * Startup check that destroys itself on iPhone; elsewhere it persists across scene loads and asks
 * the Android side for a confirmation string. Once ConfirmTime seconds pass, the app quits unless
 * OnReceiveConfirmMSG has stored a value equal to CONFIRM_STR.
 */
using UnityEngine;

public class ConfirmTool: MonoBehaviour
{
	[HideInInspector]
	public string ConfirmStr = string.Empty;
	[HideInInspector]
	public float ConfirmTime = 2.0f;
	float TimeCounter = 0.0f;
	public const string CONFIRM_STR = "YOUR_CONFIRM_TOKEN";
	// Use this for initialization
	void Awake ()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			// Destroy takes effect at the end of the frame, so the lines below still run on
			// iPhone.
			Destroy(this.gameObject);
		}
		DontDestroyOnLoad (this.gameObject);
		SendToAndroid.Instance.SendToAndroidWithItemInfo (SendToAndroid.Instance.ConfirmMSG);
	}

	public void OnReceiveConfirmMSG(string msg){
		this.ConfirmStr = msg;
	}
	
	// Update is called once per frame
	void Update ()
	{
		TimeCounter += Time.deltaTime;
		// The comparison repeats every frame after the deadline until the quit or the destroy
		// takes effect.
		if (TimeCounter >= ConfirmTime) {
			if(ConfirmStr != CONFIRM_STR){
				Application.Quit();
			}
			else{
				Destroy(this.gameObject);
			}
			
		}
	}
}
