/*
 * Runs a car selection screen that shows one car model at a time, draws its cash price, the
 * player's cash and two animated spec bars, and lets the player step through cars, unlock a locked
 * one or start the level saved in PlayerPrefs. Start fills the static price and spec tables that
 * OnGUI, the dialog handlers and checkCarUnlock all index by car position, so it must run before
 * any of them. PlayerPrefs keys made of "car" plus a one-based number mark unlocked cars. The
 * enableGUI flag greys out the main controls while a dialog is open, and the dialog button
 * handlers turn it back on.
 */
using UnityEngine;

public class CarSelectionSceneScript : MonoBehaviour {

	
	//Buttons skin
	public GUISkin skin_button_buycash;
	public GUISkin skin_button_buycoins;
	public GUISkin skin_button_next;
	public GUISkin skin_button_prev;
	public GUISkin skin_button_back;
	public GUISkin skin_button_play;

	public GUISkin skin_tapToUnlock;
	//	Textures
	public Texture2D box_coins;
	public Texture2D box_cash;
	public Texture2D box_specs;
	
	public Texture2D bar_steering;
	public Texture2D bar_engine;

	public Texture2D bar_steering_back;
	public Texture2D bar_engine_back;


	
	public Texture2D texture_lockedStrip;
	public Texture2D texture_lock;

	public Texture2D texture_carselect;
	public Texture2D texture_background;
	

	//	GameObject arrays
	public GameObject[] cars;
	
	/// <summary>
	/// These tables are indexed by car position (0 to 2 once Start has run). Because they are
	/// static, checkCarUnlock can read them without an instance, but they stay null until some
	/// Start has filled them.
	/// </summary>
	public static int[] cashValues;
	public static int[] coinValues;
	public static int[] carScoreValues;
	/// <summary>
	/// carSteerValues and carEngineValues only size the spec bars in OnGUI, while steerValues and
	/// engineValues are the figures saved to PlayerPrefs for the chosen car.
	/// </summary>
	public static int[] carSteerValues;
	public static int[] carEngineValues;
	public static int[] steerValues;
	public static int[] engineValues;
	public static int[] isFourWheelDrive;
	//	Primitive datatypes
	private int currentIndex; 			// Current car index
	private int previousIndex;			// Prev car index
	/// <summary>
	/// These hold the bar widths in screen units where the bar animation starts. They are set to
	/// the outgoing car's widths whenever Next or Prev changes the car.
	/// </summary>
	private float oldSteerValue;		// Drawing bars specs
	private float oldEngineValue;
	
	private int totalCoins;
	private int totalCash;
	private int dialogIndex;
	/// <summary>
	/// This flag is recomputed from the car's PlayerPrefs key on each car change. It starts false
	/// because car1 is forced unlocked in Start.
	/// </summary>
	private bool isCurrentCarLocked;	// to check for locked car;
	
	private bool enableGUI;
	private NoCoinsDialog noCoinsDialog;
	private NotEnoughCashDialog notEnoughCashDialog;
	private NotEnoughCoinsDialog notEnoughCoinsDialog;
	private UnlockCarDialog unlockCarDialog;

	/// <summary>
	/// The timer's elapsed seconds are the Lerp parameter for the bars. Lerp clamps it to 0..1, so
	/// each bar animation takes one second from time.reset().
	/// </summary>
	private Timer time;
	
	//	Sounds
	public GameObject texture_loading;
	public GameObject texture_loading2;
	public AudioClip sound_touch;
	public AudioClip sound_carselect;
	
	
	private bool hasNewLevelLoaded;

