/*
 * Scene-wide registry that exposes the inspector-assigned guns array through the static share
 * field set in Awake.
 */
using UnityEngine;

public class GunsStorage : MonoBehaviour {
	public static GunsStorage share;
	public GameObject[] guns;

	void Awake(){
		share = this;
	}

	public GameObject[] GetGuns(){
		return guns;
	}
}
