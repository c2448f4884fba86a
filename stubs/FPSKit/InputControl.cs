// Stand-in for the FPS kit the game was built on, which can't be had here: the player's input.
using UnityEngine;

public class InputControl : MonoBehaviour
{
	public bool fireHold;
	public float moveX;
	public float moveY;

	public void OnFireUp()
	{
		fireHold = false;
	}

	public void ResetInput()
	{
		fireHold = false;
		moveX = 0;
		moveY = 0;
	}
}
