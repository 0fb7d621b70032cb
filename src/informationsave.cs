using UnityEngine;

/// <summary>
/// The save and the run flags. Coins and bought cars are kept in PlayerPrefs, so a restart keeps
/// them; a new save has 0 coins and car 0 bought.
/// </summary>
public class informationsave : MonoBehaviour
{
    public static informationsave MyinformationSave = null;

    public bool isGameStart = false;
    public bool isPause = false;
    public bool isSwitchCamera = false;
    //每辆车是否购买，1为已购买
    public int[] Car_isbuyindex = new int[5];

    void Awake()
    {
        MyinformationSave = this;
        for (int i = 0; i < Car_isbuyindex.Length; i++)
        {
            Car_isbuyindex[i] = PlayerPrefs.GetInt("Car_isbuy" + i, i == 0 ? 1 : 0);
        }
    }

    public int LoadMoney()
    {
        return PlayerPrefs.GetInt("Money", 0);
    }

    //加减金币并保存，负数为花费
    public void SaveMoney(int money)
    {
        PlayerPrefs.SetInt("Money", LoadMoney() + money);
        PlayerPrefs.Save();
    }

    //保存已购买的车辆
    public void buy(int carindex, int money)
    {
        Car_isbuyindex[carindex] = 1;
        PlayerPrefs.SetInt("Car_isbuy" + carindex, 1);
        PlayerPrefs.Save();
    }
}
