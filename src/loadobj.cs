/*
 * Runs the game's loading, menu and session flow. At start it spawns the objs prefabs one per
 * frame while filling a progress slider. Once the static IsresetSuccess flag is set, Update does
 * menu work every frame: it fades the loading panel, eases this object toward the chosen car and
 * applies any pending reset. UI handlers for selecting, starting, dying, game over, pausing and
 * quitting swap PanelArr panels and write shared flags on informationsave.MyinformationSave. Cars
 * return to fixed per-index stats and showroom slots 6 units apart in x, and SelectCar_UI's
 * targets match those slots.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;


public class loadobj : MonoBehaviour
{
    /// <summary>
    /// Prefabs spawned in array order by resetsence. The flag that starts the menu is raised at the
    /// last entry, so order decides what exists when the menu begins.
    /// </summary>
    public Transform[] objs = new Transform[6];
    /// <summary>
    /// Panels are used by fixed index: 0 while playing, 1 faded out after loading, 2 the menu, 3
    /// the one holding UISelectCar, 4 after the player dies and 5 the quit countdown.
    /// </summary>
    public UIPanel[] PanelArr = new UIPanel[3];
    /// <summary>
    /// Loading bar, set to (i + 1) / objs.Length. With six prefabs, the fourth spawn sets it to
    /// 4/6, about 0.67.
    /// </summary>
    public UISlider pp;
    /// <summary>
    /// Set by resetsence at the last prefab. Nothing in this class clears it, so once true the menu
    /// block in Update runs on every frame.
    /// </summary>
    public static bool IsresetSuccess = false;
    public Transform selectCar;
    public static Transform _finalycar;
    /// <summary>
    /// Index into cars and Car_isbuyindex. PreviouCar and NextCar keep it between 0 and 4.
    /// </summary>
    public int carindex = 0;
    public Transform _maincamera;
    public Transform _cameracenter;

    public Material UItex;
    /// <summary>
    /// Shared by the Escape key and the pause button. GamePause acts only while it is true, and
    /// GamePause_Btn only while it is false.
    /// </summary>
    public static bool isesc = false;
    /// <summary>
    /// While true, Update runs the quit countdown every frame and further Escape presses are
    /// ignored. Only canclequit sets it back to false.
    /// </summary>
    public bool isquit = false;
    /// <summary>
    /// Seconds counted by myGameQuit. Only canclequit resets it, so the countdown restarts from 3
    /// only after a cancel.
    /// </summary>
    private float time_quit;
    /// <summary>
    /// The five selectable cars. Methods index them 0 to 4 directly and fetch CarControl from each,
    /// so every slot must be filled.
    /// </summary>
    public Transform[] cars = new Transform[5];

    /// <summary>
    /// Raised by GameOverToMain and consumed on the next Update by resetDate, so a reset happens
    /// once per return to the menu.
    /// </summary>
    public bool isreset = false;
    /// <summary>
    /// Counter for life purchases, capped at 5 by buyLife and set back to 1 by both reset methods.
    /// </summary>
    public int CarLife = 1;  //车辆复活次数


    public static loadobj myloadobj = null;

    private void Start()
    {
        myloadobj = this;
        isquit = false;
        // Loading runs as a coroutine so the progress bar can redraw between spawns.
        StartCoroutine(resetsence());
        logSystemLanguage();
        // Keeps the device screen from dimming during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        UseAndroidMethod.DisplayInterstitial(0);
     
    }
    private void logSystemLanguage()
    {
        Debug.Log(Application.systemLanguage);
    }
    private void Update()
    {
        // While no game is running, each car's peoplebody rotation tween is rewound every frame.
        // Only the first slot is checked for null.
        if (informationsave.MyinformationSave.isGameStart == false)
        {
            if (cars[0] != null)
            {
                for (int i = 0; i < cars.Length; i++)
                {
                    cars[i].GetComponent<CarControl>().peoplebody.GetComponent<TweenRotation>().ResetToBeginning();
                }
            }
        }

        // After loading, this block runs every frame. It replays the loading panel's fade, hooks
        // stoploadui to hide that panel when the fade ends, keeps the menu active, eases toward
        // the chosen car and applies any pending reset.
        if (IsresetSuccess)
        {
            if (_maincamera == null)
            {
                // The camera is found by the name Unity gives an instantiated copy, so this works
                // only once that copy exists.
                _maincamera = GameObject.Find("Main Camera(Clone)").transform;
            }
            PanelArr[1].GetComponent<TweenAlpha>().Play();
            EventDelegate.Add(PanelArr[1].GetComponent<TweenAlpha>().onFinished, new EventDelegate.Callback(stoploadui));
            PanelArr[2].gameObject.SetActive(true);
            SelectCar_UI();
            resetDate();
        }
        // If the pause button already set isesc, toggling it makes it false here, and GamePause
        // then returns without changing the pause state.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if(isquit == true) return;
            isesc = !isesc;

            //退出游戏时显示广告
            UseAndroidMethod.DisplayInterstitial(3);
            isquit = true;
            GamePause();
            print("esc =========================");
        }
        if (isquit)
        {
            myGameQuit();
        }
    }
    /// <summary>
    /// Counts time_quit up and shows a whole-number countdown from 3. The quit button stays grey
    /// and unclickable until the count reaches 0. For example, at 1.4 s num is 1.6, which "f0"
    /// shows as "2".
    /// </summary>
    private void myGameQuit()
    {
        // This adds the fixed-step length, which timeScale does not change, so the countdown keeps
        // moving while GamePause holds timeScale at 0.
        time_quit += Time.fixedDeltaTime;
        PanelArr[5].gameObject.SetActive(true);
        float num = Mathf.Clamp(3 - time_quit,0,3);
        UImanger.myuimanger._num.text = num.ToString("f0");
        if (num > 0)
        {
            UImanger.myuimanger.quitButton.GetComponentInChildren<UISprite>().color = new Color(0.23f, 0.23f, 0.23f, 1);
            UImanger.myuimanger.quitButton.GetComponent<BoxCollider>().enabled = false;
            
        }
        else
        {
            UImanger.myuimanger.quitButton.GetComponentInChildren<UISprite>().color = Color.white;
            // Clearing the label hides the digit once the button is usable.
            UImanger.myuimanger._num.text = null;
            UImanger.myuimanger.quitButton.GetComponent<BoxCollider>().enabled = true;
        }
    }

    public void quit()
    {
        Application.Quit();
    }
    /// <summary>
    /// Undoes the Escape path: it restores timeScale and the pause flag, rewinds the countdown and
    /// hides the quit panel, so the next Escape starts again from 3.
    /// </summary>
    public void canclequit()
    {
        isesc = false;
        Time.timeScale = 1;
        time_quit = 0;
        print(time_quit);
        informationsave.MyinformationSave.isPause = false;
        isquit = false;
        PanelArr[5].gameObject.SetActive(false);
       
    }

    private void stoploadui()
    {
        PanelArr[1].transform.gameObject.SetActive(false);
    }
    /// <summary>
    /// Yielding each instantiated object, an ordinary object to Unity, waits one frame per spawn.
    /// The flag is raised just before the last spawn. With six prefabs it flips at i = 5, when the
    /// bar reads 6/6.
    /// </summary>
    private IEnumerator resetsence()
    {

        for (int i = 0; i < objs.Length; i++)
        {
            pp.value = (i + 1f) / objs.Length;
            if (i >= objs.Length - 1)
            {
                IsresetSuccess = true;
            }
             yield return Instantiate(objs[i]);

        }
        soundControl.m_soundCountrol.playMenuBackgroundSound();
        // After loading, the menu music starts. The version check runs only when httptest's
        // mystring is at least 19 characters long.
        if (httptest.m_httptest.mystring.Length >= 19)
        {
            httptest.m_httptest.VerSionControl();
        }
        
    }
    /// <summary>
    /// Each call moves this object by the fraction 2·deltaTime of the gap toward (6·carindex, 50,
    /// 0). At 60 fps that is about 3.3% per frame, which gives an eased slide. Any index outside 0
    /// to 4 leaves it where it is.
    /// </summary>
    private void SelectCar_UI()
    {
        switch (carindex)
        {
            case 0:
                transform.position =
                    Vector3.Lerp(transform.position, new Vector3(0, 50, 0), 2f * Time.deltaTime);
                break;
            case 1:
                transform.position =
                    Vector3.Lerp(transform.position, new Vector3(6, 50, 0), 2f * Time.deltaTime);
                break;
            case 2:
                transform.position =
                    Vector3.Lerp(transform.position, new Vector3(12, 50, 0), 2f * Time.deltaTime);
                break;
            case 3:
                transform.position =
                    Vector3.Lerp(transform.position, new Vector3(18, 50, 0), 2f * Time.deltaTime);
                break;
            case 4:
                transform.position =
                    Vector3.Lerp(transform.position, new Vector3(24, 50, 0), 2f * Time.deltaTime);
                break;

        }
    }

    //开始按键
    public void Button_Main_Gamestart()
    {
        // Opens the car-select panel over the fading menu. A Car_isbuyindex value of 1 picks the
        // unlocked view, and anything else passes carindex to lockCar.
        PanelArr[3].gameObject.SetActive(true);
        PanelArr[2].GetComponent<TweenAlpha>().PlayForward();
        if (informationsave.MyinformationSave.Car_isbuyindex[carindex] == 1)
        {
            PanelArr[3].GetComponent<UISelectCar>().unlockCar();
        }
        else
        {
            PanelArr[3].GetComponent<UISelectCar>().lockCar(carindex);
        }

        PanelArr[3].GetComponent<UISelectCar>().refreshHeart(cars[carindex].GetComponent<CarControl>().Mylife);
        PanelArr[3].GetComponent<UISelectCar>().refreshGold(informationsave.MyinformationSave.LoadMoney());
        PanelArr[3].GetComponent<UISelectCar>().refreshCarData(cars[carindex], carindex);

    }
    //上一个车
    public void PreviouCar()
    {
        // Stops at 0, so pressing at the first car only refreshes the same car's panel.
        if (carindex > 0)
        {
            carindex--;
        }
        GetComponent<SpinWithMouse>().speed = 0;
        if (informationsave.MyinformationSave.Car_isbuyindex[carindex] == 1)
        {
            PanelArr[3].GetComponent<UISelectCar>().unlockCar();
        }
        else
        {
            PanelArr[3].GetComponent<UISelectCar>().lockCar(carindex);
        }
        PanelArr[3].GetComponent<UISelectCar>().refreshHeart(cars[carindex].GetComponent<CarControl>().Mylife);
        PanelArr[3].GetComponent<UISelectCar>().refreshCarData(cars[carindex], carindex);
        // Puts the newly shown car back at the showroom angle the reset methods use.
        cars[carindex].localEulerAngles = new Vector3(0, -90, 10);
    }
    //下一个车
    public void NextCar()
    {
        // The literal 4 is the last slot of cars.
        if (carindex < 4)
        {
            carindex++;
        }
        GetComponent<SpinWithMouse>().speed = 0;
        if (informationsave.MyinformationSave.Car_isbuyindex[carindex] == 1)
        {
            PanelArr[3].GetComponent<UISelectCar>().unlockCar();
        }
        else
        {
            PanelArr[3].GetComponent<UISelectCar>().lockCar(carindex);
        }
        PanelArr[3].GetComponent<UISelectCar>().refreshHeart(cars[carindex].GetComponent<CarControl>().Mylife);
        PanelArr[3].GetComponent<UISelectCar>().refreshCarData(cars[carindex], carindex);
        cars[carindex].localEulerAngles = new Vector3(0, -90, 10);
    }


    //开始游戏
    public void SelctCarToPlay()
    {
        
        PanelArr[0].gameObject.SetActive(true);
        PanelArr[0].alpha = 1;
        PanelArr[3].gameObject.SetActive(false);

        #region 生产车辆
        // selectCar is set only here, and SaveDate and buyrevive read it, so those need a game to
        // have started.
        selectCar = cars[carindex];
        for (int i = 0; i < cars.Length; i++)
        {
            if (i != carindex)
            {
                // Cars not chosen drop back to one life and are hidden. Lives bought for all cars
                // therefore stay only on the chosen one.
                cars[i].GetComponent<CarControl>().Mylife = 1;
                cars[i].gameObject.SetActive(false);
            }
            else
            {
                // The chosen car moves to the origin at scale 1.3 (the showroom uses 1.2). Its
                // collider, off in the showroom, is turned back on.
                cars[i].transform.position = Vector3.zero;
                cars[i].localEulerAngles = Vector3.zero;
                cars[i].GetComponent<BoxCollider>().enabled = true;
                cars[i].transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
                cars[i].GetComponent<CarControl>().Playerbody.SetActive(true);
            }

            
        }
        // This stops Update's tween rewinding and lets powerEnger start tracking lanes.
        informationsave.MyinformationSave.isGameStart = true;
        _maincamera.GetComponent<Camera>().enabled = true;
        #endregion


        #region 初始化对战车辆
        producedAICar.getInstance().startGame();
        #endregion

        cars[carindex].GetComponent<CarControl>().AcrossACCReset();
    }

    //结束游戏到主界面
    public void GameOverToMain()
    {
        // Reverses SelctCarToPlay: it hides the game panels, shows car select and returns all cars
        // with colliders off. isreset makes the next Update destroy AI cars and reset the chosen
        // car and the road.
        cars[carindex].GetComponent<CarControl>().AcrossACCReset();
        _maincamera.GetComponent<Camera>().enabled = false;
        informationsave.MyinformationSave.isGameStart = false;
        PanelArr[4].gameObject.SetActive(false);
        PanelArr[0].alpha = 0;
        PanelArr[3].gameObject.SetActive(true);
        PanelArr[5].gameObject.SetActive(false);
        isreset = true;
        selectCar = null;
        for (int i = 0; i < cars.Length; i++)
        {
            cars[i].gameObject.SetActive(true);
            cars[i].GetComponent<BoxCollider>().enabled = false;
        }

    }
    //玩家购买生命
    public void buyLife()
    {
        // CarLife rises before the ownership and 25000-coin checks, so it counts presses, not
        // purchases. Starting from 1, four presses reach the cap.
        if (CarLife < 5)
        {
            CarLife++;
            if (informationsave.MyinformationSave.Car_isbuyindex[carindex] == 1)
            {
                if (informationsave.MyinformationSave.LoadMoney() >= 25000)
                {
                    informationsave.MyinformationSave.SaveMoney(-25000);
                    PanelArr[3].GetComponent<UISelectCar>().refreshGold(informationsave.MyinformationSave.LoadMoney());
                    // A purchase adds a life to all five cars. The select panel shows the total
                    // for carindex.
                    for (int i = 0; i < 5; i++)
                    {
                        cars[i].GetComponent<CarControl>().Mylife++;
                    }
                    PanelArr[3].GetComponent<UISelectCar>().refreshHeart(cars[carindex].GetComponent<CarControl>().Mylife);
                }
            }

        }
    }
    //复活
    public void buyrevive()
    {
        // Costs 50000 coins and sets Isbuylife on selectCar. With fewer coins, UImanger shows its
        // no-money message.
        if (informationsave.MyinformationSave.LoadMoney() >= 50000)
        {
            informationsave.MyinformationSave.SaveMoney(-50000);
            selectCar.GetComponent<CarControl>().Isbuylife = true;
        }
        else
        { 
            //金币数不足
            UImanger.myuimanger.Nomoney();
        }
    }
    //玩家死亡
    public void PLayUIToOverUI()
    {
        // Coins are saved through the chosen car before the play panel is swapped for the
        // game-over panel.
        cars[carindex].GetComponent<CarControl>().peoplebody.GetComponent<TweenRotation>().ResetToBeginning();
        SaveDate();
        PanelArr[0].gameObject.SetActive(false);
        PanelArr[4].gameObject.SetActive(true);
    }
    //重置时候重置每辆车
    private void resetCarpos(int i)
    {
        // Returns one car to its fresh state and its showroom slot. Its stat table repeats in
        // ResetCarPosition, so a change to a car's stats must be made in both switches.
        CarLife = 1;
        //每次结束游戏，从新开始，就可以继续弹出广告
        UImanger._isDisplayInterstitial = false;

        producedAICar.getInstance().endingSpecialTime();
        cars[i].GetComponent<CarControl>()._Carbody.localPosition = Vector3.zero;
        cars[i].GetComponent<CarControl>().Resettime();
        cars[i].GetComponent<CarControl>().isboth = false;
        cars[i].GetComponent<CarControl>().Mylife = 1;
        cars[i].GetComponent<CarControl>().Isdead = false;
        cars[i].GetComponent<CarControl>()._shijian = 0;
        cars[i].GetComponent<CarControl>().timeforUI = 0;
        cars[i].GetComponent<CarControl>().gametime = 0;
        cars[i].GetComponent<CarControl>().olisetup();
        cars[i].GetComponent<CarControl>().runedDisntance = 0;
        cars[i].GetComponent<CarControl>()._speedup_times = 1;
        cars[i].GetComponent<CarControl>()._effect_n2o.SetActive(false);
        cars[i].GetComponent<CarControl>()._effect_speedline.SetActive(false);
        cars[i].GetComponent<CarControl>().temporarypos = Vector3.zero;
        cars[i].GetComponent<CarControl>().runscore = 0;
        cars[i].GetComponent<CarControl>().temporaryscoreforUI = 0;
        cars[i].GetComponent<CarControl>()._dangerousCargold = 0;
        cars[i].GetComponent<CarControl>().isboth = false;
        cars[i].GetComponent<CarControl>().peoplebody.GetComponent<TweenRotation>().ResetToBeginning();
        cars[i].GetComponent<CarControl>().Playerbody.SetActive(false);
        cars[i].GetComponent<CarControl>().specialCount = 1;
        cars[i].GetComponent<CarControl>().currentspeedscale = 0;

        // Stats rise with the index. Car 0 has boxes 2/4 and a speed scale from 0.52 to 1.32, and
        // car 4 has 9/9 and 0.83 to 1.58.
        switch (i)
        {
            case 0:
			cars[0].GetComponent<CarControl>().master_oilboxnum = 2;
			cars[0].GetComponent<CarControl>().auxiliary_oilboxnum = 4;
            cars[0].GetComponent<CarControl>().maxSpeedscale = 1.32f;
			cars[0].GetComponent<CarControl>().minSpeedScale = 0.52f;
                break;
            case 1:
			cars[1].GetComponent<CarControl>().master_oilboxnum = 3;
			cars[1].GetComponent<CarControl>().auxiliary_oilboxnum = 5;
            cars[1].GetComponent<CarControl>().maxSpeedscale = 1.385f;
			cars[1].GetComponent<CarControl>().minSpeedScale = 0.585f;
                break;
            case 2:
			cars[2].GetComponent<CarControl>().master_oilboxnum = 5;
			cars[2].GetComponent<CarControl>().auxiliary_oilboxnum = 6;
            cars[2].GetComponent<CarControl>().maxSpeedscale = 1.40f;
			cars[2].GetComponent<CarControl>().minSpeedScale = 0.72f;
                break;
            case 3:
			cars[3].GetComponent<CarControl>().master_oilboxnum = 7;
			cars[3].GetComponent<CarControl>().auxiliary_oilboxnum = 7;
            cars[3].GetComponent<CarControl>().maxSpeedscale = 1.53f;
			cars[3].GetComponent<CarControl>().minSpeedScale = 0.785f;
                break;
            case 4:
			cars[4].GetComponent<CarControl>().master_oilboxnum = 9;
			cars[4].GetComponent<CarControl>().auxiliary_oilboxnum = 9;
            cars[4].GetComponent<CarControl>().maxSpeedscale = 1.58f;
			cars[4].GetComponent<CarControl>().minSpeedScale = 0.83f;
                break;
        }

        #region 重置车辆位置
        // Showroom slot x = 6·i. Car 3 sits at x 18, which is SelectCar_UI's target for index 3.
        cars[i].position = new Vector3((6 * i), 49.58f, 8f);
        cars[i].localEulerAngles = new Vector3(0, -90, 10);
        cars[i].localScale = new Vector3(1.2f, 1.2f, 1.2f);
        // GetComponentsInChildren includes the root itself. Every transform tagged Carbody has its
        // local rotation set to zero.
        Transform[] headbodytrans = cars[i].GetComponentsInChildren<Transform>();

        foreach (var headone in headbodytrans)
        {
            if (headone.tag == "Carbody")
            {
                headone.transform.localEulerAngles = Vector3.zero;
            }
        }
        #endregion

        // The panel shows carindex's lives, whichever car i was reset.
        PanelArr[3].GetComponent<UISelectCar>().refreshHeart(cars[carindex].GetComponent<CarControl>().Mylife);
        PanelArr[3].GetComponent<UISelectCar>().refreshGold(informationsave.MyinformationSave.LoadMoney());

    
    }

    /// <summary>
    /// The same reset as resetCarpos, applied to every car in one loop, with the panel refreshed on
    /// each pass. Unlike resetCarpos, it leaves _Carbody.localPosition as it is.
    /// </summary>
    private void ResetCarPosition()
    {
        CarLife = 1;  
        producedAICar.getInstance().endingSpecialTime();
        UImanger._isDisplayInterstitial = false;
        for (int i = 0; i < cars.Length; i++)
        {
            cars[i].GetComponent<CarControl>().Resettime();
            cars[i].GetComponent<CarControl>().isboth = false;
            cars[i].GetComponent<CarControl>().Mylife = 1;
            cars[i].GetComponent<CarControl>().Isdead = false;
            cars[i].GetComponent<CarControl>()._shijian = 0;
            cars[i].GetComponent<CarControl>().timeforUI = 0;
            cars[i].GetComponent<CarControl>().gametime = 0;
            cars[i].GetComponent<CarControl>().olisetup();
            cars[i].GetComponent<CarControl>().runedDisntance = 0;
            cars[i].GetComponent<CarControl>()._speedup_times = 1;
            cars[i].GetComponent<CarControl>()._effect_n2o.SetActive(false);
            cars[i].GetComponent<CarControl>()._effect_speedline.SetActive(false);
            cars[i].GetComponent<CarControl>().temporarypos = Vector3.zero;
            cars[i].GetComponent<CarControl>().runscore = 0;
            cars[i].GetComponent<CarControl>().temporaryscoreforUI = 0;
            cars[i].GetComponent<CarControl>()._dangerousCargold = 0;
            cars[i].GetComponent<CarControl>().isboth = false;
            cars[i].GetComponent<CarControl>().specialCount = 1;
            cars[i].GetComponent<CarControl>().peoplebody.GetComponent<TweenRotation>().ResetToBeginning();
            cars[i].GetComponent<CarControl>().Playerbody.SetActive(false);
            cars[i].GetComponent<CarControl>().currentspeedscale = 0;

            switch (i)
            {
                case 0:
				cars[0].GetComponent<CarControl>().master_oilboxnum = 2;
				cars[0].GetComponent<CarControl>().auxiliary_oilboxnum = 4;
                cars[0].GetComponent<CarControl>().maxSpeedscale = 1.32f;
				cars[0].GetComponent<CarControl>().minSpeedScale = 0.52f;
                    break;
                case 1:
				cars[1].GetComponent<CarControl>().master_oilboxnum = 3;
				cars[1].GetComponent<CarControl>().auxiliary_oilboxnum = 5;
                cars[1].GetComponent<CarControl>().maxSpeedscale = 1.385f;
				cars[1].GetComponent<CarControl>().minSpeedScale = 0.585f;
                    break;
                case 2:
				cars[2].GetComponent<CarControl>().master_oilboxnum = 5;
				cars[2].GetComponent<CarControl>().auxiliary_oilboxnum = 6;
                cars[2].GetComponent<CarControl>().maxSpeedscale = 1.40f;
				cars[2].GetComponent<CarControl>().minSpeedScale = 0.72f;
                    break;
                case 3:
				cars[3].GetComponent<CarControl>().master_oilboxnum = 7;
				cars[3].GetComponent<CarControl>().auxiliary_oilboxnum = 7;
                cars[3].GetComponent<CarControl>().maxSpeedscale = 1.53f;
				cars[3].GetComponent<CarControl>().minSpeedScale = 0.785f;
                    break;
                case 4:
				cars[4].GetComponent<CarControl>().master_oilboxnum = 9;
				cars[4].GetComponent<CarControl>().auxiliary_oilboxnum = 9;
                cars[4].GetComponent<CarControl>().maxSpeedscale = 1.58f;
				cars[4].GetComponent<CarControl>().minSpeedScale = 0.83f;
                    break;
            }

            cars[i].position = new Vector3((6 * i), 49.58f, 8f);
            cars[i].localEulerAngles = new Vector3(0, -90, 10);
            cars[i].localScale = new Vector3(1.2f, 1.2f, 1.2f);
            Transform[] headbodytrans = cars[i].GetComponentsInChildren<Transform>();

            foreach (var headone in headbodytrans)
            {
                if (headone.tag == "Carbody")
                {
                    headone.transform.localEulerAngles = Vector3.zero;
                }
            }

            PanelArr[3].GetComponent<UISelectCar>().refreshHeart(cars[carindex].GetComponent<CarControl>().Mylife);
            PanelArr[3].GetComponent<UISelectCar>().refreshGold(informationsave.MyinformationSave.LoadMoney());
        }

    
    }
    /// <summary>
    /// Called every frame after loading but acts only while isreset is set. AI cars are destroyed
    /// before the chosen car and the road are reset.
    /// </summary>
    private void resetDate()
    {
        if (isreset)
        {
            producedAICar.getInstance().destroyAll();
            resetCarpos(carindex);
            roadcreate.myroadcreate.ResetRoadPosition();
            isreset = false;
        }
    }
    //游戏暂停
    public void GamePause()
    {
        // Acts only after Escape has set isesc. Pausing sets timeScale to 0 and stops both engine
        // sounds, and resuming only restores timeScale.
        if (isesc == false) return;
        informationsave.MyinformationSave.isPause = !informationsave.MyinformationSave.isPause;
        if (informationsave.MyinformationSave.isPause == true)
        {
            Time.timeScale = 0;
            print("pause");

            //让两个引擎声音播放停止，当重新开始时，声音又重新播放
            soundControl.m_soundCountrol.closedCarWaitSound();
            soundControl.m_soundCountrol.closedCarSpeedUpSound();
        }
        else if (informationsave.MyinformationSave.isPause == false)
        {
            print("start");
            Time.timeScale = 1;
        }

    }

    /// <summary>
    /// 用户玩游戏过程中，按暂停键时可以显示广告
    /// </summary>
    public void GamePause_Btn()
    {
        // Pause button version. It does nothing while Escape's quit flow holds isesc, and it sets
        // isesc itself while paused. An Escape press during a button pause turns isesc false and
        // does not resume.
        if (isesc == true) return;
        informationsave.MyinformationSave.isPause = !informationsave.MyinformationSave.isPause;
        if (informationsave.MyinformationSave.isPause == true)
        {
            //表示快要游戏退出界面
            isesc = true;
            UseAndroidMethod.DisplayInterstitial(1);
            
            Time.timeScale = 0;
            print("pause");

            //让两个引擎声音播放停止，当重新开始时，声音又重新播放
            soundControl.m_soundCountrol.closedCarWaitSound();
            soundControl.m_soundCountrol.closedCarSpeedUpSound();
        }
        else if (informationsave.MyinformationSave.isPause == false)
        {
            print("start");
            Time.timeScale = 1;
            isesc = false;
        }

    }

	//相机切换
	public void SwitchCamera()
	{
		informationsave.MyinformationSave.isSwitchCamera = !informationsave.MyinformationSave.isSwitchCamera;
	}

    //保存存档，在每次游戏结束进入结束界面的时候保存收到的金币
    public void SaveDate()
    {
        // Needs selectCar from SelctCarToPlay, and GameOverToMain clears it afterward.
        selectCar.GetComponent<CarControl>().SaveDate();
    }
    public void AdmobScreen()
    {
        UseAndroidMethod.ShowAppList();
    }
    public void RateEvent()
    {
        UseAndroidMethod.Rate();
    }
    //返回
    public void Button_SelectCar_Back() 
    {
        PanelArr[3].gameObject.SetActive(false);
        PanelArr[2].GetComponent<TweenAlpha>().PlayReverse();
    }
    //分享
    public void Button_SelectCar_Share() 
    {
        // Does the same as Back: it hides car select and reverses the menu fade.
        PanelArr[3].gameObject.SetActive(false);
        PanelArr[2].GetComponent<TweenAlpha>().PlayReverse();
    }
    //推广分享
    public void Button_SelectCar_Gold() 
    {
        // Adds 100000 coins on every press, with no condition.
        informationsave.MyinformationSave.SaveMoney(100000);
        PanelArr[3].GetComponent<UISelectCar>().refreshGold(informationsave.MyinformationSave.LoadMoney());
    }
    //解锁车辆
    public void Button_UnlockCar() 
    {
        // Price by carindex; car 2 costs 100000. The purchase is recorded and the panel turned to
        // unlocked only when the balance covers it.
        int buymoney = 0;
        switch (carindex)
	    {
	        case 0:
              buymoney = 1000;
              break;
            case 1:
              buymoney = 20000;
              break;
            case 2:
              buymoney = 100000;
              break;
            case 3:
              buymoney = 500000;
              break;
            case 4:
              buymoney = 1500000;
              break;
        }
        if (informationsave.MyinformationSave.LoadMoney() >= buymoney)
        {
            informationsave.MyinformationSave.SaveMoney(-buymoney);
            informationsave.MyinformationSave.buy(carindex,buymoney);
            PanelArr[3].GetComponent<UISelectCar>().refreshGold(informationsave.MyinformationSave.LoadMoney());
            PanelArr[3].GetComponent<UISelectCar>().unlockCar();
        }
    }
}
