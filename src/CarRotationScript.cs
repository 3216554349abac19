using UnityEngine;

public class CarRotationScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	// Turns one degree per frame, so the spin speed depends on the frame rate.
	transform.Rotate(0,-1,0);
	}
}
