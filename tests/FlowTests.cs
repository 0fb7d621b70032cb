/*
 * Exercises what surrounds a run: crashing, reviving with coins, going home, pausing, the quit
 * dialog, camera views and the special car a boost brings. Each test builds its case from the Play
 * helpers CarPanel and Run and from text commands such as "touch 1" or "frames 60". It then checks
 * state through the Garage, Saved and Car shortcuts and the captured console. Crash is the shared
 * step that ends a run with the game-over panel up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FlowTests : Play
{
    /// <summary>A run ended by a head-on hit, the game-over panel shown.</summary>
    void Crash()
    {
        // Parks one AI car 20 units dead ahead of a moving car; the 130 frames after release cover
        // the hit, the 30-frame game-over tip and the 100 frames before PanelArr[4] appears.
        Do("touch 1", "frames 60");
        PlaceTraffic(0, 20);
        Do("frames 60", "touch 0", "frames 130");
        Assert.True(Garage.PanelArr[4].gameObject.activeSelf);
    }

    [Fact]
    public void ReviveCosts50000AndTheRunGoesOnPayingOnlyNewCoins()
    {
        CarPanel();
        Click("Gold");
        Run();
        Crash();
        // Gold gave 100000 and the game over banked the score cut to an int, so a score of 412.7
        // leaves 100412.
        int afterFirst = Saved.LoadMoney();
        Assert.Equal(100000 + (int)Car.runscore, afterFirst);

        Click("Revive");
        Frames(1);
        // Revive takes 50000 at once and brings the car back with one life and a full main tank.
        Assert.Equal(afterFirst - 50000, Saved.LoadMoney());
        Assert.False(Car.Isdead);
        Assert.Equal(1, Car.Mylife);
        Assert.Equal(1, Car.masteroilvalueFORUI, 2);
        Assert.False(Garage.PanelArr[4].gameObject.activeSelf);
        Assert.True(Garage.PanelArr[0].gameObject.activeSelf);
        Frames(1);
        Assert.False(Car.Isbuylife);
        float score = Car.runscore;
        bool blinked = false;
        // A revived car flashes: over 60 frames with the finger down, its body must be hidden at
        // least once.
        Do("touch 1");
        for (int i = 0; i < 60; i++)
        {
            Frames(1);
            blinked |= !Car._Carbody.gameObject.activeSelf;
        }
        Assert.True(blinked);
        Assert.True(Car.runscore > score);

        Do("frames 300");
        Crash();
        // Only the score earned since the revive is paid: going from 400.6 to 900.2 should add
        // about 499, and the range of one absorbs each total's truncation to an int.
        int paid = Saved.LoadMoney() - (afterFirst - 50000);
        Assert.InRange(paid, (int)(Car.runscore - score) - 1, (int)(Car.runscore - score) + 1);
    }

    [Fact]
    public void ReviveWithTooFewCoinsShowsTheNoMoneyTip()
    {
        CarPanel();
        Run();
        Crash();
        // The first run's score alone is short of the 50000 a revive costs, so Revive leaves the
        // car dead.
        Click("Revive");
        Frames(10);
        Assert.True(Car.Isdead);
        Assert.True(Widget<UILabel>("NoMoneyTip").alpha > 0.5f);
        Assert.True(Garage.PanelArr[4].gameObject.activeSelf);
    }

    [Fact]
    public void HomeResetsCarsTrafficAndRoadAndShowsTheCarPanel()
    {
        CarPanel();
        Run();
        Do("touch 1", "frames 60");
        Crash();
        Transform road1 = Named("GP_MOTO_Scene_1(Clone)").transform, road2 = Named("GP_MOTO_Scene_2(Clone)").transform;
        // Moving the first road section away lets the test see Home put it back at 0.
        road1.position = new Vector3(0, 0, 8000);
        Click("Home");
        Frames(2);
        // Home ends the run: car panel up, no traffic or zone markers, every garage car shown, and
        // the driven car back at its garage spot with score 0.
        Assert.False(Saved.isGameStart);
        Assert.True(Garage.PanelArr[3].gameObject.activeSelf);
        Assert.False(Garage.PanelArr[4].gameObject.activeSelf);
        Assert.Empty(Traffic);
        Assert.Null(GameObject.FindGameObjectWithTag("leftArea"));
        Assert.Equal(0, road1.position.z);
        Assert.Equal(4000, road2.position.z);
        Assert.All(Garage.cars, c => Assert.True(c.gameObject.activeSelf));
        Assert.Equal(new Vector3(0, 49.58f, 8).ToString(), Car.transform.position.ToString());
        Assert.Equal(0, Car.runscore);
        Assert.False(Car.Isdead);
        Assert.False(Car.GetComponent<BoxCollider>().enabled);
        Assert.False(Garage._maincamera.GetComponent<Camera>().enabled);

        Run();
        Do("touch 1", "frames 60");
        Assert.True(Car.runedDisntance > 0);
    }

    [Fact]
    public void PauseStopsTimeAndEngineSoundsAndContinueResumes()
    {
        CarPanel();
        Run();
        Do("touch 1", "frames 60", "click Pause", "frames 30");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Saved.isPause);
        Assert.False(Sounds[1].isPlaying || Sounds[2].isPlaying);
        Assert.Equal(1, Named("PausePanel").GetComponent<UIPanel>().alpha);
        Assert.Contains("displayInterstitial(1)", console.ToString());
        // With timeScale at 0, 60 more frames must not move the car.
        float z = Car.transform.position.z;
        Frames(60);
        Assert.Equal(z, Car.transform.position.z);

        Click("Continue");
        Frames(30);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Saved.isPause);
        Assert.True(Car.transform.position.z > z);
        Assert.Equal(0, Named("PausePanel").GetComponent<UIPanel>().alpha);
    }

    [Fact]
    public void EscapeOpensTheQuitDialogWhoseQuitWorksAfterTheCountdown()
    {
        CarPanel();
        Do("key Escape", "frames 1");
        Assert.True(Garage.PanelArr[5].gameObject.activeSelf);
        Assert.Equal("3", Widget<UILabel>("Countdown").text);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("displayInterstitial(3)", console.ToString());
        Click("Quit");
        Assert.False(Engine.quit);

        Click("Cancel");
        Frames(1);
        Assert.False(Garage.PanelArr[5].gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);

        // Quit is still ignored 100 frames after the dialog reopens; by 160 the countdown has
        // cleared its label and Quit ends the game.
        Do("key Escape", "frames 100");
        Click("Quit");
        Assert.False(Engine.quit);
        Do("frames 60");
        Assert.Null(Widget<UILabel>("Countdown").text);
        Click("Quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void TheCameraFollowsTheCarAndSwitchesView()
    {
        CarPanel();
        Run();
        Do("touch 1", "frames 30");
        Vector3 near = Garage._maincamera.position - Car.transform.position;
        Assert.Equal(new Vector3(0, 3, -8).ToString(), near.ToString());
        Do("click Camera", "frames 30");
        Vector3 far = Garage._maincamera.position - Car.transform.position;
        Assert.True(far.z < near.z && far.y > near.y);
        Do("click Camera", "frames 1");
        Assert.Equal(near.ToString(), (Garage._maincamera.position - Car.transform.position).ToString());
    }

    [Fact]
    public void TheSpecialCarOfABoostSwervesTowardThePlayer()
    {
        CarPanel();
        Run();
        Do("touch 1");
        GameObject special = null;
        // The held finger leads to a boost, which makes traffic special; the loop checks every 10
        // frames, 400 at most, for the AICar7 clone.
        for (int i = 0; i < 40 && special == null; i++)
        {
            Frames(10);
            special = Traffic.FirstOrDefault(ai => ai.name == "AICar7(Clone)");
        }
        Assert.NotNull(special);
        float start = special.transform.position.x;
        while (special.transform.position.z - Car.transform.position.z > 20 && !Car.Isdead) Frames(1);
        // The product is positive only if the special car moved from its start x toward the
        // player's side: from x 2 with the player at 5, reaching 3 gives 1 × 3 > 0.
        Assert.True((special.transform.position.x - start) * (Car.transform.position.x - start) > 0);
    }

    [Fact]
    public void ALaterBoostsSpecialRollInEveryLeftLayoutIsAChance()
    {
        CarPanel();
        Run();
        producedAICar traffic = producedAICar.getInstance();
        var seen = Traffic.ToList();
        var nearest = new System.Collections.Generic.List<string>();
        for (int i = 0; i < 200; i++)
        {
            // Each round starts a special period and forces a new left batch, so the cars not seen
            // before are exactly that batch.
            traffic.startSpecialTime(2);
            traffic.isNewleftCar = true;
            traffic.newCars();
            GameObject[] left = Traffic.Except(seen).ToArray();
            seen.AddRange(left);
            // Left layout 0 is the only one of three cars, all in the inner lanes.
            if (left.Length == 3 && left.All(ai => ai.transform.position.x > -3.1f))
                nearest.Add(left.OrderBy(ai => ai.transform.position.z).First().name);
        }
        // The nearest car of layout 0 must be AICar7 in some rolls and another car in others.
        Assert.Contains("AICar7(Clone)", nearest);
        Assert.Contains(nearest, name => name != "AICar7(Clone)");
    }
}
