/*
 * Checks the two sprite-swapping button scripts and the shared instance accessor by pressing and
 * releasing the mouse over one button object seen by a main camera.
 */
using UnityEngine;
using Xunit;

// The menu and the dialogs that hold these buttons are not part of the project: one object stands in a
// scene with a camera, as a menu would hold it.
public class ControlsTests : Play
{
    readonly Sprite normal = new Sprite(100, 50) { name = "normal" }, pressed = new Sprite(100, 50) { name = "pressed" };
    SpriteRenderer render;
    int clicks;

    /// <summary>
    /// A camera tagged MainCamera stands 10 units behind the origin, looking along +z at the button
    /// there; the button's SpriteRenderer starts on the normal sprite before the script under test
    /// is added.
    /// </summary>
    T Control<T>() where T : MonoBehaviour
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        GameObject button = new GameObject("button");
        render = button.AddComponent<SpriteRenderer>();
        render.sprite = normal;
        return button.AddComponent<T>();
    }

    /// <summary>
    /// Presses at (480, 320) for one frame and lifts at releaseX; a lift at 700 still restores the
    /// sprite but, as the first test shows, counts no click.
    /// </summary>
    void PressAndRelease(float releaseX)
    {
        Engine.SetMouse(480, 320, true);
        Frames();
        Assert.Same(pressed, render.sprite);
        Engine.SetMouse(releaseX, 320, false);
        Frames();
        Assert.Same(normal, render.sprite);
    }

    [Fact]
    public void AButtonShowsThePressedSpriteAndClicksWhenReleasedInside()
    {
        Button b = Control<Button>();
        b.texture1 = normal;
        b.texture2 = pressed;
        b.TouchDown_Click_Event += () => clicks++;
        PressAndRelease(480);
        Assert.Equal(1, clicks);
        PressAndRelease(700);
        Assert.Equal(1, clicks);
        MainMenuSceneScript.disableButtons = true;
        Engine.SetMouse(480, 320, true);
        Frames();
        Assert.Same(normal, render.sprite);
    }

    [Fact]
    public void ADialogButtonShowsThePressedSpriteAndClicksWhenReleasedInside()
    {
        Dailogesbutton b = Control<Dailogesbutton>();
        b.texture1 = normal;
        b.texture2 = pressed;
        b.Touch_down_click += () => clicks++;
        PressAndRelease(480);
        Assert.Equal(1, clicks);
    }

    [Fact]
    public void AppInstanceIsOneInstance()
    {
        Assert.Same(AppInstance.sharedInstance(), AppInstance.sharedInstance());
    }
}
