/*
 * Ends the round on a crash. When a contact involves this object's collider tagged "Collider" or
 * another collider tagged "bar", it finds the object tagged "GamePlay" and calls
 * SetGameOverWithCrash(0). This check runs both on contact entry and while the contact persists.
 * The collided flag limits the call to once per instance.
 */
using UnityEngine;

public class CollisionDetection : MonoBehaviour {

    bool collided;
	// Use this for initialization
    void Start()
    {
       
        collided = false;
    }

    void OnCollisionEnter(Collision collision)
    {
        foreach (ContactPoint contact in collision.contacts)
        {
            if (contact.thisCollider.tag == "Collider" || contact.otherCollider.tag == "bar")
            {
                if (!collided)
                {

                    GameObject gps = GameObject.FindGameObjectWithTag("GamePlay");
                    GamePlayScript gpa = gps.GetComponent<GamePlayScript>();
                    gpa.SetGameOverWithCrash(0);
                    collided = true;
                    break;
                }
            }
        }
    }

	/// <summary>
	/// This handles contacts that are already touching and stay that way, not only new ones.
	/// </summary>
	void OnCollisionStay(Collision collisionInfo) {
		foreach(ContactPoint contact in collisionInfo.contacts ){
			if(contact.thisCollider.tag=="Collider" ||contact.otherCollider.tag=="bar" ){
			if(!collided)
			{
				GameObject gps=GameObject.FindGameObjectWithTag("GamePlay");
				GamePlayScript gpa=gps.GetComponent<GamePlayScript>();
				gpa.SetGameOverWithCrash(0);
				collided=true;
				
				break;
			}
		}
	 }
	}
   
}
