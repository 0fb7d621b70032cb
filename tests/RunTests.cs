/*
 * Plays single runs from the car panel and checks what the driving code does: start placement,
 * speed and steering, HUD and sounds, zone markers and road sections moving ahead, the wrong-side
 * bonus, close passes, the boost, hits with their flash, death and empty tanks. Tests that need a
 * clear road call destroyAll, and those that need a pass or a hit stage one with PlaceTraffic.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : Play
{

    [Fact]
    public void PlayPlacesTheCarHidesTheOthersAndSpawnsTrafficOnBothSides()
    {
        CarPanel();
        Run();
        Assert.True(Saved.isGameStart);
        Assert.InRange(Car.transform.position.magnitude, 0, 0.1f);
        Assert.True(Car.GetComponent<BoxCollider>().enabled);
        Assert.Equal(1, Garage.cars.Count(c => c.gameObject.activeSelf));
        Assert.True(Garage._maincamera.GetComponent<Camera>().enabled);
        Assert.Contains(Traffic, ai => ai.transform.position.x < 0 && ai.transform.position.z > 250);
        Assert.Contains(Traffic, ai => ai.transform.position.x > 0 && ai.transform.position.z > 250);
        Assert.True(Garage.PanelArr[0].gameObject.activeSelf);
    }

    [Fact]
    public void AFingerSpeedsUpTiltSteersAndTheHudFollows()
    {
        CarPanel();
        Run();
        // After 130 frames of finger, the score equals the distance and the labels read at most 2
        // below the live values; sound 2 plays with the finger down and sound 1 once it lifts.
        Do("touch 1", "frames 130");
        Assert.True(Car.UI_speed > Car.minSpeedScale * Car.maxspeed);
        Assert.True(Car.runedDisntance > 0);
        Assert.Equal(Car.runedDisntance, Car.runscore);
        Assert.True(Car.masteroilvalueFORUI < 1);
        Assert.InRange(float.Parse(Text("Distance")), Car.runedDisntance - 2, Car.runedDisntance);
        Assert.InRange(float.Parse(Text("Speed")), Car.UI_speed - 2, Car.UI_speed);
        Assert.Equal("00:02", Text("Time"));
        Assert.Equal(Car.masteroilvalueFORUI, Widget<UIProgressBar>("MasterFuel").value, 2);
        Assert.True(Sounds[2].isPlaying);
        Assert.False(Sounds[1].isPlaying);

        float fast = Car.UI_speed;
        Do("touch 0", "frames 60");
        Assert.True(Car.UI_speed < fast);
        Assert.True(Sounds[1].isPlaying);
        Assert.False(Sounds[2].isPlaying);

        // Tilting 0.5 steers right past x 4 within 30 frames, after which the car settles at x
        // 8.7.
        Do("tilt 0.5", "frames 30");
        Assert.True(Car.transform.position.x > 4);
        Do("frames 60");
        Assert.Equal(8.7f, Car.transform.position.x, 3);
    }

    [Fact]
    public void ZoneMarkersSpawnTheNextBatchAndTheRoadSectionsLeapfrog()
    {
        CarPanel();
        Run();
        int first = Traffic.Length;
        GameObject marker = GameObject.FindGameObjectWithTag("leftArea");
        // Passing z 420 removes the leftArea marker, spawns a batch beyond z 650 and moves the
        // rightArea marker past 700.
        DriveTo(420);
        Assert.True(marker == null);
        Assert.True(Traffic.Length > first);
        Assert.Contains(Traffic, ai => ai.transform.position.z > 650);
        Assert.True(GameObject.FindGameObjectWithTag("rightArea").transform.position.z > 700);

        Transform road1 = Named("GP_MOTO_Scene_1(Clone)").transform, road2 = Named("GP_MOTO_Scene_2(Clone)").transform;
        // Starting from 0 and 4000, by z 2200 the first section has jumped to 8000, ahead of the
        // second.
        DriveTo(2200);
        Assert.False(Car.Isdead);
        Assert.Equal(4000, road2.position.z);
        Assert.Equal(8000, road1.position.z);
    }

    [Fact]
    public void OnTheWrongSideTheBonusBuildsDoubledAndIsBankedOnReturn()
    {
        CarPanel();
        Run();
        producedAICar.getInstance().destroyAll();
        // Twenty frames at tilt -0.5 put the car on the wrong side, where the bonus is twice the
        // distance from temporarypos, so 30 units give 60.
        Do("touch 1", "tilt -0.5", "frames 20", "tilt 0", "frames 60");
        Assert.True(Car.isbackward);
        Assert.Equal(2, Car.leftorrightfactor);
        Assert.Equal(2 * Vector3.Distance(Car.transform.position, Car.temporarypos), Car.temporaryscoreforUI, 3);
        Assert.True(Widget<UITexture>("RedWarning").alpha > 0);
        Assert.True(Widget<UISprite>("BackwardTips").alpha > 0);

        float score = Car.runscore, bonus = Car.temporaryscoreforUI;
        // Steering back banks the bonus into the score and clears it.
        Do("touch 0", "tilt 1", "frames 15");
        Assert.False(Car.isbackward);
        Assert.Equal(0, Car.temporaryscoreforUI);
        Assert.True(Car.runscore >= score + bonus);
        Do("tilt 0", "frames 30");
        Assert.Equal(0, Widget<UITexture>("RedWarning").alpha);
        Assert.Equal(0, Widget<UISprite>("BackwardTips").alpha);
    }

    [Fact]
    public void PassingACarCloselyGivesGoldOnce()
    {
        CarPanel();
        Run();
        // A car 2 units aside and 30 ahead is passed closely for 100 gold without losing a life;
        // one passed 4 units aside adds nothing.
        PlaceTraffic(2, 30);
        Do("touch 1", "frames 100");
        Assert.Equal(100, Car._dangerousCargold);
        Assert.Equal(1, Car.Mylife);
        Assert.Single(Named("GoldRoot").GetComponentsInChildren<UISprite>());

        PlaceTraffic(4, 30);
        Do("frames 100");
        Assert.Equal(100, Car._dangerousCargold);
    }

    [Fact]
    public void HoldingTheFingerFillsTheGaugeThenBoosts()
    {
        CarPanel();
        Run();
        producedAICar.getInstance().destroyAll();
        // 230 frames of finger fill the second gauge stage; 15 more fill the third, boost by 1.5,
        // turn on the effects and make the traffic special.
        Do("touch 1", "frames 230");
        Assert.Equal(1, Widget<UISprite>("RevLeft2").fillAmount);
        Assert.Equal(1, Car._speedup_times);
        Do("frames 15");
        Assert.Equal(1, Widget<UISprite>("RevLeft3").fillAmount);
        Assert.Equal(1.5f, Car._speedup_times);
        Assert.True(Car._effect_n2o.activeSelf && Car._effect_speedline.activeSelf);
        Assert.True(producedAICar.getInstance().isSpecial);
        Assert.NotNull(Named("One shot audio"));
        Do("frames 10");
        Assert.True(Widget<UILabel>("SpeedUpTips").alpha > 0);
        Material line = Car._effect_speedline.GetComponent<Renderer>().material;
        Assert.Equal(0.2f, line.mainTextureScale.x);
        float offset = line.mainTextureOffset.x;
        Do("frames 30");
        Assert.NotEqual(offset, line.mainTextureOffset.x);
        // Boost speed is maxspeed × maxSpeedscale × 1.5, so 100 and 1.2 give 180.
        Assert.Equal(Car.maxspeed * Car.maxSpeedscale * 1.5f, Car.UI_speed, 1);
        Do("frames 30");
        Assert.False(UImanger.myuimanger.isshow);

        // Lifting the finger ends the boost within one frame.
        Do("touch 0", "frames 1");
        Assert.Equal(1, Car._speedup_times);
        Assert.False(Car._effect_n2o.activeSelf || Car._effect_speedline.activeSelf);
        Assert.Equal(0, Car._shijian);
    }

    [Fact]
    public void AHitTakesALifeAndTheFlashKeepsTheNextHitOff()
    {
        CarPanel();
        Click("Gold");
        Click("BuyLife");
        Run();
        Assert.Equal(2, Car.Mylife);
        // A head-on hit takes one of two lives, and the flash that follows hides the body at
        // times; 60 frames on, a second head-on car still costs nothing.
        PlaceTraffic(0, 20);
        Do("touch 1", "frames 120");
        Assert.Equal(1, Car.Mylife);
        Assert.NotNull(Named("One shot audio"));
        bool blinked = false;
        for (int i = 0; i < 60; i++)
        {
            Frames(1);
            blinked |= !Car._Carbody.gameObject.activeSelf;
        }
        Assert.True(blinked);
        PlaceTraffic(0, 20);
        Do("frames 60");
        Assert.Equal(1, Car.Mylife);
        Assert.False(Car.Isdead);
    }

    [Fact]
    public void AFlashCutShortByTheEndOfTheRunLeavesTheNextRunOpenToHits()
    {
        CarPanel();
        Click("Gold");
        Click("BuyLife");
        Run();
        // Idle frames 3450 + 60 + 250 reach 3760, past the 3650 by which EmptyTanksEndTheRun finds
        // the tanks empty, so this run ends while the flash from the hit is still on.
        Do("frames 3450");
        PlaceTraffic(0, 20);
        Do("frames 60");
        Assert.Equal(1, Car.Mylife);
        Do("frames 250");
        Assert.True(Car.Isdead);
        Click("Home");
        Frames(2);
        Run();
        // The flash must not carry over: a single head-on hit ends the new run.
        PlaceTraffic(0, 20);
        Do("frames 120");
        Assert.True(Car.Isdead);
    }

    [Fact]
    public void TheLastLifeEndsTheRunShowsGameOverAndSavesTheCoins()
    {
        CarPanel();
        Run();
        Do("touch 1", "frames 120");
        // A close pass 2 units aside and then a head-on hit on the last life end the run; the
        // saved coins must be the score plus the 100 gold.
        PlaceTraffic(2, 20);
        Do("frames 60");
        PlaceTraffic(0, 20);
        Do("frames 60");
        Assert.True(Car.Isdead);
        Assert.Equal(0, Car.UI_speed);
        Assert.False(Sounds[2].isPlaying);
        Assert.Contains("displayInterstitial(2)", console.ToString());
        Do("frames 30");
        Assert.True(Named("GameOverTips").transform.localPosition.y < 600);
        Assert.False(Garage.PanelArr[4].gameObject.activeSelf);
        Do("frames 100");
        Assert.True(Garage.PanelArr[4].gameObject.activeSelf);
        Assert.False(Garage.PanelArr[0].gameObject.activeSelf);
        Assert.Equal((int)Car.runscore + 100, Saved.LoadMoney());
    }

    [Fact]
    public void EmptyTanksEndTheRun()
    {
        CarPanel();
        Run();
        // Idling drains the main tank by frame 1250 while the auxiliary tank stays above 0.9; 2400
        // more frames empty it and end the run.
        Do("frames 1250");
        Assert.False(Car.Isdead);
        Assert.Equal(0, Car.masteroilvalueFORUI);
        Assert.True(Car.auxiliaryoilvalueFORUI > 0.9f);
        Do("frames 2400");
        Assert.True(Car.Isdead);
        Assert.Equal(0, Car.auxiliaryoilvalueFORUI);
        Assert.True(Widget<UISprite>("FuelLow") != null);
    }
}
