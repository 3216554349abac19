/*
 * Drives a four-wheel vehicle from on-screen pedals, a gear lever, a start button and a horn
 * button. Start finds the controls by name, pins them near the right screen edge and creates the
 * looping idle sound. Update acts only after isGameStarted(true) and while the game is neither
 * paused nor over. Each active frame it raycasts the mouse in the editor, or every touch on
 * devices, from hcamera and turns the hits into apply_gas, apply_brakes and the static
 * isForwardGear. It then sets motor or brake torque on the four wheel colliders, sets steering and
 * spins the wheel meshes, while the idle clip's pitch follows the gas.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{
    /// <summary>
    /// Scales the ±0.6 power chosen from the gas input, so the default of 30 gives a motor torque
    /// of 18 forward or -18 in reverse.
    /// </summary>
    public float enginePower = 30;
    public float maxSteer = 30;
    public Transform[] frontwheels;
    public Transform[] rearwheels;
    /// <summary>
    /// Indexed through GetCollider: 0 and 1 are the steered front wheels, and 2 and 3 always
    /// receive motor torque. All four need a WheelCollider.
    /// </summary>
    public   Transform[] wheels;
    /// <summary>
    /// Two transforms turned about Y to show the current front steer angle.
    /// </summary>
    public  Transform[] frdisks;
    /// <summary>
    /// Four transforms spun by the rpm of the wheel collider at the same index.
    /// </summary>
    public  Transform[] tyre;
    public  Transform[] handle;
    private GameObject car;
    public float divider = 30;
    public float pitch = 0.7f;
    private string gearstring = "Forward";
    private  bool isCollisionEnable = true;
    /// <summary>
    /// Stays true until the start button is used; in the editor the horn works only once it is
    /// false.
    /// </summary>
    private bool EngineStart = true;
    public bool soundPlay = true;
    public bool soundStopFlag = true;
    /// <summary>
    /// Applied in Start and again at the top of every active frame; Center_of_Mass_Break replaces
    /// it only in frames where brakes are applied.
    /// </summary>
    public Vector3 Center_of_Mass;
    public Vector3 Center_of_Mass_Break;
    private string previousCollider = string.Empty;
    public float power;
    public float brake;
    public float steer;
    /// <summary>
    /// Static, so it is shared by every CarController and can be reset by gearAnimation. True gives
    /// positive power and false gives negative power.
    /// </summary>
    public static bool isForwardGear;
    private int keypressed;
    public GameObject gas , breakpad;
    /// <summary>
    /// Static so the static gearAnimation can reach it; it is filled in Start by name.
    /// </summary>
    public static GameObject gear;
    public GameObject gear_base;
    private Camera hcamera;
    private bool front , back;
    private bool apply_gas;
    private bool apply_brakes;
    private bool isPaused;
    private bool animat;
    private CarController carscript;
    private Vector3 v3StartRot;
    private Vector2 v2Axis;
    private float fStartAngle;
    private bool flag;
    private Vector2 lastMousePosition;
    public float totalRotation = 0.0f;
    private bool reachedMaxRotation = false;
    private bool isMouseUp = false;
    /// <summary>
    /// Editor platforms take the mouse branch of Update, and every other platform takes the touch
    /// branch.
    /// </summary>
    private RuntimePlatform platform;
    private RaycastHit hitt;
    public int i;
    private RaycastHit hit;
    private RaycastHit hit2;
    private Ray ray;
    private bool isGameOver = false;
    private WheelHit whit;
    public bool isFourWheelDrive;
    /// <summary>
    /// Update's whole body is skipped until this is set through isGameStarted.
    /// </summary>
    public bool isGameStart;
    public AudioClip sound_carIdle;
    public AudioSource carIdle_audio;
    public AudioClip crashsound;
    /// <summary>
    /// Time at which Start ran; Update turns isCollisionEnable back on once more than 0.5 s have
    /// passed since this.
    /// </summary>
    private float timeToCollide;
    Texture2D handleTexture;
    public Sprite OnButton;
    public Sprite OffButton;
    public Camera InsideCamera;
    RaycastHit hitinside;
    public GameObject startButton;
    /// <summary>
    /// Set by the start button; in the touch branch it blocks a second ignition and allows the
    /// horn.
    /// </summary>
    private bool StartTheCar = false;
    public AudioClip Carignition;
    public GameObject StartTheCarText;
    public GameObject hornButton;
    public AudioClip hornSound;
    /// <summary>
    /// Factor multiplied by rigidbody mass to give brake torque. Start overwrites the inspector
    /// value with 0.1, so a body of 1500 gets 150.
    /// </summary>
    public float Brake = 0f;
    public enum speedSet {truck , Car};
    public CarController.speedSet ST;
   	
    /// <summary>
    /// True in frames where the gas is held; it decides whether the idle pitch rises or falls.
    /// </summary>
    private bool touchDown;

    // Use this for initialization
    void Start()
    {
        // The controls are looked up by name, so the scene needs objects named Gas, Break,
        // Gearlevel, Gear_Base and gear.
        gas = GameObject.Find("Gas");
        breakpad = GameObject.Find("Break");
        gear = GameObject.Find("Gearlevel");
        gear_base = GameObject.Find("Gear_Base");
        Brake = 0.1f;
        timeToCollide = Time.timeSinceLevelLoad;
        isCollisionEnable = true;
        rigidbody.centerOfMass = Center_of_Mass;
        isForwardGear = true;
        // Plays the up animation so the lever matches the forward gear set on the line above.
        gear.transform.animation.Play("GearUpAnimation");
        apply_gas = false; apply_brakes = false;
        platform = Application.platform;
        carscript = (CarController)transform.GetComponent("CarController");
        flag = false;
        breakpad.transform.localScale = new Vector3(7.5f, 7.5f, 7f);
        gas.transform.localScale = new Vector3(4f, 4f, 4f);
        // Each control keeps its screen height and depth but is moved to a fixed offset from the
        // right edge, scaled by Utils.getX: 70 for gas, 180 for brake and 80 for gear.
        Vector3 tempPos = Camera.main.WorldToScreenPoint(gas.transform.position);
        tempPos.x = Screen.width - Utils.getX(70);
        gas.transform.position = Camera.main.ScreenToWorldPoint(tempPos);
        tempPos = Camera.main.WorldToScreenPoint(breakpad.transform.position);
        tempPos.x = Screen.width - Utils.getX(180);
        breakpad.transform.position = Camera.main.ScreenToWorldPoint(tempPos);
        tempPos = Camera.main.WorldToScreenPoint(GameObject.Find("gear").transform.position);
        tempPos.x = Screen.width - Utils.getX(80);
        GameObject.Find("gear").transform.position = Camera.main.ScreenToWorldPoint(tempPos);
        // Every raycast in Update comes from this camera; if several cameras are named hcamera,
        // the last one in the list is used.
        for (int i = 0; i < Camera.allCameras.Length; i++)
        {
            if (Camera.allCameras[i].name == "hcamera")
            {
                hcamera = Camera.allCameras[i];
            }
        }
		// The idle clip comes from Resources. It plays on a new looping AudioSource after a 2 s
		// delay, and Update later drives its pitch.
		sound_carIdle = (AudioClip)Resources.Load("Sounds/Car Idle" , typeof(AudioClip));
        handleTexture = (Texture2D)Resources.Load("handle" , typeof(Texture2D));
		carIdle_audio = transform.gameObject.AddComponent<AudioSource>();
		carIdle_audio.clip = sound_carIdle;
		carIdle_audio.playOnAwake = false;
		carIdle_audio.rolloffMode = AudioRolloffMode.Linear;
		carIdle_audio.volume = .6f;
		carIdle_audio.loop = true;
		carIdle_audio.PlayDelayed(2.0f);
    }

   


    //Function to handle single time sound play
    public void SoundPlayOneTime()
    {
        // Only sets the two flags; it starts no sound itself.
        soundPlay = false;
        soundStopFlag = true;
    }

    //Function to handle single time sound stop
    public void SoundStop ()
    {
        // Stops the idle loop and sets the flags to the reverse of what SoundPlayOneTime sets.
        carIdle_audio.Stop();
        soundStopFlag = false;
        soundPlay = true;
    }
    //Function to get the game start flag
    public void isGameStarted(bool temp)
    {
        isGameStart = temp;
    }

    //Function to chekc touch on screen
    void Update ()
    {
        // While paused, over or not started, no input is read and no torque is written, so the
        // wheel colliders keep whatever torque was last set.
        if (!isPaused && !isGameOver && isGameStart)
        {
            ray = hcamera.ScreenPointToRay(Input.mousePosition);
            if (Input.touchCount > 0)
            {
                ray = hcamera.ScreenPointToRay(Input.GetTouch(0).position);
            }
            // Resetting the centre of mass and the pedal rotations every frame means the braking
            // centre of mass and the pressed pedal pose last only while their flag is set.
            rigidbody.centerOfMass = Center_of_Mass;
            gas.transform.localRotation = Quaternion.Euler(90, 180, 0);
            breakpad.transform.localRotation = Quaternion.Euler(90, 180, 0);
            // power and brake start at zero each frame and are rebuilt from the flags further
            // down.
            power = 0;
            brake = 0;
            int temp = 0;
            Touch currentTouch;
            int touchCount = Input.touchCount;
            // On Android or iPhone, lifting every finger releases both pedals; otherwise apply_gas
            // and apply_brakes carry over from frame to frame.
            if (touchCount == 0)
            {
                // The platform is taken from Application.platform in Start.
                if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
                {
                    power = 0;
                    brake = 0;
                    apply_brakes = false;
                    apply_gas = false;
                }
            }
            touchDown = false;
            // In the editor the gas is applied while the button is held over Gas. The brake
            // latches on a click and stays on until a release over Gas or Break, or until the gas
            // is pressed.
            if (platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor)
            {
                ray = hcamera.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {//Mouse Hold
                    if (Input.GetMouseButton(0))
                    {
                        //Horn Button Check
                        if ((hit.collider.gameObject == hornButton) && !EngineStart)
                        {
                            audio.PlayOneShot(hornSound);
                        }
                        if (hit.collider.gameObject.name == "Gas")
                        {

                            apply_gas = true;
                            apply_brakes = false;
                            touchDown = true;
                        }
                    }
                    //Mouse Click
                    if (Input.GetMouseButtonDown(0))
                    {
                        //Start Button Check
                        if (hit.collider.gameObject == startButton && EngineStart)
                        {
                            EngineStart = false;
                            StartTheCar = true;
                            audio.PlayOneShot(Carignition);
                        }
                        if (hit.collider.gameObject.name == "Break")
                        {
                            apply_brakes = true;
                            apply_gas = false;
                        }
                        // Each click flips the gear and plays the animation for the new direction:
                        // down when leaving forward, up when returning to it.
                        if (hit.collider.gameObject.name == "Gearlevel")
                        {
                            if (isForwardGear)
                            {
                                hit.collider.gameObject.animation.Play("GearDownAnimation");
                            }
                            else
                            {
                                hit.collider.gameObject.animation.Play("GearUpAnimation");
                            }
                            isForwardGear = !isForwardGear;
                        }
                    }
                    //Mouse Up
                    if (Input.GetMouseButtonUp(0) && Physics.Raycast(ray, out hit))
                    {
                        if (hit.collider.gameObject.name == "Gas" || hit.collider.gameObject.name == "Break")
                        {
                            power = 0;
                            brake = 0;
                            apply_brakes = false;
                            apply_gas = false;
                        }
                    }
                }
                // Holding the gas raises the pitch by 0.01 per frame while it is at most 1.4, so
                // from 1.0 it peaks at about 1.41 after 41 frames. Otherwise it falls by 0.02 per
                // frame while above 1.
                if (touchDown)
                {
                    if (carIdle_audio.pitch <= 1.4f)
                    {
                        carIdle_audio.pitch += .01f;
                    }
                }
                else if (!touchDown)
                {
                    if (carIdle_audio.pitch > 1f)
                    {
                        carIdle_audio.pitch -= .02f;
                    }
                    else if (carIdle_audio.pitch < 0f)
                    {
                        carIdle_audio.pitch = 0f;
                    }
                }
            }
            else
            {
                // In the touch branch every touch is raycast, so several fingers can press
                // different controls in the same frame. Only the Began and Ended phases change the
                // flags here.
                bool flag = false;
                for (; temp < touchCount && !isGameOver; temp++)
                {
                    currentTouch = Input.GetTouch(temp);
                    ray = hcamera.ScreenPointToRay(currentTouch.position);
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (currentTouch.phase == TouchPhase.Began)
                        {
                            //Start Button Check
                            if (hit.collider.gameObject == startButton && !StartTheCar)
                            {
                                EngineStart = false;
                                StartTheCar = true;
                                audio.PlayOneShot(Carignition);
                            }
                            //Horn Button Check
                            if (hit.collider.gameObject == hornButton && StartTheCar)
                            {
                                audio.PlayOneShot(hornSound);
                            }
                            if (hit.collider.gameObject.name == "Gas")
                            {

                                apply_gas = true;
                                apply_brakes = false;
                                touchDown = true;
                            }
                            if (hit.collider.gameObject.name == "Break")
                            {
                                apply_brakes = true;
                                apply_gas = false;
                            }
                            if (hit.collider.gameObject.name == "Gearlevel")
                            {
                                if (isForwardGear)
                                {
                                    hit.collider.gameObject.animation.Play("GearDownAnimation");
                                }
                                else
                                {
                                    hit.collider.gameObject.animation.Play("GearUpAnimation");
                                }
                                isForwardGear = !isForwardGear;
                            }
                        }
                        // Lifting a finger from Gas or Break clears both pedals and sets
                        // trailer.Race to false.
                        if (currentTouch.phase == TouchPhase.Ended)
                        {
                            if (hit.collider.gameObject.name == "Gas" || hit.collider.gameObject.name == "Break")
                            {
                                power = 0;
                                brake = 0;
                                apply_brakes = false;
                                apply_gas = false;
                                trailer.Race = false;
                            }
                        }
                    }
                }
                //Second forloop to check gas is continuously pressed
                touchDown = false;
                // A second pass sets touchDown if any touch, in any phase, currently lies over
                // Gas, so a held finger keeps counting as gas.
                temp = 0;
                for (; temp < touchCount && !isGameOver; temp++)
                {
                    currentTouch = Input.GetTouch(temp);
                    ray = hcamera.ScreenPointToRay(currentTouch.position);
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (hit.collider.gameObject.name == "Gas")
                        {

                            touchDown = true;
                            break;
                        }
                    }
                }
                // Runs only once the idle clip is playing, which starts 2 s after Start. A held
                // gas raises the pitch and reasserts the gas flag while the pitch is at most 1.4.
                // Without the gas, the pitch drops by 0.02 and the gas is cleared while the pitch
                // is still at least 1.
                if (carIdle_audio.isPlaying && touchDown)
                {
                    if (carIdle_audio.pitch <= 1.4f)
                    {
                        carIdle_audio.pitch += .01f;
                        apply_gas = true;
                        apply_brakes = false;
                    }
                }
                else if (carIdle_audio.isPlaying && !touchDown)
                {
                    if (carIdle_audio.pitch >= 1f)
                    {
                        carIdle_audio.pitch -= .02f;
                        power = 0;
                        brake = 0;
                        apply_gas = false;
                    }
                }
            }//End of Mobile

            // Gas wins over brakes. Gas sets power to 0.6 forward or -0.6 in reverse and clears
            // trailer.Race; brakes set trailer.Race instead.
            if (apply_gas)
            {
                gas.transform.localRotation = Quaternion.Euler(65, 180, 0);
                trailer.Race = false;
                if (isForwardGear)
                {
                    power = 0.6f;
                }
                else
                {
                    power = -0.6f;
                }
            }
            else if (apply_brakes)
            {
                trailer.Race = true;
                breakpad.transform.localRotation = Quaternion.Euler(65, 180, 0);
                // Braking shifts the centre of mass and sets brake torque to mass times Brake, for
                // example 1500 × 0.1 = 150.
                rigidbody.centerOfMass = Center_of_Mass_Break;
                brake = rigidbody.mass * Brake;
            }//End of brake check

            // Turns the ±0.6 input into motor torque, 0.6 × 30 = 18 with the default enginePower.
            power = power * enginePower;

            // A steering preference of 0 uses the steer field. Any other value uses device tilt,
            // where an acceleration.x of 0.5 gives 10 degrees.
            if (PlayerPrefs.GetInt("steering") == 0)
            {
                GetCollider(0).steerAngle = steer;
                GetCollider(1).steerAngle = steer;
            }
            else
            {
                GetCollider(0).steerAngle = Input.acceleration.x * 20;
                GetCollider(1).steerAngle = Input.acceleration.x * 20;
            }
            // With a brake, all four wheels get brake torque and no motor torque. Otherwise the
            // brakes are released and wheels 2 and 3 are driven, with 0 and 1 added for four-wheel
            // drive.
            if (brake > 0)
            {
                GetCollider(0).brakeTorque = brake;
                GetCollider(1).brakeTorque = brake;
                GetCollider(2).brakeTorque = brake;
                GetCollider(3).brakeTorque = brake;
                GetCollider(0).motorTorque = 0;
                GetCollider(1).motorTorque = 0;
                GetCollider(2).motorTorque = 0;
                GetCollider(3).motorTorque = 0;
            }
            else
            {
                GetCollider(0).brakeTorque = 0;
                GetCollider(1).brakeTorque = 0;
                GetCollider(2).brakeTorque = 0;
                GetCollider(3).brakeTorque = 0;

                GetCollider(2).motorTorque = power;
                GetCollider(3).motorTorque = power;

                if (isFourWheelDrive)
                {
                    GetCollider(0).motorTorque = power;
                    GetCollider(1).motorTorque = power;
                }
            }//End of else

            // The front disks copy the collider steer angle, or recompute the same tilt angle in
            // tilt mode.
            if (PlayerPrefs.GetInt("steering") == 0)
            {
                frdisks[0].localRotation = Quaternion.Euler(0, GetCollider(0).steerAngle, 0);
                frdisks[1].localRotation = Quaternion.Euler(0, GetCollider(1).steerAngle, 0);
            }
            else
            {
                frdisks[0].localRotation = Quaternion.Euler(0, Input.acceleration.x * 20, 0);
                frdisks[1].localRotation = Quaternion.Euler(0, Input.acceleration.x * 20, 0);
            }
            // rpm × 6 is degrees per second (360 degrees per turn over 60 s), and times deltaTime
            // gives this frame's turn, so each tyre keeps pace with its collider.
            tyre[0].Rotate(GetCollider(0).rpm * 6 * Time.deltaTime, 0, 0);
            tyre[1].Rotate(GetCollider(1).rpm * 6 * Time.deltaTime, 0, 0);
            tyre[2].Rotate(GetCollider(2).rpm * 6 * Time.deltaTime, 0, 0);
            tyre[3].Rotate(GetCollider(3).rpm * 6 * Time.deltaTime, 0, 0);
            // Turns isCollisionEnable back on once more than 0.5 s have passed since
            // timeToCollide.
            if (((Time.timeSinceLevelLoad - timeToCollide) > .5f) && (!isCollisionEnable))
            {
                isCollisionEnable = true;
            }
        }//End of game start
    }//End Of Update

    

    //Function to stop all sounds after game over
    public void stopAllSounds()
    {
        carIdle_audio.Stop();
    }

    /// <summary>
    /// Fetches the WheelCollider from wheels[n] on each call; n must be 0 to 3.
    /// </summary>
    private WheelCollider GetCollider(int n)
    {
        return wheels[n].gameObject.GetComponent<WheelCollider>();
    }

    /// <summary>
    /// Setting isPaused stops Update. After Pause(false), the next active Update rewrites the brake
    /// torques set here.
    /// </summary>
    private void Pause(bool val)
    {
        isPaused = val;
        power = 0;
        brake = 0;
        apply_brakes = false;
        apply_gas = false;
        // While paused, a fixed brake of 0.1 times the mass holds all four wheels and the motor
        // torque is cleared.
        GetCollider(0).brakeTorque = rigidbody.mass * .1f;
        GetCollider(1).brakeTorque = rigidbody.mass * .1f;
        GetCollider(2).brakeTorque = rigidbody.mass * .1f;
        GetCollider(3).brakeTorque = rigidbody.mass * .1f;
        GetCollider(0).motorTorque = 0;
        GetCollider(1).motorTorque = 0;
        GetCollider(2).motorTorque = 0;
        GetCollider(3).motorTorque = 0;
    }

    /// <summary>
    /// A true value stops all of Update's work, and the touch loops also test it.
    /// </summary>
    private void SetGameOverWithCrash(bool val)
    {
        isGameOver = val;
    }

    /// <summary>
    /// Forces forward gear from other scripts. It plays the up animation only when currently in
    /// reverse, so in forward it does nothing. It needs Start to have set gear first.
    /// </summary>
    public static void gearAnimation()
    {
        if (!isForwardGear)
        {
            gear.transform.animation.Play("GearUpAnimation");
            isForwardGear = true;
        }
    }

    /// <summary>
    /// Checks only the first touch for the Began phase and returns false when there are no touches.
    /// </summary>
    private bool isTouchDown()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Same first-touch check, for the Moved phase.
    /// </summary>
    private bool isTouchMoved()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Same first-touch check, for the Ended phase.
    /// </summary>
    private bool isTouchEnded()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
                return true;
        }
        return false;
    }
}//End of class
