/*
 * Drives only the selected car during a run: each frame, a pending revive is handled before the
 * dead check, then speed, steering, the wrong-side bonus, fuel, the clock and the close-pass check
 * run in that order. The z before moving is passed to the close-pass check. Crashing into AI cars
 * costs lives; no lives or no fuel leads to GameOver, which stops the car and hands over to
 * loadobj's game-over UI after two seconds. LateUpdate puts the camera behind the car, and
 * SaveDate banks the run's coins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's car. Only the car that loadobj.myloadobj.selectCar names drives, while a run is on
/// and it is not dead: speed from the finger, steering from the tilt, fuel, score, the wrong-side
/// bonus, the boost, close passes and crashes.
/// </summary>
public class CarControl : MonoBehaviour
{
    //车辆参数
    public int master_oilboxnum = 2;
    public int auxiliary_oilboxnum = 4;
    public float maxSpeedscale = 1.32f;
    public float minSpeedScale = 0.52f;
    public float maxspeed = 180;   //速度比例为1时的最高速度 km/h

    //外观
    public Transform _Carbody;
    public Transform peoplebody;
    public GameObject Playerbody;
    public GameObject _effect_n2o;
    public GameObject _effect_speedline;

    //状态
    public int Mylife = 1;
    public bool Isdead = false;
    public bool Isbuylife = false;
    public bool isboth = false;
    public float currentspeedscale = 0;
    /// <summary>
    /// Speed multiplier: 1 normally, 1.5 while boosting; the value 1 also serves as the "not
    /// boosting" test.
    /// </summary>
    public float _speedup_times = 1;
    public float UI_speed;
    public float runedDisntance;
    public float runscore;
    public int _dangerousCargold;
    public bool isbackward = false;
    public int leftorrightfactor = 1;
    public Vector3 temporarypos;
    public float temporaryscoreforUI;
    public float masteroilvalueFORUI;
    public float auxiliaryoilvalueFORUI;
    public float gametime;
    public float timeforUI;
    /// <summary>
    /// Seconds the finger has been held down; cleared on release.
    /// </summary>
    public float _shijian;
    public int specialCount = 1;

    private const float speedChange = 0.5f;  //速度比例每秒变化
    private const float steerSpeed = 20f;     //倾斜1时每秒横移米数
    private const float roadHalfWidth = 8.7f;
    private const float dangerousDistance = 3f;
    private const float boostTime = 4f;
    private float accneutral;
    private bool isTouch = false;
    private bool isRevived = false;
    private int savedcoins = 0;
    /// <summary>
    /// AI cars already crashed into; passing them gives no coins.
    /// </summary>
    private List<GameObject> hitcars = new List<GameObject>();

    void Start()
    {
        olisetup();
    }

    void Update()
    {
        if (loadobj.myloadobj.selectCar != transform)
        {
            // Cars that aren't driven keep this at 0, so a newly selected car banks its coins from
            // zero.
            savedcoins = 0;
            return;
        }
        if (!informationsave.MyinformationSave.isGameStart) return;

        if (Isbuylife)
        {
            Revive();
        }
        if (Isdead) return;

        // Taken before Speed moves the car, so DangerousCar can see what was overtaken this frame.
        float lastz = transform.position.z;
        Speed();
        Steer();
        WrongSide();
        Oil();
        gametime += Time.deltaTime;
        DangerousCar(lastz);
    }

    //手指按下加速，抬起减速
    void Speed()
    {
        bool touch = Input.touchCount > 0;
        // Sounds play only when the touch state changes; a release also ends any boost.
        if (touch != isTouch)
        {
            isTouch = touch;
            if (touch)
            {
                soundControl.m_soundCountrol.screenClick();
            }
            else
            {
                soundControl.m_soundCountrol.screenNormal();
                EndSpeedUp();
            }
        }
        if (touch)
        {
            _shijian += Time.deltaTime;
            // The boost starts after 4 s of holding and only once per hold, because _speedup_times
            // is then 1.5 until release.
            if (_shijian >= boostTime && _speedup_times == 1)
            {
                StartSpeedUp();
            }
        }
        // The scale changes 0.5 per second, so car 0 goes from 0.52 to 1.32 in 1.6 s.
        currentspeedscale = Mathf.MoveTowards(currentspeedscale, touch ? maxSpeedscale : minSpeedScale, speedChange * Time.deltaTime);
        UI_speed = maxspeed * currentspeedscale * _speedup_times;
        // Dividing by 3.6 turns km/h into m/s: car 0 at 1.32 runs 237.6 km/h, that is 66 m/s, or
        // 99 m/s while boosting.
        float step = UI_speed / 3.6f * Time.deltaTime;
        transform.position += new Vector3(0, 0, step);
        runedDisntance += step;
        runscore += step;
    }

    //加速
    void StartSpeedUp()
    {
        _speedup_times = 1.5f;
        _effect_n2o.SetActive(true);
        _effect_speedline.SetActive(true);
        UImanger.myuimanger.isshow = true;
        soundControl.m_soundCountrol.playSystemSpeedUpSound();
        producedAICar.getInstance().startSpecialTime(specialCount);
        specialCount++;
    }

    void EndSpeedUp()
    {
        _shijian = 0;
        // Even without a boost the hold time is still cleared above.
        if (_speedup_times == 1) return;
        _speedup_times = 1;
        _effect_n2o.SetActive(false);
        _effect_speedline.SetActive(false);
        producedAICar.getInstance().endingSpecialTime();
    }

    //重力感应左右移动
    void Steer()
    {
        float tilt = Input.acceleration.x - accneutral;
        Vector3 pos = transform.position;
        // A tilt of 0.5 past neutral moves the car 10 m/s sideways, clamped to ±8.7 m.
        pos.x = Mathf.Clamp(pos.x + tilt * steerSpeed * Time.deltaTime, -roadHalfWidth, roadHalfWidth);
        transform.position = pos;
    }

    //逆行：中线左侧，得分加倍，回到右侧时计入总分
    void WrongSide()
    {
        bool backward = transform.position.x < 0;
        if (backward && !isbackward)
        {
            temporarypos = transform.position;
        }
        if (!backward && isbackward)
        {
            runscore += temporaryscoreforUI;
            temporaryscoreforUI = 0;
        }
        isbackward = backward;
        leftorrightfactor = backward ? 2 : 1;
        if (backward)
        {
            // The bonus is the straight distance from the crossing point, doubled: 30 m covered
            // gives 60, added to runscore only when the car returns to x ≥ 0.
            temporaryscoreforUI = Vector3.Distance(transform.position, temporarypos) * leftorrightfactor;
        }
    }

    //油量：每个油箱格可行驶10秒，先用主油箱
    void Oil()
    {
        if (masteroilvalueFORUI > 0)
        {
            // Each tank starts at 1 and drains over tanks × 10 seconds: car 0 has 20 s of master
            // fuel, then 40 s of auxiliary, and the run ends at 60 s.
            masteroilvalueFORUI = Mathf.Max(0, masteroilvalueFORUI - Time.deltaTime / (master_oilboxnum * 10f));
        }
        else
        {
            auxiliaryoilvalueFORUI = Mathf.Max(0, auxiliaryoilvalueFORUI - Time.deltaTime / (auxiliary_oilboxnum * 10f));
            if (auxiliaryoilvalueFORUI <= 0)
            {
                GameOver();
            }
        }
    }

    //擦身而过的车辆奖励金币
    void DangerousCar(float lastz)
    {
        foreach (GameObject aicar in GameObject.FindGameObjectsWithTag("AI"))
        {
            Vector3 pos = aicar.transform.position;
            // A pass counts when the AI car's z lies between last frame's and this frame's player
            // z (overtaken this frame) and it is within 3 m sideways; crashed cars are excluded.
            if (pos.z > lastz && pos.z <= transform.position.z && !hitcars.Contains(aicar)
                && Mathf.Abs(pos.x - transform.position.x) < dangerousDistance)
            {
                _dangerousCargold += 100;
                UImanger.myuimanger.DangerousCAR();
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Only AI cars count, and only during a live run.
        if (other.tag != "AI" || Isdead || !informationsave.MyinformationSave.isGameStart) return;
        hitcars.Add(other.gameObject);
        Mylife--;
        soundControl.m_soundCountrol.playCarHurtSound();
        if (Mylife > 0)
        {
            SendMessage("CarFlash", true);
        }
        else
        {
            GameOver();
        }
    }

    void GameOver()
    {
        Isdead = true;
        // Zeroing the speed scale before Isdead stops Update stops the car where it is.
        currentspeedscale = 0;
        UI_speed = 0;
        soundControl.m_soundCountrol.closedCarWaitSound();
        soundControl.m_soundCountrol.closedCarSpeedUpSound();
        UImanger.myuimanger.OverTipsUIShow();
        StartCoroutine(ShowOverUI());
    }

    IEnumerator ShowOverUI()
    {
        yield return new WaitForSeconds(2f);
        loadobj.myloadobj.PLayUIToOverUI();
    }

    //复活：UImanger看到Isbuylife一帧后再清除
    void Revive()
    {
        // The first call restores one life, full fuel and the HUD in place of the game-over panel,
        // and clears Isdead so this frame's run goes on; the next frame's call clears both flags.
        if (isRevived)
        {
            Isbuylife = false;
            isRevived = false;
            return;
        }
        isRevived = true;
        Mylife = 1;
        Isdead = false;
        olisetup();
        loadobj.myloadobj.PanelArr[4].gameObject.SetActive(false);
        loadobj.myloadobj.PanelArr[0].gameObject.SetActive(true);
        SendMessage("CarFlash", true);
    }

    //相机跟随
    void LateUpdate()
    {
        if (loadobj.myloadobj.selectCar != transform || !informationsave.MyinformationSave.isGameStart) return;
        // Near view (0, 3, -8), or a higher and farther (0, 12, -20) view after the camera switch.
        Vector3 offset = informationsave.MyinformationSave.isSwitchCamera ? new Vector3(0, 12, -20) : new Vector3(0, 3, -8);
        loadobj.myloadobj._maincamera.position = transform.position + offset;
    }

    //以当前倾斜为中立
    public void AcrossACCReset()
    {
        accneutral = Input.acceleration.x;
    }

    public void olisetup()
    {
        masteroilvalueFORUI = 1;
        auxiliaryoilvalueFORUI = 1;
    }

    public void Resettime()
    {
        gametime = 0;
        timeforUI = 0;
        _shijian = 0;
    }

    public string calculateTime()
    {
        int seconds = (int)gametime;
        // For example, 125.7 s truncates to 125 and shows as 02:05.
        return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
    }

    //保存本局金币：得分加危险车金币，复活后再结束只加上次保存后的部分
    public void SaveDate()
    {
        // Only the difference since the last save is added: ending at 1200 banks 1200, and ending
        // at 1700 after a revive banks 500 more.
        int coins = (int)runscore + _dangerousCargold;
        informationsave.MyinformationSave.SaveMoney(coins - savedcoins);
        savedcoins = coins;
    }
}