	public GameObject Loading;
	
	
	/// <summary>
	/// Scans cars 3 and then 2 (index 0 is never checked) and picks the first, and so the highest,
	/// that the given cash and coins cover and whose "car" key is below 1. It writes that car's
	/// details to the checkCarUnlock_* keys and returns "bus" plus its number, or an empty string
	/// if none fits. For example, with the Start values, cash 40000 and coins 0 fail car 3 (70000)
	/// but pass car 2 (31000), giving "bus2" if car2 is still locked.
	/// </summary>
	public static string checkCarUnlock(int cash, int coins){
		string name = "";
		// Only the name, cash and coins keys are cleared before the scan, so after a miss the
		// other checkCarUnlock_* keys keep their last values.
		PlayerPrefs.SetString("checkCarUnlock_Name", "");
		PlayerPrefs.SetInt("checkCarUnlock_Cash", 0);
		PlayerPrefs.SetInt("checkCarUnlock_Coins", 0);
		for(int j = 2; j > 0; j--){
			if(cash >= CarSelectionSceneScript.cashValues[j] && coins >= CarSelectionSceneScript.coinValues[j]  && PlayerPrefs.GetInt("car" + (j + 1).ToString()) < 1){
				name = "bus" + (j+1);
				PlayerPrefs.SetString("checkCarUnlock_Name", name);
				PlayerPrefs.SetInt("checkCarUnlock_Cash", CarSelectionSceneScript.cashValues[j]);
				PlayerPrefs.SetInt("checkCarUnlock_Coins", CarSelectionSceneScript.coinValues[j]);
				PlayerPrefs.SetInt("checkCarUnlock_car", j + 1);
				PlayerPrefs.SetString("checkCarUnlock_selected_car", name);
				PlayerPrefs.SetInt("checkCarUnlock_steer", CarSelectionSceneScript.steerValues[j]);
				PlayerPrefs.SetInt("checkCarUnlock_engine", CarSelectionSceneScript.engineValues[j]);
				PlayerPrefs.SetInt("checkCarUnlock_carscore", CarSelectionSceneScript.carScoreValues[j]);
				PlayerPrefs.SetInt("checkCarUnlock_fourwheeldrive", CarSelectionSceneScript.isFourWheelDrive[j]);
				PlayerPrefs.Save();
				// Stops at the first match so that only the highest qualifying car is recorded.
				break;
					
				}
			
		}
		
		PlayerPrefs.Save();
		return name;
	}
	
	
	
	// Initilization functions
	// Use this for initialization
	void Start () {
		LeadBoltWrapper.LoadAlert();
		// The dialogs are created first because OnGUI reads their isShown flags on every pass.
		InitializeDialogs();
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		oldSteerValue = oldEngineValue = 0f;
		// Car 1 is always marked unlocked, so the car shown at startup never draws the lock.
		PlayerPrefs.SetInt("car1", 1);
		PlayerPrefs.Save();
		isCurrentCarLocked = false;
		
		// This needs a scene object named "Timer" that carries a Timer component.
		time = (Timer) GameObject.Find("Timer").GetComponent("Timer");
		time.Start();
		// Every model is hidden and then only the first is shown, matching currentIndex 0.
		for(int i = 0; i < cars.Length; i++) {
			cars[i].SetActive(false);
		}

		cars[0].SetActive(true);
		
		currentIndex = previousIndex = 0;
		// Cash pref
		int carCount = 3;
		
		// The tables hold three cars, and the Next button can move currentIndex up to
		// cars.Length-1. The cars array must therefore hold at most three entries, or the lookups
		// go out of range.
		cashValues = new int[carCount];
		coinValues = new int[carCount];
		carScoreValues = new int[carCount];
		steerValues = new int[carCount];
		engineValues = new int[carCount];
		carSteerValues = new int[carCount];
		carEngineValues = new int[carCount];
		totalCash = PlayerPrefs.GetInt("cash");
		totalCoins = PlayerPrefs.GetInt("coins");
		
		// Car 1 is free, car 2 costs cash only, and car 3 costs both cash and coins.
		cashValues[0] = 0;
		cashValues[1] = 31000;
		cashValues[2] = 70000;
		
		coinValues[0] = 0;
		coinValues[1] = 0;
		coinValues[2] = 1200;
		
		steerValues[0] = 20;
		steerValues[1] = 23;
		steerValues[2] = 28;
		
		engineValues[0] = 45;
		engineValues[1] = 43;
		engineValues[2] = 33;
		
		carScoreValues[0] = 250;
		carScoreValues[1] = 500;
		carScoreValues[2] = 1000;
		
		//for percentage drawing of the bar
		carSteerValues[0] = 15;
		carSteerValues[1] = 20;
		carSteerValues[2] = 25;
		
		// The steering bar's target width is carSteerValues times getX(bar_steering.width+40)
		// divided by 50, and the engine bar's is carEngineValues times getX(bar_steering.width+50)
		// divided by 100. For example, car 2's steering value of 20 fills 0.4 of its span, and its
		// engine value of 45 fills 0.45.
		carEngineValues[0] = 45;
		carEngineValues[1] = 45;
		carEngineValues[2] = 35;
		
		isFourWheelDrive = new int[] {0, 0, 0, 1}; // Four wheel car index = 3
		
		// The font size comes from Utils.getY(22), truncated to an int.
		skin_button_play.label.fontSize = (int)(Utils.getY(22));
		skin_button_play.label.fontStyle = FontStyle.Normal;
		
		skin_button_back.label.fontSize = (int)(Utils.getY(22));
		skin_button_back.label.fontStyle = FontStyle.Normal;

		enableGUI = true;
		
		// Hiding this object lets OnGUI draw. Play shows it again just before loading a level.
		texture_loading2.SetActive(false);


	}
	
	
	
	
	// Dialog delegates section
	void InitializeDialogs() {
		noCoinsDialog = new NoCoinsDialog();
		noCoinsDialog.NoCoins_Button_Later_OnClick += NoCoins_Button_Later_OnClick;
		noCoinsDialog.NoCoins_Button_Morecoins_OnClick += NoCoins_Button_Morecoins_OnClick;
		
		notEnoughCashDialog = new NotEnoughCashDialog();
		// The cash dialog's Ok reuses the Later handler, which hides noCoinsDialog; the cash
		// dialog hides itself.
		notEnoughCashDialog.NoCash_Button_Ok_OnClick += NoCoins_Button_Later_OnClick;
		
		// No handlers are attached to this dialog here.
		notEnoughCoinsDialog = new NotEnoughCoinsDialog();

		unlockCarDialog = new UnlockCarDialog();
		unlockCarDialog.UnlockCar_Yes_OnClick += UnlockCar_Yes_OnClick;
		unlockCarDialog.UnlockCar_No_OnClick += UnlockCar_No_OnClick;

	}
	
