using UnityEngine;

public class CamLook : MonoBehaviour {
	
	private GameObject truck;
	public static float dist;
	// Use this for initialization
	void Start () {
		
		// The trailer object is looked up by a name built from the saved "trailer" index, so scene
		// object names must follow that pattern or truck stays null and Update throws.
		truck = GameObject.Find("trailer" +  PlayerPrefs.GetInt("trailer").ToString());
		
	}
	
	// Update is called once per frame
	void Update () {
	
	dist  = Vector3.Distance(truck.transform.position , transform.position);
	}
}
