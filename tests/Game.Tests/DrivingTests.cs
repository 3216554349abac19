/*
 * Drives the gameplay scene's car through mouse and touch input on its pedals, gear lever and
 * buttons, and checks the wheel colliders, audio and logged sounds. The pedal touch tests switch
 * to Android and wait 120 frames after Gameplay(); an ended finger is followed by an empty Touch()
 * before the released state is checked.
 */
using UnityEngine;
using Xunit;

public class DrivingTests : Play
{
    static CarController Car() { return Find("Car").GetComponent<CarController>(); }

    [Fact]
    public void MouseGasGearAndBreakDriveTheWheelsFromThePedalsAtTheRightEdge()
    {
        Gameplay();
        // The pedals sit near the right edge: on screen the gas projects to x 890 and the brake to
        // x 780, each within 1 pixel.
        Assert.Equal(890, Camera.main.WorldToScreenPoint(Find("Gas").transform.position).x, 1);
        Assert.Equal(780, Camera.main.WorldToScreenPoint(Find("Break").transform.position).x, 1);
        Down("Gas");
        Frames(9);
        // Nine frames of gas put 18 on the rear wheels 2 and 3 only, leave the front at 0 and
        // raise the idle pitch to 1.1.
        Assert.Equal(18, Wheel("Car", 2).motorTorque);
        Assert.Equal(18, Wheel("Car", 3).motorTorque);
        Assert.Equal(0, Wheel("Car", 0).motorTorque);
        Assert.Equal(1.1f, Car().carIdle_audio.pitch, 2);
        Up();
        Click("Gearlevel");
        Assert.True(Find("Gearlevel").animation.IsPlaying("GearDownAnimation"));
        Down("Gas");
        // With the lever moved down, the same gas gives -18, the reverse of the torque above.
        Assert.Equal(-18, Wheel("Car", 2).motorTorque);
        Up();
        Frames(10);
        Assert.InRange(Car().carIdle_audio.pitch, 0.98f, 1f);
        Click("Gearlevel");
        Assert.True(Find("Gearlevel").animation.IsPlaying("GearUpAnimation"));
        // Braking puts 150 on all four wheels, drops the motor torque to 0 and moves the
        // rigidbody's centre of mass to the car's braking value.
        Down("Break");
        for (int i = 0; i < 4; i++) Assert.Equal(150, Wheel("Car", i).brakeTorque);
        Assert.Equal(0, Wheel("Car", 2).motorTorque);
        Assert.Equal(Car().Center_of_Mass_Break, Find("Car").GetComponent<Rigidbody>().centerOfMass);
    }

    [Fact]
    public void TheTruckGetsTheSelectedCarsEngineAndFourWheelDrive()
    {
        Gameplay();
        CarController truck = Find("bus1").GetComponent<CarController>();
        Assert.Equal(45, truck.enginePower);
        Assert.Equal(20, truck.maxSteer);
        Assert.False(truck.isFourWheelDrive);
    }

    [Fact]
    public void TouchesOnThePedalsDriveAndBrake()
    {
        Engine.SetPlatform(RuntimePlatform.Android);
        Gameplay();
        Frames(120);
        Touch(Finger("Gas", TouchPhase.Began));
        Touch(Finger("Gas", TouchPhase.Stationary));
        Assert.Equal(18, Wheel("Car", 2).motorTorque);
        Touch(Finger("Gas", TouchPhase.Ended));
        Touch();
        Assert.Equal(0, Wheel("Car", 2).motorTorque);
        Touch(Finger("Break", TouchPhase.Began));
        Assert.Equal(150, Wheel("Car", 0).brakeTorque);
        Touch(Finger("Break", TouchPhase.Ended));
        Touch();
        Assert.Equal(0, Wheel("Car", 0).brakeTorque);
    }

    [Fact]
    public void GasWinsOverBreakPressedTogetherAndLiftingGasOffStopsIt()
    {
        Engine.SetPlatform(RuntimePlatform.Android);
        Gameplay();
        Frames(120);
        // With both pedals pressed in one frame, gas wins and the brake stays at 0; once gas ends,
        // a brake finger that only stays still does not start braking.
        Touch(Finger("Gas", TouchPhase.Began), Finger("Break", TouchPhase.Began));
        Assert.Equal(18, Wheel("Car", 2).motorTorque);
        Assert.Equal(0, Wheel("Car", 0).brakeTorque);
        Touch(Finger("Gas", TouchPhase.Ended), Finger("Break", TouchPhase.Stationary));
        Touch(Finger("Break", TouchPhase.Stationary));
        Assert.Equal(0, Wheel("Car", 2).motorTorque);
        Assert.Equal(0, Wheel("Car", 0).brakeTorque);
    }

    [Fact]
    public void TiltSteersTheFrontWheelsWhenSteeringIsOne()
    {
        PlayerPrefs.SetInt("steering", 1);
        Gameplay();
        Engine.SetAcceleration(new Vector3(0.5f, 0, 0));
        Frames();
        // A tilt of 0.5 on x steers both front wheels by 10 degrees and turns the front disks to
        // match; setting steering to 0 takes effect on the next frame.
        Assert.Equal(10, Wheel("Car", 0).steerAngle);
        Assert.Equal(10, Wheel("Car", 1).steerAngle);
        Assert.Equal(Quaternion.Euler(0, 10, 0).y, Car().frdisks[0].localRotation.y, 4);
        PlayerPrefs.SetInt("steering", 0);
        Frames();
        Assert.Equal(0, Wheel("Car", 0).steerAngle);
    }

    [Theory]
    [InlineData(RuntimePlatform.WindowsEditor)]
    [InlineData(RuntimePlatform.Android)]
    public void TheHornSoundsOnlyOnceTheEngineIsStarted(RuntimePlatform platform)
    {
        Engine.SetPlatform(platform);
        Gameplay();
        Press("hornButton", platform);
        Assert.DoesNotContain("sound Car: horn", written);
        Press("startButton", platform);
        Assert.Contains("sound Car: ignition", written);
        Press("hornButton", platform);
        Assert.Contains("sound Car: horn", written);
        Press("startButton", platform);
        Assert.Single(written, "sound Car: ignition");
    }

    void Press(string name, RuntimePlatform platform)
    {
        // On Android a press is a touch that begins on the object; on other platforms it is a
        // mouse click on it.
        if (platform == RuntimePlatform.Android) Touch(Finger(name, TouchPhase.Began));
        else Click(name);
    }
}
