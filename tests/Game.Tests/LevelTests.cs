/*
 * Plays the gameplay level through Play and checks its rules: cars loaded onto the trailer's
 * parking, the truck parking to win and be paid, crashes, pause, the ramps, coins and the camera
 * switch. Each test starts with Gameplay() and then places objects directly by position. It then
 * advances frames so the game's own update code reacts. Results are read back from
 * GamePlayScript's static fields, PlayerPrefs, drawn GUI lines and components found by name or
 * tag.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    static bool Driven(string name) { return Find(name).GetComponent<CarController>().isGameStart; }
    static bool Playing(string name, string clip) { return Find(name).animation.IsPlaying(clip); }

    /// <summary>
    /// Holds bus1 at x -40 for the same 300 frames LoadCar uses for a car, which the tests treat as
    /// enough for the parking bar to fill and the level to end.
    /// </summary>
    void ParkTruck()
    {
        Move("bus1", -40, 0.3f, 0);
        Frames(300);
    }

    [Fact]
    public void ACarHeldOverTheParkingIsLoadedAndTheNextIsDrivenThenTheTruck()
    {
        Gameplay();
        GameObject first = Find("Car");
        // Once the bar fills, the held car loses its CarController and Rigidbody and is renamed
        // "parked", so Find("Car") now returns the next car to drive.
        LoadCar();
        Assert.Null(first.GetComponent<CarController>());
        Assert.Null(first.GetComponent<Rigidbody>());
        Assert.Equal("parked", first.name);
        Assert.Equal(-1.85246f, Find("trailerParking").transform.localPosition.z, 4);
        Assert.True(Driven("Car"));
        Assert.NotSame(first, Find("Car"));
        Vector3 before = first.transform.position;
        // Shifting trailer0 by 5 on x shifts the parked car by the same 5, so the parked car
        // travels with the trailer.
        Find("trailer0").transform.position = new Vector3(5, 0, 0);
        Assert.Equal(before.x + 5, first.transform.position.x, 3);
        // Puts the trailer back at the origin so the next LoadCar calls hold each car over the
        // parking where loading is expected.
        Move("trailer0", 0, 0, 0);
        LoadCar();
        LoadCar();
        LoadCar();
        // One load plus three more gives four cars, after which control passes to bus1.
        Assert.Equal(4, GamePlayScript.tempForTruck);
        Assert.True(Driven("bus1"));
        Assert.False(GamePlayScript.isCrashed);
    }

    [Fact]
    public void TheTruckParkedEndsTheLevelAsWonAndAddsTheMoney()
    {
        PlayerPrefs.SetInt("cash", 1000);
        Gameplay();
        ParkTruck();
        Assert.True(GamePlayScript.isGameOver);
        Assert.False(GamePlayScript.isCrashed);
        // Starting cash of 1000 plus the 250 reward gives 1250.
        Assert.Equal(1250, PlayerPrefs.GetInt("cash"));
        Assert.True(Gui("Parked! You earned 250"));
    }

    [Fact]
    public void TouchingABarCrashesAndStopsTheVehicle()
    {
        Gameplay();
        Move("Car", 0, 0.95f, -40);
        Frames();
        Assert.True(GamePlayScript.isCrashed);
        Assert.True(Gui("Crashed!"));
        Assert.False(Find("Car").GetComponent<CarController>().carIdle_audio.isPlaying);
        Down("Gas");
        // Holding Gas after the crash still leaves the driven wheel's motor torque at 0.
        Assert.Equal(0, Wheel("Car", 2).motorTorque);
    }

    [Fact]
    public void ACollidertaggedPartTouchingAnythingCrashes()
    {
        Gameplay();
        Move("Car", -20, 0.1f, -20);
        Frames();
        Assert.True(GamePlayScript.isCrashed);
    }

    [Fact]
    public void TheLevelEndsOnlyOnce()
    {
        Gameplay();
        ParkTruck();
        // Driving the parked truck onto a bar after the end neither crashes nor pays again, so
        // cash holds a single 250.
        Move("bus1", 0, 0.5f, -40);
        Frames();
        Assert.False(GamePlayScript.isCrashed);
        Assert.True(Gui("Parked!"));
        Assert.Equal(250, PlayerPrefs.GetInt("cash"));
    }

    [Fact]
    public void AHitOnAColliderLowersTheMoney()
    {
        Gameplay();
        ParkTruckAfterHits(1);
        // One hit costs 25: 250 - 25 = 225.
        Assert.Equal(225, PlayerPrefs.GetInt("cash"));
    }

    [Fact]
    public void TheMoneyDoesNotGoBelowZero()
    {
        Gameplay();
        // Twelve hits at 25 each would cost 300, more than the 250 reward, so the payout stops at
        // 0 instead of going negative.
        ParkTruckAfterHits(12);
        Assert.Equal(0, PlayerPrefs.GetInt("cash"));
        Assert.True(Gui("Parked! You earned 0"));
    }

    /// <summary>
    /// Each round touches a collider for one frame, then moves clear for one frame, so every hit is
    /// a separate contact.
    /// </summary>
    void ParkTruckAfterHits(int hits)
    {
        for (int i = 0; i < hits; i++)
        {
            Move("Car", -20, 0.2f, -21.1f);
            Frames();
            Move("Car", 40, 0.2f, 10);
            Frames();
        }
        ParkTruck();
    }

    [Fact]
    public void EscapePausesAndResumesAndAfterTheEndGoesBackToTheCarSelection()
    {
        Gameplay();
        Engine.PressKey(KeyCode.Escape);
        Frames();
        Assert.True(GamePlayScript.isGamePaused);
        Engine.PressKey(KeyCode.Escape);
        Frames();
        Assert.False(GamePlayScript.isGamePaused);
        ParkTruck();
        Engine.PressKey(KeyCode.Escape);
        Frames();
        // Once the level has ended, Escape loads level 2, the car selection, instead of pausing.
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void PauseHoldsTheWheelsAndHaltsTheParkingBar()
    {
        Gameplay();
        Down("Gas");
        Engine.PressKey(KeyCode.Escape);
        Frames();
        Frames();
        // While paused, all four wheels brake at 150 even with Gas held down.
        for (int i = 0; i < 4; i++) Assert.Equal(150, Wheel("Car", i).brakeTorque);
        Assert.Equal(0, Wheel("Car", 2).motorTorque);
        Up();
        GameObject first = Find("Car");
        // The game is still paused here, so 300 frames over the parking do not fill the bar and
        // the car keeps its controller.
        LoadCar();
        Assert.NotNull(first.GetComponent<CarController>());
        Engine.PressKey(KeyCode.Escape);
        Frames(300);
        Assert.Null(first.GetComponent<CarController>());
    }

    [Fact]
    public void TheBarStartsAgainWhenTheCarLeavesBeforeItFills()
    {
        Gameplay();
        GameObject first = Find("Car");
        Vector3 p = Find("trailerParking").transform.position;
        Move("Car", p.x, p.y + 0.3f, p.z);
        Frames(200);
        Move("Car", 10, 0.2f, 0);
        Frames();
        Move("Car", p.x, p.y + 0.3f, p.z);
        // After the car leaves and returns, 200 frames are not enough; the full 300 are needed, so
        // the bar restarted rather than resuming.
        Frames(200);
        Assert.NotNull(first.GetComponent<CarController>());
        Frames(100);
        Assert.Null(first.GetComponent<CarController>());
    }

    [Fact]
    public void TheRampsComeOutOpenAndClose()
    {
        Gameplay();
        Move("Car", 0, 0.2f, 15);
        Frames();
        Assert.True(Playing("trailer0", "lowerOut"));
        LoadCar();
        LoadCar();
        Assert.True(Playing("trailer0", "lowerBack"));
        Frames(60);
        Assert.True(Playing("trailer0", "upperSlope"));
        // Setting Counter to 4 directly triggers the upper slope's return without loading more
        // cars.
        GamePlayScript.Counter = 4;
        Frames();
        Assert.True(Playing("trailer0", "upperSlopeBack"));
        Frames(62);
        Assert.True(Playing("trailer0", "backClose"));
    }

    [Fact]
    public void ACoinSpinsAndDrivenIntoCountsOnceShrinksAndHides()
    {
        Gameplay();
        GameObject coin = Find("Coin");
        Quaternion turned = coin.transform.localRotation;
        Frames();
        Assert.NotEqual(turned, coin.transform.localRotation);
        Move("Car", 20, 0.5f, 20);
        Frames();
        Assert.Contains("sound Coin: Sounds/CoinGrab", written);
        Assert.Equal(1, PlayerPrefs.GetInt("coins"));
        Assert.True(Playing("CoinHolder", "CoinCollisionAnimation"));
        // Leaving and driving into the coin again keeps the count at 1.
        Move("Car", 40, 0.5f, 20);
        Frames();
        Move("Car", 20, 0.5f, 20);
        Frames();
        Assert.Equal(1, PlayerPrefs.GetInt("coins"));
        Assert.True(coin.transform.localScale.x < 1);
        Frames(120);
        Assert.False(coin.activeSelf);
    }

    [Fact]
    public void AnUncollectedCoinHidesWithItsHolderWhenItsTimerFires()
    {
        Gameplay();
        // The coin is still present 5 frames before its timer fires and is gone, with its holder,
        // right after.
        Frames(30 * 60 - 5);
        Assert.NotNull(Find("Coin"));
        Frames(5);
        Assert.Null(Find("Coin"));
        Assert.Null(Find("CoinHolder"));
    }

    [Fact]
    public void TheSwitchSwapsTheCamerasAndCamLookMeasuresTheTrailer()
    {
        Gameplay();
        Click("cameraSwitch");
        Assert.Null(Find("InsideCamera"));
        GameObject outside = Find("OutsideCamera");
        Frames();
        // After one frame, CamLook.dist equals the outside camera's distance to trailer0, to 3
        // decimal places.
        Assert.Equal(Vector3.Distance(outside.transform.position, Find("trailer0").transform.position), CamLook.dist, 3);
        Click("cameraSwitch");
        Assert.NotNull(Find("InsideCamera"));
        Assert.Null(Find("OutsideCamera"));
    }
}
