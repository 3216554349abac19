// The levels, built in code as their Unity scenes would hold them (no scene file is part of the project):
// 2 the car selection, 0 the gameplay level; any other level is an empty scene. Art is blank placeholders.
using System.Linq;
using UnityEngine;

/// <summary>
/// Load is meant for Engine.LevelLoader, so Engine.Load and every Application.LoadLevel build their
/// level here after the old objects are destroyed.
/// </summary>
public static class Scenes
{
    public static void Load(int level)
    {
        // Only levels 2 and 0 build anything; any other level only writes a log line.
        if (level == 2) CarSelection();
        else if (level == 0) Gameplay();
        else Debug.Log("level " + level + ": its screen is not part of this project");
    }

    static Texture2D Texture(string name, int width, int height) { return new Texture2D(width, height) { name = name }; }
    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    /// <summary>
    /// The skin's name is what a GUI line shows for a button drawn with empty text while this skin
    /// is GUI.skin.
    /// </summary>
    static GUISkin Skin(string name, int width, int height)
    {
        GUISkin skin = new GUISkin { name = name };
        skin.button.normal.background = Texture(name, width, height);
        return skin;
    }

    /// <summary>
    /// Callers pass world positions, so a child is placed at its parent's position plus an offset.
    /// </summary>
    static GameObject Object(string name, Vector3 position, Transform parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.position = position;
        return go;
    }

    /// <summary>
    /// Collisions and rays in Engine see only BoxColliders, so an object gets one here in order to
    /// take part in them.
    /// </summary>
    static GameObject Box(GameObject go, float x, float y, float z)
    {
        go.AddComponent<BoxCollider>().size = new Vector3(x, y, z);
        return go;
    }

    static void CarSelection()
    {
        // It is tagged MainCamera, the tag by which Camera.main finds a camera.
        Object("Main Camera", new Vector3(0, 1, -8), null, "MainCamera").AddComponent<Camera>();
        // This makes three cars, bus1 to bus3, all standing at the origin.
        GameObject[] cars = Enumerable.Range(1, 3).Select(i => Object("bus" + i, new Vector3(0, 0, 0))).ToArray();
        foreach (GameObject car in cars) car.AddComponent<CarRotationScript>();
        Object("Timer", new Vector3()).AddComponent<Timer>();
        // It sits at (0.5, 0.5), the centre of the screen in the viewport coordinates that a
        // GUITexture uses.
        GameObject background = Object("background", new Vector3(0.5f, 0.5f, 0), null, "bg1");
        background.AddComponent<GUITexture>();
        background.AddComponent<CarSelectionSceneMultiresolution>();

        GameObject screen = Object("CarSelection", new Vector3());
        screen.AddComponent<AudioSource>();
        CarSelectionSceneScript s = screen.AddComponent<CarSelectionSceneScript>();
        s.cars = cars;
        s.texture_loading = Object("texture_loading", new Vector3());
        s.texture_loading2 = Object("texture_loading2", new Vector3());
        s.texture_loading.SetActive(false);
        s.texture_loading2.SetActive(false);
        s.sound_touch = Clip("touch");
        s.sound_carselect = Clip("carselect");
        s.skin_button_buycash = Skin("buycash", 60, 60);
        s.skin_button_buycoins = Skin("buycoins", 60, 60);
        s.skin_button_next = Skin("next", 80, 80);
        s.skin_button_prev = Skin("prev", 80, 80);
        s.skin_button_back = Skin("back", 150, 70);
        s.skin_button_play = Skin("play", 150, 70);
        s.skin_tapToUnlock = Skin("tapToUnlock", 200, 60);
        s.box_coins = Texture("box_coins", 200, 60);
        s.box_cash = Texture("box_cash", 200, 60);
        s.box_specs = Texture("box_specs", 300, 150);
        // Both bars share one texture, and both bar backs share another.
        s.bar_steering = s.bar_engine = Texture("bar", 200, 20);
        s.bar_steering_back = s.bar_engine_back = Texture("bar_back", 220, 26);
        s.texture_lockedStrip = Texture("lockedStrip", 300, 40);
        s.texture_lock = Texture("lock", 100, 100);
        s.texture_carselect = Texture("carselect", 300, 60);
        s.texture_background = Texture("background", 960, 640);
    }

