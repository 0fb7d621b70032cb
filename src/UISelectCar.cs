/*
 * Fills the car-selection panel: the two heart labels from a life count, the gold label, three
 * stat sliders, five star sprites and a level sprite for the chosen car, and a lock overlay with
 * buy button and price. Each method only writes widgets from its arguments and keeps no state, so
 * showing another car takes refreshCarData plus lockCar or unlockCar.
 */
using UnityEngine;

public class UISelectCar : MonoBehaviour {
    public UISprite[] star;
    public UISprite level;
    public UILabel[] labelHeart;//飞车生命图标
    public UILabel labelGold;
    public UISlider[] carData;
    public UIButton carLock;
    public UIButton btn_buyCar;
    public UILabel labelBuyCar;
	void Start () {
	
	}
	
	void Update () {
	
	}
    /// <summary>
    /// 重新刷新显示生命值
    /// </summary>
    /// <param name="heartNum">实际的数量</param>
    public void refreshHeart(int heartNum)
    {
        // Below 5 the labels show the count and the next value, e.g. 3 gives "x3" and "x4". At
        // exactly 5 both read MAX, and any count above 5 leaves the labels unchanged.
        if (heartNum < 5)
        {
            this.labelHeart[0].text = "x" + heartNum;
            this.labelHeart[1].text = "x" + (heartNum + 1);
        }
        
        //当生命值到达5时，变显示MAX
        else if(heartNum == 5)
        {
            this.labelHeart[0].text = "MAX";
            this.labelHeart[1].text = "MAX";
        }
       
    }
    public void refreshGold(int goldNum)
    {
        this.labelGold.text = string.Empty + goldNum;
    }
    public void refreshCarData(Transform car,int carIndex)
    {
        // Oil-box counts are divided by 10 to fit the slider's 0 to 1 range, so a count of 6 shows
        // 0.6. The car must carry a CarControl component.
        this.carData[0].value = car.GetComponent<CarControl>().master_oilboxnum/10f;
        this.carData[1].value = car.GetComponent<CarControl>().auxiliary_oilboxnum/10f;
        // carIndex picks the third slider value and how many of the five stars use the filled
        // sprite, which is carIndex + 1 (index 2 gives three). Indices outside 0 to 4 leave the
        // third slider, stars and level sprite as they were.
        switch (carIndex)
        {
            case 0:
                this.carData[2].value = 0.2f;
                this.star[0].spriteName = "xuanche_7s";
                this.star[1].spriteName = "xuanche_7";
                this.star[2].spriteName = "xuanche_7";
                this.star[3].spriteName = "xuanche_7";
                this.star[4].spriteName = "xuanche_7";
                this.level.spriteName = "xuanche_6";
                break;
            case 1:
                this.carData[2].value = 0.3f;
                this.star[0].spriteName = "xuanche_7s";
                this.star[1].spriteName = "xuanche_7s";
                this.star[2].spriteName = "xuanche_7";
                this.star[3].spriteName = "xuanche_7";
                this.star[4].spriteName = "xuanche_7";
                this.level.spriteName = "xuanche_5";
                break;
            case 2:
                this.carData[2].value = 0.4f;
                this.star[0].spriteName = "xuanche_7s";
                this.star[1].spriteName = "xuanche_7s";
                this.star[2].spriteName = "xuanche_7s";
                this.star[3].spriteName = "xuanche_7";
                this.star[4].spriteName = "xuanche_7";
                this.level.spriteName = "xuanche_3";
                break;
            case 3:
                this.carData[2].value = 0.7f;
                this.star[0].spriteName = "xuanche_7s";
                this.star[1].spriteName = "xuanche_7s";
                this.star[2].spriteName = "xuanche_7s";
                this.star[3].spriteName = "xuanche_7s";
                this.star[4].spriteName = "xuanche_7";
                this.level.spriteName = "xuanche_4";
                break;
            case 4:
                this.carData[2].value = 0.8f;
                this.star[0].spriteName = "xuanche_7s";
                this.star[1].spriteName = "xuanche_7s";
                this.star[2].spriteName = "xuanche_7s";
                this.star[3].spriteName = "xuanche_7s";
                this.star[4].spriteName = "xuanche_7s";
                this.level.spriteName = "xuanche_2";
                break;

        }
        
    }
    public void lockCar(int carIndex)
    {        
        // Both lock widgets are shown before the price is set, and an index outside 0 to 4 keeps
        // whatever price text was shown before.
        this.carLock.gameObject.SetActive(true);
        this.btn_buyCar.gameObject.SetActive(true);
        switch (carIndex)
        {            
            case 0:
                this.labelBuyCar.text = "1000";
                break;
            case 1:
                this.labelBuyCar.text = "20000";
                break;
            case 2:
                this.labelBuyCar.text = "100000";
                break;
            case 3:
                this.labelBuyCar.text = "500000";
                break;
            case 4:
                this.labelBuyCar.text = "1500000";
                break;
        }
    }
    /// <summary>
    /// Hides the lock overlay and buy button; the price label keeps its last text.
    /// </summary>
    public void unlockCar()
    {
        this.carLock.gameObject.SetActive(false);
        this.btn_buyCar.gameObject.SetActive(false);
    }
}
