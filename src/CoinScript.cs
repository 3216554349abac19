/*
 * Animates a pickup coin, which spins while IsRotate is set. On its first trigger contact it plays
 * a grab animation on its parent and a sound, raises Coin_Tick with 1, and switches to a faster
 * spin that shrinks it until it is hidden. A Timer handed in through SetTimer hides the coin and
 * its parent when it toggles, unless the coin has already been collected. The collided flag lets
 * each pickup step run only once.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour {


	//delegate onclick
	public delegate void OnClickEvent(int q);
	/// <summary>
	/// This event is raised with 1 from OnTriggerEnter, so a listener must be attached by then.
	/// </summary>
	public event OnClickEvent Coin_Tick;

	Timer coinDestroyTimer;
	public bool isDestroyMe;
	int coinLaneType;
	

	float rotationSpeed;
	bool collided;
	
	public bool IsRotate;

	private AudioClip sound_coinGrab;
	// Use this for initialization
	void Start () {
		isDestroyMe = false;

		rotationSpeed = 2f;
		collided = false;//to avoid problems in rotation

		//load sounds
		sound_coinGrab = (AudioClip) Resources.Load("Sounds/CoinGrab" , typeof(AudioClip));
		
		transform.gameObject.AddComponent(typeof(AudioSource));
	}

	public void SetTimer(Timer time) {
		time.reset();
		coinDestroyTimer = time;
	}
	public Timer GetTimer() {
		return coinDestroyTimer;
	}
	
	public int GetLaneType() {
		return coinLaneType;
	}
	public void SetLaneType(int t) {
		coinLaneType = t;
	}
	
	public void SetCollided(bool v) {
		if(!IsCollided()) {
			collided = v;
			// A speed of 7 doubles as the marker that Update checks to start shrinking.
			rotationSpeed = 7f;
			
			if(v) {
					if (PlayerPrefs.GetInt("sound") == 1) {
						audio.Play();
							
				}
			}
		}
	}
	public bool IsCollided() {
		return collided;
	}
	
	// Update is called once per frame
	void Update () {
		if(IsRotate ){
			// The spin is 2×60 = 120 degrees a second before pickup and 420 after.
			transform.Rotate(0, rotationSpeed * 60 * Time.deltaTime, 0);
		}
		if(transform.localScale.x > 0 && rotationSpeed == 7f) {
			// Each axis shrinks by 0.009 per frame, so a coin at scale 1 goes below zero after
			// about 112 frames and is then hidden.
			transform.localScale = new Vector3(transform.localScale.x-0.009f, transform.localScale.y-0.009f, transform.localScale.z-0.009f);
		}else if(transform.localScale.x < 0) {
			transform.gameObject.SetActive(false);
		}			

		if(!IsCollided() && coinDestroyTimer && coinDestroyTimer.Toggle()) {
			isDestroyMe = true;
			transform.gameObject.SetActive(false);
			transform.parent.gameObject.SetActive(false);
		}
	}
	
	void ToggleDestroy( int t) {
		isDestroyMe = true;
	}
	
	void OnTriggerEnter(Collider collider) {
		if(!IsCollided()){
			transform.parent.animation.Play("CoinCollisionAnimation");

			//play sound instant
			audio.PlayOneShot(sound_coinGrab);

			Coin_Tick(1);

			SetCollided(true);


		}

	}
}
