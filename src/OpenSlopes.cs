/*
 * Plays the carrier's slope animations as GamePlayScript.Counter advances. Once cars[Counter]
 * comes within 20 units, lowerOut plays once. At Counter 2 the lower slope retracts and the upper
 * slope opens after it. At Counter 4 the upper slope goes back and then the back closes. Boolean
 * fields start each animation only once and chain them by waiting until the previous one stops
 * playing.
 */
using UnityEngine;
using System.Collections;

public class OpenSlopes : MonoBehaviour {

public GameObject[] cars;
private bool backOpened;
private bool lowerSlopeOut;
private float dist;
private bool upperOpen;
private bool lowerClose;
private bool upperBack;
private bool backclosed;
	// Use this for initialization
	void Start () {
	backOpened = true;
	animation["backOpen"].wrapMode = WrapMode.Once;
	animation["lowerOut"].wrapMode = WrapMode.Once;
	animation["upperSlope"].wrapMode = WrapMode.Once;
	animation["lowerBack"].wrapMode = WrapMode.Once;
	animation["backOpen"].layer = 0;
	animation["lowerOut"].layer = 1;
	
}

// Update is called once per frame
void Update () {
	
	// cars needs an entry at every index Counter reaches, because this runs every frame.
	dist = Vector3.Distance(transform.position , cars[GamePlayScript.Counter].transform.position);
	
	if(dist < 20 && backOpened)
	{

        transform.animation.Play("lowerOut");
		backOpened = false;
	}
	
	if(GamePlayScript.Counter == 2) {
	if(!upperOpen)
	{
		if(!lowerClose)
		{
     transform.animation.Play("lowerBack");
     lowerClose = true;
		}
     
    if(lowerClose && !animation.IsPlaying("lowerBack"))
     {
        transform.animation.Play("upperSlope");
        upperOpen  = true;
       
     }
     
	}
	}
	if(GamePlayScript.Counter == 4 ) {
	if(!upperBack)
	{
	transform.animation.Play("upperSlopeBack");
	upperBack = true;
	}
	if(!animation.IsPlaying("upperSlopeBack") && upperBack && !backclosed)
	{
	transform.animation.Play("backClose");
	backclosed = true;
	}
	}
}

IEnumerator waitForLowerSlope()
{

// Waits the length of backOpen and then, if a car is in range, plays lowerOut.
yield return new WaitForSeconds(animation["backOpen"].length);

      if(dist < 20 && !backOpened && !animation.IsPlaying("backOPen"))
     {
         transform.animation.Play("lowerOut");
     }


}
}
