/*
 * On a collision with anything not tagged "Terrain", calls CalculateMoney on the GamePlay object
 * once if any contact has a "Collider"-tagged collider on either side.
 */
using UnityEngine;

public class DetectionMoney : MonoBehaviour {
	public AudioClip Crash;
	

	void OnCollisionEnter(Collision collision)
	{
		
		if(collision.collider.tag!="Terrain")
		{
		foreach (ContactPoint contact in collision.contacts)
		{
			if(contact.thisCollider.tag == "Collider" || contact.otherCollider.tag == "Collider")
			{ 
					GameObject gps=GameObject.FindGameObjectWithTag("GamePlay");
					GamePlayScript gpa=gps.GetComponent<GamePlayScript>();
					gpa.CalculateMoney();
				
				break;
			}
		}
	}
	}
}
