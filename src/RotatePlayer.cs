using UnityEngine;

public class RotatePlayer : MonoBehaviour {
	
	
	// Update is called once per frame
	void Update () {
        // Turns 30 degrees per second around world up, independent of frame rate.
        transform.Rotate(Vector3.up * 30 * Time.deltaTime, Space.World);
    }
    }
