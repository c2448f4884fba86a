/*
 * Each time the object is enabled, applies the saved SoundVolume, default 1, to up to three
 * optional audio sources. Later volume changes are not picked up until the next enable.
 */
using UnityEngine;

public class InitSoundVolume : MonoBehaviour
{
	public AudioSource ASCom;
	public AudioSource ASCom2;
	public AudioSource ASCom3;
	void OnEnable ()
	{
		float value = PlayerPrefs.GetFloat ("SoundVolume", 1);
		if (ASCom) {
			ASCom.volume = value;
				}
		if (ASCom2) {
			ASCom2.volume = value;
		}
		if (ASCom3) {
			ASCom3.volume = value;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