	/// <summary>
	/// This handler shows the loading object and then loads scene index 3.
	/// </summary>
	void NoCoins_Button_Morecoins_OnClick() {
		Play_ButtonClickSound();
		enableGUI = true;
		
		texture_loading.SetActive(true);
		Application.LoadLevel(3);
	}
	
	void NoCoins_Button_Later_OnClick() {
		Play_ButtonClickSound();
		noCoinsDialog.Hide();
		enableGUI = true;
	}



	/// <summary>
	/// Only the cash price is checked, but the coin price is deducted as well. A negative total is
	/// saved as 0, while the field keeps the negative value. For example, cash 70000 and coins 500
	/// on car 3 pass the check, totalCoins becomes -700, and 0 is saved.
	/// </summary>
	void UnlockCar_Yes_OnClick() {
		Play_ButtonClickSound();
		if(totalCash >= cashValues[currentIndex] ) {
			// The key uses the one-based car number, the same form used by Start and by the lock
			// checks in OnGUI.
			PlayerPrefs.SetInt("car" + (currentIndex+1), 1);
			isCurrentCarLocked = false;
			unlockCarDialog.Hide();
			enableGUI = true;
			totalCash -= cashValues[currentIndex];
			totalCoins -= coinValues[currentIndex];
			PlayerPrefs.SetInt("cash", totalCash < 0 ? 0 : totalCash);
			PlayerPrefs.SetInt("coins", totalCoins < 0 ? 0 : totalCoins);
			PlayerPrefs.Save();
		}else {
			unlockCarDialog.Hide();
			// This test repeats the outer condition, so on this path the not-enough-cash dialog is
			// always shown.
			if(totalCash < cashValues[currentIndex]){
				notEnoughCashDialog.Show();
			}
		}
	}

	void UnlockCar_No_OnClick() {
		Play_ButtonClickSound();
		unlockCarDialog.Hide();
		enableGUI = true;
	}
	
