using UnityEngine;

public class GamePlayScript : MonoBehaviour {

	// The level's state; statics outlive a level load, so Start sets them back.
	public static bool isCrashed;
	public static bool isGameOver;
	public static bool isGamePaused;
	public static int Counter;			// the car to load
	public static int tempForTruck;		// cars loaded

	public GameObject[] cars;			// the cars to load, in order

	private GameObject truck;
	private CarController vehicle;		// the vehicle driven now
	private int money;					// the level's money

	// Use this for initialization
	void Start () {
		isCrashed = isGameOver = isGamePaused = false;
		Counter = tempForTruck = 0;

		truck = GameObject.Find(PlayerPrefs.GetString("selected_car"));
		CarController truckController = truck.GetComponent<CarController>();
		truckController.enginePower = PlayerPrefs.GetInt("engine");
		truckController.maxSteer = PlayerPrefs.GetInt("steer");
		truckController.isFourWheelDrive = PlayerPrefs.GetInt("fourwheeldrive") == 1;
		money = PlayerPrefs.GetInt("carscore");

		// Each coin counts into "coins" and hides when the level's timer fires.
		Timer coinTimer = (Timer) GameObject.Find("Timer").GetComponent("Timer");
		foreach(CoinScript coin in FindObjectsOfType(typeof(CoinScript))) {
			coin.Coin_Tick += Coin_Tick;
			coin.SetTimer(coinTimer);
		}

		Drive(cars[0]);
	}

	void Coin_Tick(int q) {
		PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + q);
		PlayerPrefs.Save();
	}

	void Drive(GameObject v) {
		vehicle = v.GetComponent<CarController>();
		vehicle.isGameStarted(true);
		CarController.gearAnimation();
	}

	public void nextCar() {
		Drive(cars[Counter]);
	}

	public void SetTruck() {
		Drive(truck);
	}

	// 0 for a crash, 1 for the truck parked.
	public void SetGameOverWithCrash(int val) {
		if(isGameOver)
			return;
		isGameOver = true;
		isCrashed = val == 0;
		vehicle.gameObject.SendMessage("SetGameOverWithCrash", true);
		vehicle.stopAllSounds();
		if(val == 1) {
			PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + money);
			PlayerPrefs.Save();
		}
	}

	public void CalculateMoney() {
		money -= PlayerPrefs.GetInt("carscore") / 10;
		if(money < 0)
			money = 0;
	}

	// Update is called once per frame
	void Update () {
		// AndroidKeyCode -> Back
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(isGameOver) {
				Application.LoadLevel(2);
			} else {
				isGamePaused = !isGamePaused;
				vehicle.gameObject.SendMessage("Pause", isGamePaused);
			}
		}
	}

	void OnGUI() {
		if(isGameOver) {
			GUI.Label(new Rect(Utils.getX(330), Utils.getY(280), Utils.getX(300), Utils.getY(80)), isCrashed ? "Crashed!" : "Parked! You earned " + money);
		}
	}
}
