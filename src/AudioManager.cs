/*
 * Central audio player for the scene. Awake publishes the instance through the static share field
 * and applies the saved volumes, so other scripts call share.PlayAudio with an AudioType. Music is
 * exclusive: each background case plays one source and stops the other three. Each sound effect
 * plays on its own source and leaves the music alone. Volumes start from the PlayerPrefs keys
 * MusicVolume and SoundVolume, default 1. Later changes arrive through OptionView's static toggle
 * events, which stay subscribed until OnDestroy.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	/// <summary>
	/// Set by whichever instance ran Awake last; callers reach the manager through this field
	/// rather than a scene lookup.
	/// </summary>
	public static AudioManager share;
	public AudioSource BG_Menu;
	public AudioSource BG_MissionMod;
	public AudioSource BG_EndlessMod;
	public AudioSource BG_BattleMod;
	public AudioSource Sound_Button;	
	public AudioSource Sound_MissionComplete;
	public AudioSource Sound_MissionFail;
	public AudioSource Sound_Die;
	public AudioSource Sound_HeadShoot;
	public AudioSource Sound_PlayerHurt;
	public AudioSource Sound_Bird;

	void Awake(){
		share = this;
		InitVolume();
	}

	public void InitVolume(){
		float MusicVolume = PlayerPrefs.GetFloat("MusicVolume",1);
		float SoundVolume = PlayerPrefs.GetFloat("SoundVolume",1);
		SetMusicVolume(MusicVolume);
		SetSoundVolume(SoundVolume);

		// Subscribes to static option events; OnDestroy removes the handlers.
		OptionView.OnMusicToggleEvent += SetMusicVolume;
		OptionView.OnSoundToggleEvent += SetSoundVolume;
	}

	void OnDestroy(){
		OptionView.OnMusicToggleEvent -= SetMusicVolume;
		OptionView.OnSoundToggleEvent -= SetSoundVolume;
	}

	public void PlayAudio(AudioType t){
		switch(t)
		{
			case AudioType.BGMenu:
				BG_Menu.Play ();
				BG_MissionMod.Stop ();
				BG_EndlessMod.Stop();
				BG_BattleMod.Stop();
				break;
			case AudioType.BGMissionMod:
				BG_Menu.Stop ();
				BG_MissionMod.Play ();
				BG_EndlessMod.Stop ();
				BG_BattleMod.Stop ();
				break;
			case AudioType.BGEndlessMod:
				BG_Menu.Stop ();
				BG_MissionMod.Stop ();
				BG_EndlessMod.Play();
				BG_BattleMod.Stop ();
				break;
			case AudioType.BGBattleMod:
				BG_Menu.Stop ();
				BG_MissionMod.Stop ();
				BG_EndlessMod.Stop();
				BG_BattleMod.Play ();
				break;
			case AudioType.SoundButton:
				Sound_Button.Play();
				break;
			case AudioType.SoundMissionComplete:
				Sound_MissionComplete.Play();
				break;
			case AudioType.SoundMissionFail:
				Sound_MissionFail.Play();
				break;
			case AudioType.SoundDie:
				Sound_Die.Play();
				break;	
			case AudioType.SoundHeadShoot:
				Sound_HeadShoot.Play();
				break;	
			case AudioType.SoundPlayerHurt:
				Sound_PlayerHurt.Play();
				break;
			case AudioType.SoundBird:
				// The bird call is not restarted while it is still playing, because Play would
				// restart the clip from the start and GameLogic requests it every ten seconds.
				if(!Sound_Bird.isPlaying){
					Sound_Bird.Play();
				}
				break;
		}
	}
	/// <summary>
	/// Null checks let a scene leave any effect slot unassigned. The same value goes to every
	/// assigned effect source, and AudioSource clamps volume to the 0 to 1 range.
	/// </summary>
	public void SetSoundVolume(float value){
		if(Sound_Button){
			Sound_Button.volume = value;
		}
		if(Sound_MissionComplete){
			Sound_MissionComplete.volume = value;
		}
		if(Sound_MissionFail){
			Sound_MissionFail.volume = value;
		}
		if(Sound_Die){
			Sound_Die.volume = value;
		}	
		if(Sound_HeadShoot){
			Sound_HeadShoot.volume = value;
		}
		if(Sound_PlayerHurt){
			Sound_PlayerHurt.volume = value;
		}
		if(Sound_Bird){
			Sound_Bird.volume = value;
		}
	}
	/// <summary>
	/// Same pattern as SetSoundVolume, applied to the four background music sources only.
	/// </summary>
	public void SetMusicVolume(float value){
		if(BG_Menu){
			BG_Menu.volume = value;
		}
		if(BG_MissionMod){
			BG_MissionMod.volume = value;
		}
		if(BG_EndlessMod){
			BG_EndlessMod.volume = value;
		}
		if(BG_BattleMod){
			BG_BattleMod.volume = value;
		}
	}
}