	// Update is called once per frame
	void Update () {
		// AndroidKeyCode -> Back
		if(Input.GetKeyDown(KeyCode.Escape)) {
			// The back key (Escape) goes to scene 1, the same target as the Back button, but it
			// first shows the loading object.
			texture_loading.SetActive(true);
			Application.LoadLevel(1);
		}
	}
	
	
	// Drawing GUI
	void OnGUI() {
		// Once Play has activated texture_loading2, the first pass only sets hasNewLevelLoaded and
		// later passes match neither branch, so nothing is drawn while the level loads.
		if(texture_loading2.activeSelf && !hasNewLevelLoaded) {
			hasNewLevelLoaded = true;
		}else if(!texture_loading2.activeSelf) {
			// While enableGUI is false, every control below is disabled. The last three dialogs
			// turn GUI.enabled back on before drawing so that their own buttons still respond.
			GUI.enabled = enableGUI;
			//Info Container
			
			GUI.DrawTexture(new Rect(Screen.width - Utils.getX(box_cash.width), Utils.getY(60), Utils.getX(box_cash.width), Utils.getY(box_cash.height)), box_cash);
			// This draws a second copy of the box_cash frame, anchored to the right edge and
			// shifted a further getX(590) to the left.
			GUI.DrawTexture(new Rect(Screen.width - Utils.getX(box_cash.width+590), Utils.getY(60), Utils.getX(box_cash.width), Utils.getY(box_cash.height)), box_cash);
			
			//Spec bars
			GUI.DrawTexture( new Rect(	Utils.getX(105), Utils.getY(435), Utils.getX(bar_steering_back.width-2), Utils.getY(bar_steering_back.height)), bar_steering_back);
			GUI.DrawTexture( new Rect(	Utils.getX(105), Utils.getY(370), Utils.getX(bar_engine_back.width-2), Utils.getY(bar_engine_back.height)), bar_engine_back);
			
			//Mathf.Lerp for animation of the bars
			GUI.DrawTexture( new Rect(	Utils.getX(115), Utils.getY(438), Mathf.Lerp(oldSteerValue, carSteerValues[currentIndex] * Utils.getX(bar_steering.width + 40) / 50, time.GetElapsedSeconds()), Utils.getY(bar_steering.height - 2)), bar_steering);
			GUI.DrawTexture( new Rect(	Utils.getX(115), Utils.getY(373), Mathf.Lerp(oldEngineValue, carEngineValues[currentIndex] * Utils.getX(bar_steering.width + 50)  / 100, time.GetElapsedSeconds()), Utils.getY(bar_steering.height)), bar_steering);
			
			
			// If locked texture
			if(isCurrentCarLocked) {
				GUI.DrawTexture(new Rect(Utils.getX(480), Utils.getY(250), Utils.getX(texture_lock.width), Utils.getY(texture_lock.height)), texture_lock);
			}
			
			
			// Next Button
			if(currentIndex != cars.Length-1) {
				// The Next button is not drawn on the last car, which keeps currentIndex at or
				// below cars.Length-1.
				GUI.skin = skin_button_next;
				if(GUI.Button(new Rect(Utils.getX(720), Utils.getY(270), Utils.getX(skin_button_next.button.normal.background.width), Utils.getY(skin_button_next.button.normal.background.height)), string.Empty)) {
					Play_ButtonClickSound();
					
					// Resetting the timer restarts the bar animation from the old widths taken
					// just below.
					time.reset();
					
					// The start width for the next animation is taken before the index changes, on
					// the same scales as the targets above.
					oldSteerValue = carSteerValues[currentIndex] * Utils.getX(bar_steering.width + 40) / 50;
					oldEngineValue = carEngineValues[currentIndex] * Utils.getX(bar_steering.width + 50) / 100;
					
					previousIndex = currentIndex;
					currentIndex++;
					
					// The new model is activated before the previous one is hidden, so exactly one
					// model stays active.
					cars[currentIndex].SetActive(true);
					cars[previousIndex].SetActive(false);
					
					isCurrentCarLocked = false;
					// A missing key reads as 0, so any car never unlocked shows as locked.
					if(PlayerPrefs.GetInt("car" + (currentIndex+1), 0) == 0) {
						isCurrentCarLocked = true;
					}
				}
			}
			
			
			// Prev Button
			if(currentIndex != 0) {
				// The Prev button mirrors Next and is not drawn on the first car, so the index
				// never drops below 0.
				GUI.skin = skin_button_prev;
				if(GUI.Button(new Rect(Utils.getX(200), Utils.getY(270), Utils.getX(skin_button_prev.button.normal.background.width), Utils.getY(skin_button_prev.button.normal.background.height)),string.Empty)) {
					Play_ButtonClickSound();
					
					time.reset();
					oldSteerValue = carSteerValues[currentIndex] * Utils.getX(bar_steering.width + 40) / 50;
					oldEngineValue = carEngineValues[currentIndex] * Utils.getX(bar_steering.width + 50) / 100;					
					
					previousIndex = currentIndex;
					
					currentIndex--;
					cars[currentIndex].SetActive(true);
					cars[previousIndex].SetActive(false);
					
					
					isCurrentCarLocked = false;
					if(PlayerPrefs.GetInt("car" + (currentIndex+1), 0) == 0) {
						isCurrentCarLocked = true;
					}
				}
			}
			
			
			//Back Button
			GUI.skin = skin_button_back;
			if(GUI.Button(new Rect(Utils.getX(270), Screen.height - Utils.getY(110), Utils.getX(skin_button_back.button.normal.background.width),Utils.getY(skin_button_back.button.normal.background.height)), string.Empty)) {
				Play_ButtonClickSound();
				// Unlike the back key in Update, this button does not show the loading object
				// before loading scene 1.
				Application.LoadLevel(1);
			}
			
			//Play Button
			GUI.skin = skin_button_play;
			if(GUI.Button(new Rect(Screen.width - Utils.getX(180), Screen.height - Utils.getY(110), Utils.getX(skin_button_play.button.normal.background.width),Utils.getY(skin_button_play.button.normal.background.height)), string.Empty)) {
				Play_ButtonClickSound();
				// A locked car opens the unlock dialog and disables the main controls. An unlocked
				// car has its settings saved and then loads the level number stored under "level".
				if(isCurrentCarLocked) {
					enableGUI = false;
					unlockCarDialog.Show();
				}else {
					// The car is saved under its GameObject name, and its index is saved under the
					// "trailer" key.
					PlayerPrefs.SetString("selected_car", cars[currentIndex].name);
					PlayerPrefs.SetInt("trailer", currentIndex);
					PlayerPrefs.SetInt("steer", steerValues[currentIndex]);
					PlayerPrefs.SetInt("engine", engineValues[currentIndex]);
					PlayerPrefs.SetInt("carscore", carScoreValues[currentIndex]);
					PlayerPrefs.SetInt("fourwheeldrive", isFourWheelDrive[currentIndex]);
					PlayerPrefs.Save();
					// Activating this object stops all drawing on the following OnGUI passes.
					texture_loading2.SetActive(true);
					Application.LoadLevel(PlayerPrefs.GetInt("level"));
				}
			}

			//Player Cash Text
			GUI.skin = skin_button_play;
			GUI.Label(new Rect(Screen.width - Utils.getX(125), Utils.getY(60), Utils.getX(220), Utils.getY(200)), (totalCash) + "");

			//Car model info text
			GUI.skin = skin_button_back;
			// The bold style is set on the shared back skin every frame and stays on that skin
			// until something changes it again.
			skin_button_back.label.fontStyle = FontStyle.Bold;
			// This label shows the current car's cash price.
			GUI.Label(new Rect(Utils.getX(70), Utils.getY(60), Utils.getX(85), Utils.getY(150)),  " " + cashValues[currentIndex]);


			//Dialog Draw
			if(noCoinsDialog.isShown) {
				noCoinsDialog.OnGUI();
			} else if(notEnoughCashDialog.isShown) {
				GUI.enabled = true;
				notEnoughCashDialog.OnGUI();
			} else if(notEnoughCoinsDialog.isShown) {
				GUI.enabled = true;
				notEnoughCoinsDialog.OnGUI();
			} else if(unlockCarDialog.isShown) {
				GUI.enabled = true;
				unlockCarDialog.OnGUI();
			}
		}
	}
	void Play_ButtonClickSound(){
		// This uses the component's audio property, so it needs an AudioSource on the same
		// GameObject.
		audio.PlayOneShot(sound_touch);
	}
	
}