    // The controls stand 10 in front of hcamera, placed by their point on the 960 x 640 screen.
    static GameObject Control(Transform hcamera, string name, float x, float y, float size)
    {
        // With a 60 degree field of view, the 640-pixel height spans 2 × 10 × tan 30° ≈ 11.547
        // units at distance 10, so there are 640 / 11.547 ≈ 55.4256 pixels to a unit.
        const float pixels = 55.4256f; // a unit at distance 10 under a 60 degree field of view
        // Screen y counts up from the bottom: Gas at (890, 90) lands about 7.40 right of and 4.15
        // below the camera, and 10 along z.
        return Box(Object(name, hcamera.position + new Vector3((x - 480) / pixels, (y - 320) / pixels, 10)), size, size, size);
    }

    static GameObject Vehicle(string name, Vector3 position, Detection.Parkings parking, GameObject horn, GameObject start)
    {
        // The Rigidbody makes this object the body of its own collider and of the roof's, so
        // Engine reports their contacts to this object's scripts and never tests the two against
        // each other.
        GameObject v = Box(Object(name, position), 1, 0.3f, 2.5f);
        v.AddComponent<Rigidbody>().mass = 1500;
        v.AddComponent<AudioSource>();
        Box(Object("roof", position + new Vector3(0, 0.25f, 0), v.transform, "Collider"), 0.8f, 0.1f, 1);
        GameObject wheels = Object("wheels", position, v.transform);
        Object("marker", position, v.transform);

        CarController c = v.AddComponent<CarController>();
        c.wheels = new Transform[4];
        c.tyre = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            // Even i are on the left (x -0.5) and i below 2 are at the front (z 0.9): wheel 0 is
            // front left, 1 front right, 2 rear left and 3 rear right.
            GameObject wheel = Object("wheel" + i, position + new Vector3(i % 2 == 0 ? -0.5f : 0.5f, -0.15f, i < 2 ? 0.9f : -0.9f), wheels.transform);
            wheel.AddComponent<WheelCollider>();
            c.wheels[i] = wheel.transform;
            c.tyre[i] = Object("tyre", wheel.transform.position, wheel.transform).transform;
        }
        // frdisks are the two front wheels.
        c.frdisks = new[] { c.wheels[0], c.wheels[1] };
        c.hornButton = horn;
        c.startButton = start;
        c.hornSound = Clip("horn");
        c.Carignition = Clip("ignition");
        c.crashsound = Clip("crash");
        c.Center_of_Mass = new Vector3(0, -0.3f, 0);
        c.Center_of_Mass_Break = new Vector3(0, -0.3f, 0.5f);

