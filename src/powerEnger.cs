/*
 * Tracks which lane band this object's x position is in while a game runs. When it enters a
 * trigger tagged leftArea or rightArea, it has producedAICar spawn cars on that side, and it
 * destroys each zone object as it leaves. The static instance from Start lets other code call
 * getCarRoad.
 */
using UnityEngine;

public class powerEnger : MonoBehaviour
{
    public float distance;
    public float speed;
    private int count = 1;
    private int areaFlag;
    private int carRoad = 1;
    public static powerEnger m_powerEnger;

    void Start()
    {
        m_powerEnger = this;
    }
    void FixedUpdate()
    {
        if (informationsave.MyinformationSave.isGameStart)
        {
            carPositionX();
        }
    }

    //检测车辆的X轴数值
    void carPositionX()
    {
        // -5 < x < 0 gives 1, -10 < x < -5 gives 2 and x > 0 gives 3. Other values, such as
        // exactly 0 or below -10, keep the previous lane.
        if (transform.position.x < 0)
	    {
            if (transform.position.x > -5)
            { 
                carRoad = 1;
                return;
            }
	    }
        if (transform.position.x < -5)
        {
            if (transform.position.x > -10)
	        {
                carRoad = 2;
                return;
	        }
        }
        if (transform.position.x > 0)
        { 
            carRoad = 3;
        }
    }
    //给出车辆所在的路段
    public int getCarRoad()
    {
        return carRoad;
    }

    public static powerEnger getInstance()
    {
        return m_powerEnger;
    }

    void OnTriggerEnter(Collider other)
    {
        print("11111");
        //如果收到的贴图的Tag是左侧路段的
        if (other.tag == "leftArea")
        {
           
            #region 测试数据
            producedAICar.getInstance().isNewleftCar = true;
            producedAICar.getInstance().newCars();
            #endregion
        }
        //如果收到的贴图的Tag是右侧路段的
        if (other.tag == "rightArea")
        {
           
            #region 测试数据
            producedAICar.getInstance().isNewRightCar = true;
            producedAICar.getInstance().newCars();
            #endregion
        }
    }

    void OnTriggerExit(Collider other)
    {

        if (other.tag == "leftArea")
        {
            Destroy(other.gameObject);
        }
        if (other.tag == "rightArea")
        {
            Destroy(other.gameObject);
        }
    }
}
