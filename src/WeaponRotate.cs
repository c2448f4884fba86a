using UnityEngine;

/// <summary>
/// Spins the object about its forward axis while the screen is shown.
/// </summary>
public class WeaponRotate : MonoBehaviour
{
    
    private bool canRotateAuto;
    
    // Use this for initialization
    void Start()
    {
        canRotateAuto = true;

	}
	
	// Update is called once per frame
	void Update ()
	{
        if (canRotateAuto)
        {
            // 30 degrees per second, independent of frame rate.
            gameObject.transform.Rotate(Vector3.forward * Time.deltaTime * 30);
        }
    }
}
