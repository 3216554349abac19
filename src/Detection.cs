using UnityEngine;

public class Detection : MonoBehaviour {

	public bool startDetection; // this flag is for detection in Gameplay
	public float start;// this is normal counter
	public GamePlayScript gps;

	public enum Parkings {
		ParkingForTruck,
		ParkingForCar
	};

	/* This parking property has Parkings Type 
	 * Based on he parking which we have the object we are representing 
	 * will Spawns its Contents.
	 * */

	Texture2D loading1;//this is the border texture
	Texture2D loading2;//this is the fill texture
	Rect rect1;//Rectangle both cases
	public GameObject parking;//Object handler of parking
	public static bool carIsParked;
	
	public GameObject[] cars;//Array of Car Objects

	int Counter;//Just a dumb Counter
	
	public int TotalCars;//Total Cars of each Level
	
	public Parkings Pk;//property returns parking
	public static bool achieve=false;
	public GameObject trailer;//trailer Object handler

	private RaycastHit hit;
	/// <summary>
	/// Passed to no Raycast call, so the ray hits any layer.
	/// </summary>
	private int layerMask = 8;
	// Use this for initialization
	void Start () {
		Counter = 0;
		carIsParked = false;
		startDetection = false;
		start = Time.time;
		
		loading1 =  (Texture2D)Resources.Load("GamePlay/loading1", typeof(Texture2D));
		loading2 = (Texture2D) Resources.Load("GamePlay/loading2" , typeof(Texture2D));
		
		rect1 = new Rect(Screen.width/2 - Utils.getX(116)/2, Utils.getY(100), Utils.getX(116), Utils.getY(20));
	}
	
	// Update is called once per frame
	void Update () {
			if (!GamePlayScript.isCrashed && !GamePlayScript.isGameOver && !GamePlayScript.isGamePaused) {
				Vector3 fwd = transform.TransformDirection (Vector3.up);
				startDetection = false;


						// Casts up to 150 units along the object's negative local up direction;
						// only a collider named "Parking" counts.
						if (Physics.Raycast (transform.position, -fwd, out hit, 150)) {
								if (hit.collider.name == "Parking" && !GamePlayScript.isCrashed && !GamePlayScript.isGameOver) {
										Debug.DrawLine (transform.position , hit.point);
										
										startDetection = true;
										achieve = true;
								} else {
										startDetection = false;
										start = Time.time;
										
										// Moving off the spot refills the bar to full width, so
										// hold time restarts from zero.
										rect1.width = Utils.getX(116);
								}
						}
						else if(hit.collider==null && !startDetection)
						{
						  start = Time.time;
						  rect1.width = Utils.getX(116);	
						  startDetection=false;
						  achieve=false;
						}
				
					
					
			else{
						start = Time.time;
						rect1.width = Utils.getX(116);
						
						startDetection = false;
					}
					
			}
	}
	
	 
	void OnGUI()
	{
		
		
		if(startDetection && !GamePlayScript.isCrashed && !GamePlayScript.isGameOver && !GamePlayScript.isGamePaused )
		{
			
			
			if(rect1.width>0)
				{
					// The bar shrinks by a scaled 24 a second, once a frame in the repaint pass,
					// so it empties in about 4.8 seconds of holding.
					if(Event.current.type == EventType.Repaint)
					rect1.width -=Utils.getX(24f) * Time.deltaTime   ;

					GUI.DrawTexture(new Rect(Screen.width / 2 - Utils.getX(116) / 2, Utils.getY(100), Utils.getX(116), Utils.getY(20)), loading1);
					// Texture coordinates are cut in proportion to the remaining width so the fill
					// texture is trimmed rather than squeezed.
					GUI.DrawTextureWithTexCoords(rect1, loading2, new Rect(0f, 0f, rect1.width/ Utils.getX(116), 1f));
				}
				else {
						startDetection=false;
						switch(Pk){
						case Parkings.ParkingForCar:{
							if(GamePlayScript.Counter<cars.Length)
							{
							GamePlayScript.tempForTruck++;
							
							cars[GamePlayScript.Counter].name="parked";
							// The counter stops at the last car, which keeps its parked name; the
							// next car takes the active name.
							if(GamePlayScript.Counter<cars.Length-1)
							{
							GamePlayScript.Counter++;
							cars[GamePlayScript.Counter].name="Car";
							}
							Debug.Log(GamePlayScript.Counter);
							//Destroying the unnesecary plane
								Destroy(transform.gameObject.GetComponent<CarController>());
								// Assumes this object has at least three children.
								Destroy(this.gameObject.transform.GetChild(2).gameObject);
								Destroy(transform.gameObject.GetComponent<Rigidbody>());
								parking = GameObject.FindGameObjectWithTag("trailerParking");
								// Moves the trailer spot to a fixed slot for each counter value 0
								// to 3; values past 3 leave it where it is.
								if(GamePlayScript.Counter==0)
								{
										parking.transform.localPosition=new Vector3(0.1058821f,-0.1341213f,-2.082246f);
								}
								if(GamePlayScript.Counter==1)
								{
										parking.transform.localPosition=new Vector3(0.1058821f,-0.1341213f,-1.85246f);
								}	
								if(GamePlayScript.Counter==2)
								{
										parking.transform.localPosition=new Vector3(0.1057756f,0.855f,1.782389f);
								}
								if(GamePlayScript.Counter==3)
								{
										parking.transform.localPosition=new Vector3(0.1057539f,0.748f,-1.480158f);
								}
								transform.parent = trailer.transform;
								if(GamePlayScript.Counter>cars.Length-1)
									GamePlayScript.Counter++;
							}
								// When every car is loaded the truck stage begins; otherwise the
								// next car is handed over.
								if(GamePlayScript.tempForTruck ==cars.Length){
										gps.SetTruck();
								}else{
										gps.nextCar();
									}
							
							// Removes only this component, so the parked car stops detecting and
							// cannot trigger again.
							Destroy(this);
							
						}
						break;
							
						case Parkings.ParkingForTruck:{
								// Code 1 is sent here, unlike the 0 used for crashes.
								GameObject.FindGameObjectWithTag("GamePlay").SendMessage("SetGameOverWithCrash",1);
							
								
								


						}
						break;
						}



				}
			
		}
	}
		

}
