using UnityEngine;

/// <summary>
/// Its only collision handler is empty, so contacts do nothing here.
/// </summary>
public class ColliderScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter(Collision collision) {
	}
	
}
