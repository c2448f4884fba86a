using UnityEngine;

public class LookAtPlayer : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Copies the camera's rotation rather than aiming at it, so the object always faces the
		// screen plane.
		transform.rotation = Camera.main.transform.rotation;
	}
}
