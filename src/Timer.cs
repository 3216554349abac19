using UnityEngine;

public class Timer : MonoBehaviour {

	public float interval;	// seconds before Toggle answers true; set by the scene
	private float startTime;

	// Use this for initialization
	public void Start () {
		reset();
	}

	public void reset () {
		startTime = Time.time;
	}

	public float GetElapsedSeconds () {
		return Time.time - startTime;
	}

	public bool Toggle () {
		return GetElapsedSeconds() >= interval;
	}
}
