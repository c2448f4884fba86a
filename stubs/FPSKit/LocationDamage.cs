// Stand-in for the FPS kit the game was built on, which can't be had here: a hit part of an enemy.
using System;
using UnityEngine;

public class LocationDamage : MonoBehaviour
{
	public bool headPart;
	public static event Action OnHeadShotEvent;

	/// <summary>
	/// A hit on the head counts as a headshot; the damage goes on to the enemy this part belongs to.
	/// </summary>
	public void ApplyDamage(float damage)
	{
		if (headPart && OnHeadShotEvent != null) OnHeadShotEvent();
		transform.parent.GetComponent<CharacterDamage>().ApplyDamage(damage);
	}
}
