/*
 * Scene-wide registry that exposes the inspector-assigned panels array through the static share
 * field set in Awake.
 */
using UnityEngine;

public class GunPanelsStorage : MonoBehaviour {
	public static GunPanelsStorage share;
	public GameObject[] panels;
	
	void Awake(){
		share = this;
	}
	
	public GameObject[] GetPanels(){
		return panels;
	}
}
