/*
 * Drives the menu and HUD scripts (sumo_menu, sumo_menu2, sumo_menu3, sumo_menux, camswitch) by
 * tapping numbered zones of a TouchController, then checks the overlay state, the loaded level,
 * the quit flag, Time.timeScale and which cameras are active. Each test wires a new controller
 * into the component's ctrl field before running any frame. The quit flag is shared by all the
 * tests and is set only by the Application.quitting handler.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Scene
{
    /// <summary>
    /// The base Scene constructor runs Engine.Reset before this class's constructor body, so the
    /// quitting handler is attached after the reset and the flag starts false in every test.
    /// </summary>
    bool quit;

    public MenuTests()
    {
        Application.quitting += () => quit = true;
    }

    [Fact]
    public void MainMenuStartsShowsCreditsUntilTappedAndQuits()
    {
        var menu = Add<sumo_menu>("menu");
        TouchController ctrl = menu.ctrl = Add<TouchController>("touch controls");
        // Zone 5 is the overlay whose state is checked: after the first frame it is disabled and
        // hidden.
        TouchZone overlay = ctrl.GetZone(5);
        Engine.Frame();
        Assert.False(overlay.enabled);
        Assert.True(overlay.hidden);

        // Tapping zone 3 shows the overlay. Pressing the overlay keeps it shown for that frame,
        // and it hides one frame later. None of this loads a level or quits.
        Tap(ctrl.GetZone(3));
        Engine.Frame();
        Assert.True(overlay.enabled && !overlay.hidden);
        overlay.Press();
        Engine.Frame();
        Assert.False(overlay.hidden);
        Engine.Frame();
        Assert.False(overlay.enabled);
        Assert.True(overlay.hidden);
        Assert.Equal("", Application.loadedLevelName);
        Assert.False(quit);

        // Zone 2 loads sumo_menu3 and zone 4 quits, and each takes effect within its tap.
        Tap(ctrl.GetZone(2));
        Assert.Equal("sumo_menu3", Application.loadedLevelName);
        Tap(ctrl.GetZone(4));
        Assert.True(quit);
    }

    [Fact]
    public void CreditsScreenGoesBackOnRelease()
    {
        TouchController ctrl = Add<sumo_menu2>("credits").ctrl = Add<TouchController>("touch controls");
        // The credits screen reacts only to release: holding zone 5 for three frames loads
        // nothing.
        ctrl.GetZone(5).Press();
        Engine.Frames(3);
        Assert.Equal("", Application.loadedLevelName);
        ctrl.GetZone(5).Release();
        Engine.Frame();
        Assert.Equal("sumo_menu", Application.loadedLevelName);
    }

    [Fact]
    public void StageSelectLoadsEachStage()
    {
        TouchController ctrl = Add<sumo_menu3>("stages").ctrl = Add<TouchController>("touch controls");
        // Zones 6, 7 and 8 each load their own stage, checked after each tap.
        foreach (var (zone, level) in new[] { (6, "sphystest8"), (7, "sphystest8a1"), (8, "sphystest4") })
        {
            Tap(ctrl.GetZone(zone));
            Assert.Equal(level, Application.loadedLevelName);
        }
    }

    [Fact]
    public void HudPausesQuitsAndSwitchesCamerasOnlyWhenAllowed()
    {
        var hud = Add<sumo_menux>("hud");
        TouchController ctrl = hud.ctrl = Add<TouchController>("touch controls");
        GameObject[] cams = hud.cams = Cameras(2);
        // Zone 0 toggles pause: the first tap sets timeScale to 0 and the second sets it back to
        // 1.
        Tap(ctrl.GetZone(0));
        Assert.Equal(0f, Time.timeScale);
        Tap(ctrl.GetZone(0));
        Assert.Equal(1f, Time.timeScale);

        // Zone 2 leaves both cameras active while camswitch is false. Once it is true, each tap
        // leaves only one camera active, alternating between the two.
        Tap(ctrl.GetZone(2));
        Assert.Equal(new[] { true, true }, Active(cams));
        hud.camswitch = true;
        Tap(ctrl.GetZone(2));
        Assert.Equal(new[] { false, true }, Active(cams));
        Tap(ctrl.GetZone(2));
        Assert.Equal(new[] { true, false }, Active(cams));

        Assert.False(quit);
        Tap(ctrl.GetZone(1));
        Assert.True(quit);
    }

    [Fact]
    public void HudGoesBackFromGameLevelsReplaysAndJumpsToLevels()
    {
        var hud = Add<sumo_menux>("hud");
        TouchController ctrl = hud.ctrl = Add<TouchController>("touch controls");
        hud.mainmenu = "menu";
        string[] games = { hud.game1 = "g1", hud.game2 = "g2", hud.game3 = "g3", hud.game4 = "g4", hud.game5 = "g5" };
        // From a level outside the game list, tapping zones 3 and 4 leaves loadCount at 1, so
        // neither of them loads anything.
        Application.LoadLevel("elsewhere");
        Tap(ctrl.GetZone(3));
        Tap(ctrl.GetZone(4));
        Assert.Equal(1, Application.loadCount);

        for (int i = 0; i < games.Length; i++)
        {
            // Zone 5+i loads games[i], so zone 5 loads "g1". Zone 4 then reloads that same level,
            // which shows as loadCount rising by exactly one.
            Tap(ctrl.GetZone(5 + i));
            Assert.Equal(games[i], Application.loadedLevelName);
            int loads = Application.loadCount;
            Tap(ctrl.GetZone(4));
            Assert.Equal((games[i], loads + 1), (Application.loadedLevelName, Application.loadCount));
        }
        // From a game level, zone 3 loads the mainmenu name, here "menu".
        Tap(ctrl.GetZone(3));
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void CameraSwitchShowsOnlyTheNextCameraWrapping()
    {
        var switcher = Add<camswitch>("camera switch");
        TouchController ctrl = switcher.ctrl = Add<TouchController>("touch controls");
        GameObject[] cams = switcher.cams = Cameras(3);
        // With three cameras, the first tap leaves only camera 1 active. Two more taps pass
        // through camera 2 and wrap around to camera 0.
        Tap(ctrl.GetZone(5));
        Assert.Equal(new[] { false, true, false }, Active(cams));
        Tap(ctrl.GetZone(5));
        Tap(ctrl.GetZone(5));
        Assert.Equal(new[] { true, false, false }, Active(cams));
    }
}
