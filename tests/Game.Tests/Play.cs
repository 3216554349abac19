using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the levels as examples/Player builds them, with a player's input.
public abstract class Play
{
    protected readonly List<string> written = new List<string>();

    protected Play()
    {
        Engine.Reset();
        Engine.LevelLoader = Scenes.Load;
        MainMenuSceneScript.disableButtons = false;
    }

    protected void Frames(int count = 1)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
            written.AddRange(Engine.TakeWritten());
        }
    }

    protected void Level(int level)
    {
        Engine.Load(level);
        Frames();
    }

    // The car selection's Play on bus1, then the gameplay level's first frame.
    protected void Gameplay()
    {
        Level(2);
        Click(850, 560);
        Frames();
    }

    protected static GameObject Find(string name) { return GameObject.Find(name) ?? GameObject.FindGameObjectWithTag(name); }
    protected static WheelCollider Wheel(string vehicle, int i) { return Find(vehicle).GetComponent<CarController>().wheels[i].GetComponent<WheelCollider>(); }
    protected static bool Gui(string text) { return Engine.GuiLines.Any(l => l.Contains(text)); }

    static Vector3 Screen(string name) { return Camera.main.WorldToScreenPoint(Find(name).transform.position); }

    // In GUI coordinates: origin top left; then one more frame to draw what the click did.
    protected void Click(float x, float y)
    {
        Engine.SetMouse(x, UnityEngine.Screen.height - y, true);
        Frames();
        Engine.SetMouse(x, UnityEngine.Screen.height - y, false);
        Frames(2);
    }

    protected void Click(string name) { Down(name); Up(); }

    protected void Down(string name)
    {
        Vector3 p = Screen(name);
        Engine.SetMouse(p.x, p.y, true);
        Frames();
    }

    protected void Up()
    {
        Engine.SetMouse(Input.mousePosition.x, Input.mousePosition.y, false);
        Frames();
    }

    protected static Touch Finger(string name, TouchPhase phase)
    {
        Vector3 p = Screen(name);
        return new Touch { position = new Vector2(p.x, p.y), phase = phase };
    }

    protected void Touch(params Touch[] fingers)
    {
        Engine.SetTouches(fingers);
        Frames();
    }

    protected void Move(string name, float x, float y, float z) { Find(name).transform.position = new Vector3(x, y, z); }

    // Holds the car to load over the trailer's Parking until the bar fills.
    protected void LoadCar()
    {
        Vector3 p = Find("trailerParking").transform.position;
        Move("Car", p.x, p.y + 0.3f, p.z);
        Frames(300);
    }
}
