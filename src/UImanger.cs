/*
 * Drives the in-race HUD from the player's car every frame and handles a few coin and ad
 * callbacks. Awake stores this instance in a static field for other code to reach. Update first
 * syncs the pause panel. Once the game has started, it picks up the selected car from loadobj on
 * one frame, and from the next frame on it copies oil, distance, score, speed and time into labels
 * and runs the gauge, warning, life and needle helpers. When the game is not running or the car's
 * Isbuylife flag is set, the car reference is dropped so it is fetched again, and the gauges are
 * cleared.
 */
using UnityEngine;
using System.Collections.Generic;
public class UImanger : MonoBehaviour
{


    public UIProgressBar _Master_oilbox;
    public UIProgressBar _auxiliary_oilbox;
    public UILabel _distanceShow;
    public UILabel _temporaryscore;
    public UILabel _score;
    public UILabel _dangerousCarjudgegold;
    public TweenPosition _overtipsUI;
    private Transform target;
    private CarControl carControl;

    public UISprite[] leftvalue_tex;
    public UISprite[] rightvalue_tex;

    public GameObject _backwardtips;
    public UITexture redtips;

    public UISprite[] sprite_lifes = new UISprite[5];
    private string[] textrueName = new string[] { "youxi_5", "youxi_6", "youxi_7", "youxi_8" };

    public GameObject pointer;

    public Transform UI_pause;
    public UILabel _gametime;

    public GameObject speedUptips;

    public UILabel SpeedValue;
    public GameObject[] oileffect;

    public GameObject goldUP;
    public GameObject rootobj;

    public TweenAlpha Nomoneytip;
    public UILabel _num;


    public Transform quitButton;
    public static bool _isDisplayInterstitial;
    #region  初始化数据
    private float _time;
    private bool ispeed;

    private UIPlayTween tw;
    public static UImanger myuimanger = null;
    void Awake()
    {
        myuimanger = this;
    }
    void Start()
    {
    }
    #endregion
    public bool isshow = false;

    void Update()
    {
        PauseUIshow();
        if (informationsave.MyinformationSave.isGameStart)
        {
            // Unity's object-to-bool check treats a null or destroyed Transform as false, so the
            // car and its CarControl are fetched again after the reset below clears target.
            if (target == false)
            {
                target = loadobj.myloadobj.selectCar;
                carControl = target.GetComponent<CarControl>();

            }

            else
            {
                _Master_oilbox.value = carControl.masteroilvalueFORUI;
                _auxiliary_oilbox.value = carControl.auxiliaryoilvalueFORUI;
                _distanceShow.text = carControl.runedDisntance.ToString("f0");
                _temporaryscore.text = "+ " + carControl.temporaryscoreforUI.ToString("F0");
                _score.text = carControl.runscore.ToString("f0");
                SpeedValue.text = carControl.UI_speed.ToString("f0");
                _gametime.text = carControl.calculateTime();
                // Any touch on screen counts as accelerating and drives the gauge fill and pointer
                // tween in UI_Machineprogress.
                if (Input.touchCount > 0)
                {
                    ispeed = true;

                }
                else
                {
                    ispeed = false;
                }

                UI_Machineprogress();
                BackWardtipsUI();
                lifeUIshow(carControl.Mylife);
                RedtipsShow();
                SpeedUpUIshow();
                EffectOil();
                SpeedValuePoint();


            }
        }
        if (!informationsave.MyinformationSave.isGameStart || carControl.Isbuylife)
        {
            target = null;
            _overtipsUI.ResetToBeginning();
            // Both arrays are indexed up to leftvalue_tex.Length, so rightvalue_tex needs at least
            // as many entries.
            for (int i = 0; i < leftvalue_tex.Length; i++)
            {
                leftvalue_tex[i].fillAmount = 0;
                rightvalue_tex[i].fillAmount = 0;
            }

        }

    }
    public void OverTipsUIShow()
    {
        _overtipsUI.PlayForward();
        // The static flag limits the interstitial to the first call, since nothing in this class
        // sets it back to false.
        if (!_isDisplayInterstitial)
        {
            _isDisplayInterstitial = true;
            UseAndroidMethod.DisplayInterstitial(2);
        }
    }
    void show()
    {
        print("aaaaa");
    }
    void UI_Machineprogress()
    {
        // The clamp runs before this frame's step, so _time can end a frame slightly outside 0 to
        // 4 and is pulled back on the next frame.
        _time = Mathf.Clamp(_time, 0, 4);
        if (ispeed)
        {
            _time += Time.deltaTime;
            pointer.GetComponent<UITweener>().Play(true);
        }
        else
        {
            _time -= Time.deltaTime;
            pointer.GetComponent<UITweener>().Play(false);
        }
        // Mathf.Lerp clamps its t to 0 to 1, so the four segments fill one after another as _time
        // rises: at 2.5 they read 1, 1, 0.5 and 0. The right side mirrors the left, and both
        // arrays need four entries.
        leftvalue_tex[0].fillAmount = Mathf.Lerp(0, 1, _time);
        leftvalue_tex[1].fillAmount = Mathf.Lerp(0, 1, _time - 1);
        leftvalue_tex[2].fillAmount = Mathf.Lerp(0, 1, _time - 2);
        leftvalue_tex[3].fillAmount = Mathf.Lerp(0, 1, _time - 3);

        rightvalue_tex[0].fillAmount = leftvalue_tex[0].fillAmount;
        rightvalue_tex[1].fillAmount = leftvalue_tex[1].fillAmount;
        rightvalue_tex[2].fillAmount = leftvalue_tex[2].fillAmount;
        rightvalue_tex[3].fillAmount = leftvalue_tex[3].fillAmount;
    }
    /// <summary>
    /// 倒车tips的显示
    /// </summary>
    void BackWardtipsUI()
    {
        if (carControl.isbackward)
        {
            _backwardtips.GetComponent<UIPlayTween>().Play(true);
        }
        else
        {
            _backwardtips.GetComponent<UIPlayTween>().Play(false);
        }
    }
    /// <summary>
    /// 血量UI显示
    /// </summary>
    /// <param name="num">car脚本中的生命值</param>
    void lifeUIshow(int num)
    {
        // The first num sprites use "xuanche_20" and the rest use "xuanche_20s"; with five sprites
        // and num 3, that gives three and two.
        for (int i = 0; i < sprite_lifes.Length; i++)
        {
            if (i < num)
                sprite_lifes[i].spriteName = "xuanche_20";
            else
                sprite_lifes[i].spriteName = "xuanche_20s";
        }
    }