        // Detection gets its parking kind here; its car list, trailer and GamePlayScript are set
        // at the end of Gameplay.
        v.AddComponent<Detection>().Pk = parking;
        v.AddComponent<CollisionDetection>();
        v.AddComponent<DetectionMoney>().Crash = Clip("crash");
        return v;
    }

    static void Gameplay()
    {
        // At height 1000 the camera's controls are far from the vehicles near y 0, so the two
        // never overlap.
        GameObject hcamera = Object("hcamera", new Vector3(0, 1000, 0), null, "MainCamera");
        hcamera.AddComponent<Camera>();
        Control(hcamera.transform, "Gas", 890, 90, 0.3f);
        Control(hcamera.transform, "Break", 780, 90, 0.2f);
        // The gear is placed directly rather than through Control: 7 right, 0.4 down and 10 along
        // z from the camera, with its lever above it and its base below.
        GameObject gear = Object("gear", hcamera.transform.position + new Vector3(7, -0.4f, 10));
        Animation gearAnimation = Box(Object("Gearlevel", gear.transform.position + new Vector3(0, 0.6f, 0), gear.transform), 1, 1, 1).AddComponent<Animation>();
        Engine.AddClip(gearAnimation, "GearUpAnimation", 0.5f);
        Engine.AddClip(gearAnimation, "GearDownAnimation", 0.5f);
        Box(Object("Gear_Base", gear.transform.position + new Vector3(0, -0.6f, 0.2f), gear.transform), 1, 0.3f, 1);
        GameObject horn = Control(hcamera.transform, "hornButton", 80, 90, 1);
        GameObject start = Control(hcamera.transform, "startButton", 80, 220, 1);

        // An unset trailer preference reads as 0, which gives the name trailer0.
        GameObject trailer = Object("trailer" + PlayerPrefs.GetInt("trailer"), new Vector3());
        Animation ramps = trailer.AddComponent<Animation>();
        foreach (string clip in new[] { "backOpen", "lowerOut", "upperSlope", "lowerBack", "upperSlopeBack", "backClose" })
            Engine.AddClip(ramps, clip, 1);
        Box(Object("Parking", new Vector3(0.1058821f, -0.1341213f, 1.5f), trailer.transform, "trailerParking"), 1, 0.1f, 1);

        // This makes four cars, Car and then Car2 to Car4, standing at x 40 and z 10, 20, 30 and
        // 40.
        GameObject[] cars = Enumerable.Range(1, 4).Select(i => Vehicle(i == 1 ? "Car" : "Car" + i, new Vector3(40, 0.2f, 10 * i), Detection.Parkings.ParkingForCar, horn, start)).ToArray();
        // The truck is named by the selected_car preference, the same string GamePlayScript.Start
        // uses to look it up; when the preference is unset, both use the empty name.
        GameObject truck = Vehicle(PlayerPrefs.GetString("selected_car"), new Vector3(0, 0.3f, 8), Detection.Parkings.ParkingForTruck, horn, start);
        // OpenSlopes gets all five vehicles, with the truck last.
        trailer.AddComponent<OpenSlopes>().cars = cars.Concat(new[] { truck }).ToArray();
        // A second, untagged Parking stands apart from the trailer's.
        Box(Object("Parking", new Vector3(-40, 0, 0)), 3, 0.1f, 4);

        Camera inside = Object("InsideCamera", new Vector3(0, 2, 9)).AddComponent<Camera>();
        Camera outside = Object("OutsideCamera", new Vector3(0, 15, -30)).AddComponent<Camera>();
        outside.gameObject.AddComponent<CamLook>();
        // The outside camera starts inactive; CameraSwitch gets the control object and all three
        // cameras.
        outside.gameObject.SetActive(false);
        GameObject camSwitch = Control(hcamera.transform, "cameraSwitch", 80, 560, 1);
        CameraSwitch cs = camSwitch.AddComponent<CameraSwitch>();
        cs.camSwitch = camSwitch;
        cs.hcamera = hcamera.GetComponent<Camera>();
        cs.insidecamera = inside;
        cs.outsidecamera = outside;

        GameObject holder = Object("CoinHolder", new Vector3(20, 0.5f, 20));
        Engine.AddClip(holder.AddComponent<Animation>(), "CoinCollisionAnimation", 1);
        GameObject coin = Box(Object("Coin", holder.transform.position, holder.transform), 0.5f, 0.5f, 0.5f);
        // As a trigger, the coin makes Engine send OnTriggerEnter once, when a vehicle's box comes
        // to overlap it, and not again while the overlap lasts.
        coin.GetComponent<BoxCollider>().isTrigger = true;
        coin.AddComponent<CoinScript>().IsRotate = true;
        Box(Object("wall", new Vector3(0, 0.5f, -40), null, "bar"), 10, 1, 1);
        Box(Object("cone", new Vector3(-20, 0.3f, -20), null, "Collider"), 0.5f, 0.6f, 0.5f);
        // Because Time moves 1/60 s a frame, Toggle turns true 1800 frames after this Timer's
        // Start.
        Object("Timer", new Vector3()).AddComponent<Timer>().interval = 30;

        GamePlayScript gps = Object("GamePlay", new Vector3(), null, "GamePlay").AddComponent<GamePlayScript>();
        gps.cars = cars;
        // The truck's Detection is linked too, so all five vehicles share the same cars, trailer
        // and GamePlayScript.
        foreach (GameObject v in cars.Concat(new[] { truck }))
        {
            Detection d = v.GetComponent<Detection>();
            d.cars = cars;
            d.trailer = trailer;
            d.gps = gps;
        }
    }
}
