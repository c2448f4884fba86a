// Stand-in for the FPS kit the game was built on, which can't be had here: an enemy's health.
using System;
using UnityEngine;

public class CharacterDamage : MonoBehaviour
{
	public float hitPoints = 100;
	public static event Action OnEnemyDieEvent;
	bool dead;

	/// <summary>
	/// At 0 the enemy dies once: the event is raised, then the enemy is destroyed.
	/// </summary>
	public void ApplyDamage(float damage)
	{
		if (dead) return;
		hitPoints -= damage;
		if (hitPoints > 0) return;
		dead = true;
		if (OnEnemyDieEvent != null) OnEnemyDieEvent();
		Destroy(gameObject);
	}
}
