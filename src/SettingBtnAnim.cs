using UnityEngine;

public class SettingBtnAnim : MonoBehaviour {
	public RectTransform rc;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(rc){
			// Turns 20 degrees per second at scaled time, so it stops while the game is paused.
			rc.Rotate(new Vector3(0,0,20.0f * Time.deltaTime));
		}
	}
}
