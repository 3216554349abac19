using UnityEngine;

public class CarRotationScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	// Turns 60 degrees a second, whatever the frame rate.
	transform.Rotate(0,-60 * Time.deltaTime,0);
	}
}