    //碰到氧气的UI Tips
    void RedtipsShow()
    {
        if (carControl.leftorrightfactor == 1)
        {
            redtips.alpha = 0;
        }
        else
        {
            // Lerp(0, 1, dt) equals dt for frame times under one second, so alpha grows by frame
            // time and the tint fades in over about a second while leftorrightfactor is not 1.
            redtips.alpha += Mathf.Lerp(0, 1, Time.deltaTime);

        }
    }

    void PauseUIshow()
    {
        // Runs every frame whether or not a race is on. The pause tween plays forward only while
        // paused and not quitting, and plays back otherwise.
        if (informationsave.MyinformationSave.isPause == true && !loadobj.myloadobj.isquit)
        {
            UI_pause.GetComponent<UIPlayTween>().Play(true);
        }
        else
        {
            UI_pause.GetComponent<UIPlayTween>().Play(false);
        }
    }

    void SpeedUpUIshow()
    {
        if (isshow)
        {
            speedUptips.GetComponent<UIPlayTween>().Play(true);
            // isshow is public and is set from outside this class. The tween's finish callback
            // runs stop, which clears isshow so the tips reset to their start on the next frame.
            EventDelegate.Add(speedUptips.GetComponent<UIPlayTween>().onFinished, stop);
        }
        else
        {
            speedUptips.GetComponent<TweenPosition>().ResetToBeginning();
            speedUptips.GetComponent<TweenAlpha>().ResetToBeginning();
        }
    }
    public void stop()
    {
        isshow = false;
    }

    void EffectOil()
    {
        // SetActive is called only when the wanted effect is inactive, so the pair switches once
        // when the main oil bar empties or refills.
        if (_Master_oilbox.value > 0)
        {
            if (!oileffect[0].activeSelf)
            {
                oileffect[0].SetActive(true);
                oileffect[1].SetActive(false);
            }
        }
        else
        {
            if (!oileffect[1].activeSelf)
            {
                oileffect[0].SetActive(false);
                oileffect[1].SetActive(true);
            }
        }
    }


    #region 获取危险车金币
    private static Dictionary<string, int> bd = new Dictionary<string, int>();
    public void DangerousCAR()
    {
        GameObject temp = GameObject.Instantiate(goldUP, goldUP.transform.position, Quaternion.identity);
        // Reparenting keeps the world transform, so the local position and scale are set
        // afterwards to place the copy at rootobj's origin at unit scale.
        temp.transform.parent = rootobj.transform;
        temp.transform.localPosition = Vector3.zero;
        temp.transform.localScale = Vector3.one;
    }
    public void Nomoney()
    {
        // Resetting first restarts the tip from its beginning even if it is still playing.
        Nomoneytip.ResetToBeginning();
        Nomoneytip.Play();
    }
    /// <summary>
    /// 设置速度表的资源旋转角度
    /// </summary>
    void SpeedValuePoint()
    {
        // The needle angle falls from 143 degrees at standstill by 160 times the speed ratio. With
        // maxspeed 180 and speed 150, the ratio is 0.5 and the angle is 63.
        float speedRatio = carControl.UI_speed / (carControl.maxspeed + 120);

        pointer.transform.localEulerAngles = new Vector3(0, 0, 143 - 160 * speedRatio);

    }

    #endregion
    public void AppDownCallBack()
    {
        // Passes 100000 to SaveMoney and then shows the stored total from LoadMoney on the
        // car-selection panel held in PanelArr[3].
        informationsave.MyinformationSave.SaveMoney(100000);
        loadobj.myloadobj.PanelArr[3].GetComponent<UISelectCar>().refreshGold(informationsave.MyinformationSave.LoadMoney());

    }

    public void Btn_Nina()
    {
        UseAndroidMethod.BuyCoins();
    }
    public void Nine_CallBack(string value)
    {
        // Only the string "1" grants coins, passing 20000 to SaveMoney and refreshing the panel;
        // any other value is ignored.
        switch (value)
        {
            case "1":
                informationsave.MyinformationSave.SaveMoney(20000);
                loadobj.myloadobj.PanelArr[3].GetComponent<UISelectCar>().refreshGold(informationsave.MyinformationSave.LoadMoney());
                break;
            default:
                break;
        }
    }
    public void Nine_ScreenAD()
    {
        UseAndroidMethod.Nine_mob();
    }
    public void Nine_ShowApp()
    {
        UseAndroidMethod.Nine_ShowAPP();
    }
}
