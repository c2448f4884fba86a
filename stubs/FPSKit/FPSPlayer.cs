// Stand-in for the FPS kit the game was built on, which can't be had here: the player's health.
using System;
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
	public float hitPoints = 100;
	public float maximumHitPoints = 100;
	public WeaponBehavior WeaponBehaviorComponent;
	public static event Action OnPlayerDieEvent;
	bool dead;

	/// <summary>
	/// Lowers hitPoints and plays the hurt sound; at 0 the player dies, once.
	/// </summary>
	public void ApplyDamage(float damage)
	{
		if (dead) return;
		hitPoints = Math.Max(0, hitPoints - damage);
		AudioManager.share.PlayAudio(AudioType.SoundPlayerHurt);
		if (hitPoints > 0) return;
		dead = true;
		if (OnPlayerDieEvent != null) OnPlayerDieEvent();
	}
}
