/*
 * Builds the game's two scenes in code; Game.Start registers Splash and Garage with the engine by
 * name, and the engine calls them when a scene loads. Splash is a single UI panel whose hidden
 * sprite is handed to a Splash component. Garage creates the save holder first, then a UI root
 * with eight panels, the version check, the loadobj controller and the UImanger HUD widgets, and
 * buttons whose clicks call those two objects' methods. It ends with five player cars and the run
 * objects: camera, two road sections, sound and traffic. The helpers share the static button
 * counter, which Garage resets before it makes any button.
 */
using UnityEngine;

/// <summary>
/// The game's two scenes, built in code as the engine would load them: only the objects, components
/// and settings that the scripts read. Art is left blank.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Set by Game.Start before the scene loads and copied into httptest.url by Garage; when it is
    /// null or empty, httptest.Start fetches nothing.
    /// </summary>
    public static string versionUrl;
    /// <summary>
    /// Slot counter for Button: each new button sits 60 units above the previous one, so buttons
    /// made since the last reset never share a position, and Program's Click finds them by
    /// position.
    /// </summary>
    static int buttons;

    /// <summary>
    /// With no parent, the local position is also the world position.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Makes a child object of the parent component's transform and returns the new T on it.
    /// </summary>
    static T Add<T>(string name, Component parent, float x = 0, float y = 0) where T : Component, new() =>
        Make(name, parent.transform, x, y).AddComponent<T>();

    static UIPanel Panel(string name, Transform root, bool active)
    {
        UIPanel panel = Add<UIPanel>(name, root);
        panel.gameObject.SetActive(active);
        return panel;
    }

    /// <summary>
    /// Once-style tweens start disabled and wait for a Play call; Loop and PingPong tweens start
    /// enabled and run from the first frame.
    /// </summary>
    static T Tween<T>(Component on, UITweener.Style style, float duration = 1) where T : UITweener, new()
    {
        T tween = on.gameObject.AddComponent<T>();
        tween.style = style;
        tween.duration = duration;
        tween.enabled = style != UITweener.Style.Once;
        return tween;
    }

    /// <summary>
    /// TweenAlpha.Sample writes a UIPanel's alpha when there is one, otherwise the widget's alpha,
    /// so the same helper fades both panels and labels.
    /// </summary>
    static TweenAlpha Fade(Component on, float from, float to, float duration = 1)
    {
        TweenAlpha fade = Tween<TweenAlpha>(on, UITweener.Style.Once, duration);
        fade.from = from;
        fade.to = to;
        return fade;
    }

    /// <summary>A tappable button: a sprite, a UIButton and a box, each button in a place of its own.</summary>
    static UIButton Button(string name, Component parent, EventDelegate.Callback onClick)
    {
        // The boxes are 40 tall and 60 apart, which leaves a 20 unit gap between neighbours; for
        // example, the third button after a reset sits at y 120.
        UIButton button = Add<UIButton>(name, parent, 0, 60 * buttons++);
        button.gameObject.AddComponent<UISprite>().spriteName = "btn_" + name;
        button.gameObject.AddComponent<BoxCollider>().size = new Vector3(100, 40, 1);
        if (onClick != null) EventDelegate.Add(button.onClick, onClick);
        return button;
    }

    /// <summary>
    /// Names the sprites name0, name1 and so on, and spaces them 40 units apart along x.
    /// </summary>
    static UISprite[] Sprites(string name, Component parent, int count, string sprite)
    {
        var sprites = new UISprite[count];
        for (int i = 0; i < count; i++)
        {
            sprites[i] = Add<UISprite>(name + i, parent, 40 * i);
            sprites[i].spriteName = sprite;
        }
        return sprites;
    }

    /// <summary>
    /// Sets alpha to 0 so the widget starts invisible until a fade from 0 brings it in.
    /// </summary>
    static T Hidden<T>(T widget) where T : UIWidget
    {
        widget.alpha = 0;
        return widget;
    }

    public static void Splash()
    {
        UIPanel panel = Add<UIPanel>("Splash", Make("UI Root").transform);
        var splash = Make("Splash screen").AddComponent<Splash>();
        splash.splash = Hidden(Add<UISprite>("SplashImage", panel));
    }

    public static void Garage()
    {
        // The reset gives every load of Garage the same button positions.
        buttons = 0;
        // Its Awake publishes informationsave.MyinformationSave, which CarControl and Program
        // read, and loads the bought cars from PlayerPrefs.
        Make("informationsave").AddComponent<informationsave>();
        // The UI root sits 10000 units up, well away from the cars near y 50.
        Transform ui = Make("UI Root", null, 0, 10000).transform;
        ui.gameObject.AddComponent<screen>();
        // Only Loading and PausePanel start active; PausePanel is then set to alpha 0, and Click
        // skips panels with alpha 0, so its Continue button takes no taps until the fade raises
        // it.
        UIPanel hud = Panel("HUD", ui, false), loading = Panel("Loading", ui, true), menu = Panel("MainMenu", ui, false),
            carPanel = Panel("CarPanel", ui, false), over = Panel("GameOver", ui, false), quitDialog = Panel("QuitDialog", ui, false),
            pause = Panel("PausePanel", ui, true), update = Panel("UpdatePanel", ui, false);

        // VerSionControl shows the update panel when the fetched text lacks "1.0"; with an empty
        // text (no url or a failed fetch), Contains returns false, so the panel shows whenever
        // VerSionControl is called.
        var version = Make("httptest").AddComponent<httptest>();
        version.url = versionUrl;
        version.version = "1.0";
        version.updatePanel = update.gameObject;
        Add<UILabel>("UpdateText", update).text = "A new version is out";
        Button("Close", update, update.gameObject.AddComponent<updateNew>().closedThisUI);

        var rig = Make("Garage", null, 0, 50);
        var game = rig.AddComponent<loadobj>();
        rig.AddComponent<SpinWithMouse>();
        // The order is fixed: CarControl.Revive uses index 4 as the game-over panel and index 0 as
        // the HUD.
        game.PanelArr = new[] { hud, loading, menu, carPanel, over, quitDialog };
        // Both fades go from 1 to 0 over 1 s, but only once played, because Once tweens start
        // disabled.
        Fade(loading, 1, 0);
        game.pp = Add<UISlider>("LoadingBar", loading);
        Fade(menu, 1, 0);

        var manager = Make("UImanger").AddComponent<UImanger>();
        manager._Master_oilbox = Add<UIProgressBar>("MasterFuel", hud);
        manager._auxiliary_oilbox = Add<UIProgressBar>("AuxiliaryFuel", hud);
        manager._distanceShow = Add<UILabel>("Distance", hud);
        manager._temporaryscore = Add<UILabel>("WrongSideBonus", hud);
        manager._score = Add<UILabel>("Score", hud);
        manager.SpeedValue = Add<UILabel>("Speed", hud);
        manager._gametime = Add<UILabel>("Time", hud);
        // Four rev sprites on each side and five life sprites, each row spaced 40 apart in x.
        manager.leftvalue_tex = Sprites("RevLeft", hud, 4, "rev");
        manager.rightvalue_tex = Sprites("RevRight", hud, 4, "rev");
        manager.sprite_lifes = Sprites("Life", hud, 5, "xuanche_20s");
        var needle = Add<UISprite>("Needle", hud);
        manager.pointer = needle.gameObject;
        Fade(needle, 0.5f, 1, 0.5f);
        var backward = Hidden(Add<UISprite>("BackwardTips", hud));
        // UIPlayTween plays every tween on its object and runs its onFinished only after all of
        // them finish; SpeedUpTips has both a fade and a slide, so it counts two.
        backward.gameObject.AddComponent<UIPlayTween>();
        Fade(backward, 0, 1, 0.3f);
        manager._backwardtips = backward.gameObject;
        manager.redtips = Hidden(Add<UITexture>("RedWarning", hud));
        var speedUp = Hidden(Add<UILabel>("SpeedUpTips", hud));
        speedUp.text = "SPEED UP";
        speedUp.gameObject.AddComponent<UIPlayTween>();
        Fade(speedUp, 0, 1, 0.5f);
        // Slides the label from x -600 to 0 at height 200 in half a second.
        var slide = Tween<TweenPosition>(speedUp, UITweener.Style.Once, 0.5f);
        slide.from = new Vector3(-600, 200, 0);
        slide.to = new Vector3(0, 200, 0);
        manager.speedUptips = speedUp.gameObject;
        // Index 0 is the normal fuel sprite and starts shown; index 1 is the low-fuel sprite and
        // starts hidden.
        manager.oileffect = new[] { Add<UISprite>("FuelOk", hud).gameObject, Add<UISprite>("FuelLow", hud).gameObject };
        manager.oileffect[1].SetActive(false);
        manager.rootobj = Make("GoldRoot", hud.transform);
        // GoldUp is a prefab with a single sprite child, kept by the manager as goldUP.
        var gold = Engine.Prefab("GoldUp");
        Make("GoldSprite", gold.transform).AddComponent<UISprite>().spriteName = "jinbi";
        manager.goldUP = gold;
        // The label starts at y 600, and the tween's to stays at its default zero vector, so
        // playing it slides the label down to the panel's origin.
        var overTips = Add<UILabel>("GameOverTips", hud, 0, 600);
        overTips.text = "GAME OVER";
        manager._overtipsUI = Tween<TweenPosition>(overTips, UITweener.Style.Once, 0.5f);
        manager._overtipsUI.from = new Vector3(0, 600, 0);
        Button("Pause", hud, game.GamePause_Btn);
        Button("Camera", hud, game.SwitchCamera);
        manager.UI_pause = pause.transform;
        pause.alpha = 0;
        pause.gameObject.AddComponent<UIPlayTween>();
        Fade(pause, 0, 1, 0.3f);
        // Continue calls the same canclequit as the quit dialog's Cancel button.
        Button("Continue", pause, game.canclequit);

        Button("Start", menu, game.Button_Main_Gamestart);
        Button("Rate", menu, game.RateEvent);
        Button("MoreApps", menu, game.AdmobScreen);
        Button("FreeAd", menu, manager.Nine_ScreenAD);
        Button("AppList", menu, manager.Nine_ShowApp);

        var select = carPanel.gameObject.AddComponent<UISelectCar>();
        select.star = Sprites("Star", carPanel, 5, "xuanche_7");
        select.level = Add<UISprite>("Level", carPanel);
        // The order matters to UISelectCar: labelHeart holds hearts before and after buying, and
        // carData holds master tank, auxiliary tank and speed.
        select.labelHeart = new[] { Add<UILabel>("Hearts", carPanel), Add<UILabel>("HeartsAfterBuy", carPanel) };
        select.labelGold = Add<UILabel>("Coins", carPanel);
        select.carData = new[] { Add<UISlider>("MasterTank", carPanel), Add<UISlider>("AuxiliaryTank", carPanel), Add<UISlider>("Speed", carPanel) };
        Button("Prev", carPanel, game.PreviouCar);
        Button("Next", carPanel, game.NextCar);
        UIButton play = Button("Play", carPanel, game.SelctCarToPlay);
        select.carLock = Button("Lock", carPanel, null);
        // Lock is moved onto Play's spot but one unit nearer in z (-1 against 0); Click sorts hits
        // by ascending z, so Lock takes the tap over Play whenever both boxes are enabled.
        select.carLock.transform.localPosition = play.transform.localPosition + new Vector3(0, 0, -1);
        select.btn_buyCar = Button("Buy", carPanel, game.Button_UnlockCar);
        // The price label is a child of the Buy button and sits at its position.
        select.labelBuyCar = Add<UILabel>("Price", select.btn_buyCar);
        Button("BuyLife", carPanel, game.buyLife);
        Button("Gold", carPanel, game.Button_SelectCar_Gold);
        Button("Share", carPanel, game.Button_SelectCar_Share);
        Button("Back", carPanel, game.Button_SelectCar_Back);
        Button("BuyCoins", carPanel, manager.Btn_Nina);

        Button("Revive", over, game.buyrevive);
        Button("Home", over, game.GameOverToMain);
        var noMoney = Hidden(Add<UILabel>("NoMoneyTip", over));
        noMoney.text = "Not enough coins";
        // The manager keeps the tween, which fades the hidden label from 1 to 0 over 2 s once
        // played.
        manager.Nomoneytip = Fade(noMoney, 1, 0, 2);
        manager._num = Add<UILabel>("Countdown", quitDialog);
        manager.quitButton = Button("Quit", quitDialog, game.quit).transform;
        Button("Cancel", quitDialog, game.canclequit);

        // The car index 0–4 selects each car's row in Car's tables; objs holds, in order, the
        // camera, road 1, road 2, sound and traffic.
        game.cars = new Transform[5];
        for (int i = 0; i < 5; i++) game.cars[i] = Car(i);
        // Road 2 is placed 4000 m ahead, so its section starts where road 1 ends.
        game.objs = new[] { Camera(), Road(1, 0), Road(2, 4000), Sound(), Traffic() };
    }

    static Transform Car(int i)
    {
        // Cars line up 6 m apart in x (car0 at 0, car4 at 24), near the Garage rig's height of 50.
        var car = Make("car" + i, null, 6 * i, 49.58f, 8);
        car.transform.localEulerAngles = new Vector3(0, -90, 10);
        car.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        car.tag = "Player";
        car.layer = 8;
        var box = car.AddComponent<BoxCollider>();
        box.isTrigger = true;
        // The trigger box starts disabled; CarControl.OnTriggerEnter can only fire once the box is
        // enabled.
        box.enabled = false;
        box.size = new Vector3(1, 1, 2);
        var control = car.AddComponent<CarControl>();
        // Row i sets the car's stats; for car 2 that is 5 master and 6 auxiliary tanks (50 s and
        // 60 s of fuel), a speed scale of 0.72–1.40 and a maxspeed of 220, so its top speed is 308
        // km/h.
        int[] master = { 2, 3, 5, 7, 9 }, auxiliary = { 4, 5, 6, 7, 9 };
        float[] max = { 1.32f, 1.385f, 1.40f, 1.53f, 1.58f }, min = { 0.52f, 0.585f, 0.72f, 0.785f, 0.83f };
        control.master_oilboxnum = master[i];
        control.auxiliary_oilboxnum = auxiliary[i];
        control.maxSpeedscale = max[i];
        control.minSpeedScale = min[i];
        control.maxspeed = 180 + 20 * i;
        car.AddComponent<powerEnger>();
        var body = Make("Body", car.transform);
        body.tag = "Carbody";
        control._Carbody = body.transform;
        car.AddComponent<objaphlachange>().obj = body;
        control.peoplebody = Make("Driver", car.transform).transform;
        // The driver leans between -8 and +8 degrees about z, back and forth once per second, from
        // the first frame.
        var lean = Tween<TweenRotation>(control.peoplebody, UITweener.Style.PingPong);
        lean.from = new Vector3(0, 0, -8);
        lean.to = new Vector3(0, 0, 8);
        control.Playerbody = Make("Playerbody", car.transform);
        control._effect_n2o = Make("N2O", car.transform);
        control._effect_speedline = Make("SpeedLine", car.transform);
        // Program reads this Renderer's material texture offset while the speed line shows.
        control._effect_speedline.AddComponent<Renderer>();
        control._effect_speedline.AddComponent<texiao>();
        // All three start inactive; StartSpeedUp activates N2O and the speed line.
        foreach (var off in new[] { control.Playerbody, control._effect_n2o, control._effect_speedline }) off.SetActive(false);
        return car.transform;
    }

    static BoxCollider Box(GameObject on, bool trigger, float x, float y, float z)
    {
        var box = on.AddComponent<BoxCollider>();
        box.isTrigger = trigger;
        box.size = new Vector3(x, y, z);
        return box;
    }

    /// <summary>The run's camera; the road check that moves the road sections follows with it.</summary>
    static Transform Camera()
    {
        var camera = Engine.Prefab("Main Camera");
        // This matches CarControl's near camera offset of (0, 3, -8).
        camera.transform.position = new Vector3(0, 3, -8);
        camera.AddComponent<Camera>().enabled = false;
        // The road check is a trigger 20×20×10 on a child of the camera, so it moves wherever the
        // camera is placed.
        var check = Make("RoadCheck", camera.transform);
        Box(check, true, 20, 20, 10);
        check.AddComponent<roadcreate>();
        return camera.transform;
    }

    /// <summary>A 4000 m road section centred on its position, its trigger near its entrance.</summary>
    static Transform Road(int n, float z)
    {
        var road = Engine.Prefab("GP_MOTO_Scene_" + n);
        road.transform.position = new Vector3(0, 0, z);
        // A section spans z ±2000 around its position, so the trigger at local -1900 lies 100 m
        // inside its entrance; for road 2 at 4000 that is z 2100.
        Box(Make("r" + n + "_col", road.transform, 0, 0, -1900), true, 40, 40, 20);
        return road.transform;
    }

    static Transform Sound()
    {
        var sound = Engine.Prefab("SoundControl");
        var control = sound.AddComponent<soundControl>();
        control.menu_background = new AudioClip("menu_background", 60);
        control.carWait = new AudioClip("carWait", 2);
        control.carSpeedUp = new AudioClip("carSpeedUp", 2);
        control.carHurt = new AudioClip("carHurt", 1);
        control.getOil = new AudioClip("getOil", 1);
        control.systemSpeedup = new AudioClip("systemSpeedup", 2);
        return sound.transform;
    }

    static Transform Traffic()
    {
        var traffic = Engine.Prefab("AICarManager");
        var produce = traffic.AddComponent<producedAICar>();
        produce.AIcars = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            // Tag AI is what CarControl's crash and close-pass checks look for; the solid box
            // meets the player's trigger box.
            var car = Engine.Prefab("AICar" + i);
            car.tag = "AI";
            car.layer = 9;
            Box(car, false, 1.2f, 2, 4);
            // Only the last of the eight cars, index 7, moves with specialMoveCar.
            if (i == 7) car.AddComponent<specialMoveCar>();
            produce.AIcars[i] = car;
        }
        produce.areaLeftRight = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // The two area triggers are told apart only by their tags, leftArea and rightArea.
            var area = Engine.Prefab(i == 0 ? "LeftArea" : "RightArea");
            area.tag = i == 0 ? "leftArea" : "rightArea";
            Box(area, true, 20, 10, 4);
            produce.areaLeftRight[i] = area;
        }
        return traffic.transform;
    }
}
