/*
 * Toggles between the inside and outside cameras on a click whose ray, cast from hcamera under the
 * mouse, hits camSwitch. Only the frame where the button goes down counts. cameraflag starts
 * false, so the first click shows the outside camera.
 */
using UnityEngine;

public class CameraSwitch : MonoBehaviour {

public GameObject camSwitch;
public Camera outsidecamera;
public Camera insidecamera;
public Camera hcamera;

RaycastHit hit;

private bool cameraflag;
	// Use this for initialization
	void Start () {
	
	
	
	}
	
	// Update is called once per frame
	void Update () {
	
	Ray ray = hcamera.ScreenPointToRay(Input.mousePosition);
	
		
		if(Physics.Raycast(ray , out hit))
		{
		if(hit.collider.gameObject == camSwitch)
		{
		if(Input.GetMouseButtonDown(0))
		{
			if(cameraflag)
			{
				insidecamera.gameObject.SetActive(true);
				outsidecamera.gameObject.SetActive(false);
				cameraflag = false;
			}
			else
			{
				insidecamera.gameObject.SetActive(false);
				outsidecamera.gameObject.SetActive(true);
				cameraflag = true;
			}
		
		}
	
	}
	}
	}
}
