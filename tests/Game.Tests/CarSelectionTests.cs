/*
 * Tests the car-selection screen of level 2 by clicking fixed screen points and reading the GUI
 * record, PlayerPrefs, loaded level and written log. Each test writes the cash, coins or owned
 * cars it needs before Level(2), so the screen starts from them.
 */
using UnityEngine;
using Xunit;

public class CarSelectionTests : Play
{
    /// <summary>
    /// The Next point (760, 310) lies inside the next button's rect (720, 270, 80, 80), which the
    /// cash-dialog test reads.
    /// </summary>
    void Next() { Click(760, 310); }
    void Prev() { Click(240, 310); }
    void PlayButton() { Click(855, 565); }
    void Yes() { Click(390, 370); }
    static GameObject Bus(int i) { return ((CarSelectionSceneScript)Find("CarSelection").GetComponent("CarSelectionSceneScript")).cars[i]; }

    [Fact]
    public void NextAndPrevShowOneCarRestartTheBarsAndShowTheLock()
    {
        Level(2);
        Frames(120);
        Assert.True(Gui("texture bar (115, 438, 72,"));
        Next();
        Assert.False(Bus(0).activeSelf);
        Assert.True(Bus(1).activeSelf);
        Assert.True(Gui("texture bar (115, 438, 7"));
        Assert.True(Gui("texture lock"));
        Prev();
        Assert.True(Bus(0).activeSelf);
        Assert.False(Bus(1).activeSelf);
        Assert.False(Gui("texture lock"));
    }

    [Fact]
    public void YesWithEnoughCashUnlocksAndTakesCashAndCoins()
    {
        PlayerPrefs.SetInt("cash", 101000);
        PlayerPrefs.SetInt("coins", 100);
        Level(2);
        Next();
        PlayButton();
        Assert.True(Gui("Unlock this car?"));
        // 101000 minus the 70000 left is 31000, the price the label shows for the second car; the
        // third car then leaves 0 cash and 0 of the 100 coins.
        Yes();
        Assert.Equal(1, PlayerPrefs.GetInt("car2"));
        Assert.Equal(70000, PlayerPrefs.GetInt("cash"));
        Assert.False(Gui("Unlock this car?"));
        Next();
        PlayButton();
        Yes();
        Assert.Equal(1, PlayerPrefs.GetInt("car3"));
        Assert.Equal(0, PlayerPrefs.GetInt("cash"));
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void YesWithoutCashOpensTheCashDialogWhoseOkGivesTheScreenBackAndNoCloses()
    {
        PlayerPrefs.SetInt("cash", 30000);
        Level(2);
        Next();
        PlayButton();
        Yes();
        Assert.Equal(0, PlayerPrefs.GetInt("car2"));
        Assert.True(Gui("Not enough cash"));
        Assert.True(Gui("button next (720, 270, 80, 80) off"));
        // (480, 370) is the cash dialog's OK, which gives the screen back so Prev works again;
        // (570, 370) below is No on the unlock dialog, which leaves the cash untouched.
        Click(480, 370);
        Assert.False(Gui("Not enough cash"));
        Prev();
        Assert.True(Bus(0).activeSelf);
        Next();
        PlayButton();
        Click(570, 370);
        Assert.False(Gui("Unlock this car?"));
        Assert.Equal(30000, PlayerPrefs.GetInt("cash"));
    }

    [Fact]
    public void PlayOnAnOwnedCarSavesItsValuesAndLoadsTheLevel()
    {
        PlayerPrefs.SetInt("car3", 1);
        Level(2);
        Next();
        Next();
        PlayButton();
        // Two Nexts reach the third car; once it is owned, Play saves its values and loads level
        // 0, where an object named trailer2 is then found.
        Assert.Equal("bus3", PlayerPrefs.GetString("selected_car"));
        Assert.Equal(2, PlayerPrefs.GetInt("trailer"));
        Assert.Equal(28, PlayerPrefs.GetInt("steer"));
        Assert.Equal(33, PlayerPrefs.GetInt("engine"));
        Assert.Equal(1000, PlayerPrefs.GetInt("carscore"));
        Assert.Equal(0, PlayerPrefs.GetInt("fourwheeldrive"));
        Assert.Contains("load level 0", written);
        Assert.Equal(0, Application.loadedLevel);
        Assert.NotNull(Find("trailer2"));
    }

    [Fact]
    public void BackAndEscapeLoadTheMenuAndTheCashAndPriceAreShown()
    {
        PlayerPrefs.SetInt("cash", 1234);
        Level(2);
        Assert.True(Gui("label \"1234\""));
        Next();
        Assert.True(Gui("label \" 31000\""));
        Click(345, 565);
        Assert.Equal(1, Application.loadedLevel);
        Level(2);
        Engine.PressKey(KeyCode.Escape);
        Frames();
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void CheckCarUnlockNamesTheBestLockedCarThatCanBeBought()
    {
        Level(2);
        // 40000 with no coins names bus2 at 31000, and bus3 first comes back at 70000 and 1200
        // coins; 30000 is below 31000, so no name comes back and the stored name reads empty.
        Assert.Equal("bus2", CarSelectionSceneScript.checkCarUnlock(40000, 0));
        Assert.Equal(31000, PlayerPrefs.GetInt("checkCarUnlock_Cash"));
        Assert.Equal(23, PlayerPrefs.GetInt("checkCarUnlock_steer"));
        Assert.Equal("bus3", CarSelectionSceneScript.checkCarUnlock(70000, 1200));
        PlayerPrefs.SetInt("car3", 1);
        Assert.Equal("bus2", CarSelectionSceneScript.checkCarUnlock(70000, 1200));
        Assert.Equal("", CarSelectionSceneScript.checkCarUnlock(30000, 5000));
        Assert.Equal("", PlayerPrefs.GetString("checkCarUnlock_Name"));
    }

    [Fact]
    public void TheBackgroundFillsTheScreenAndTheCarTurns()
    {
        Engine.SetScreen(1280, 800);
        Level(2);
        Rect inset = Find("bg1").guiTexture.pixelInset;
        // At 1280 by 800 the inset is centred on zero: minus half the width and height for x and
        // y, then the full size.
        Assert.Equal(new Rect(-640, -400, 1280, 800), inset);
        Frames(89);
        // w 0.7071 and y -0.7071 are cos 45° and -sin 45°, a turn of -90 degrees about y after 89
        // frames.
        Assert.Equal(0.7071f, Bus(0).transform.localRotation.w, 3);
        Assert.Equal(-0.7071f, Bus(0).transform.localRotation.y, 3);
    }

    [Fact]
    public void TheScreenAsksTheAdNetworkForItsAlert()
    {
        Level(2);
        Assert.Contains("log LeadBolt alert: no ad network here", written);
    }
}
