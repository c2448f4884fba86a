// Stand-in for the FPS kit the game was built on, which can't be had here: one of the player's guns.
using UnityEngine;

public class WeaponBehavior : MonoBehaviour
{
	public bool haveWeapon = true;
	public int ammo;
	public int maxAmmo;
	public int bulletsLeft;
}
