// Stand-in for the FPS kit the game was built on, which can't be had here: the player's movement.
using UnityEngine;

public class FPSRigidBodyWalker : MonoBehaviour
{
	public float inputX;
	public float inputY;
	public bool cancelSprint;
}
