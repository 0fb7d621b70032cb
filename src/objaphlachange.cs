using UnityEngine;

public class objaphlachange : MonoBehaviour {
	public GameObject obj;
	public float _intervaltime = 0.25f;//一次持续时间
	public float _totaltime = 5;//总持续时间

	private float time = 0;
	private float alltime = 0;
	private bool _isflash = false;
	float initialIntervalTime;

	void Start () {
		initialIntervalTime = _intervaltime;
	}
	
	void Update ()
	{
		if (_isflash && gameObject.activeSelf && gameObject.GetComponent<CarControl>().Mylife != 0 && informationsave.MyinformationSave.isGameStart)
		{
            // Layer collision between 8 and 9 is a global physics setting, so it stays ignored
            // until the flash finishes or is cut short.
            Physics.IgnoreLayerCollision(8, 9, true);
            alltime += Time.deltaTime;
			//闪烁效果时间累加
			time += Time.deltaTime;
			//闪烁效果逐渐变化
			_intervaltime = Mathf.Lerp (_intervaltime, 0, 0.2f*Time.deltaTime);
			//重复时间
			float phase = time % (_intervaltime * 2);
			// Frames where phase equals _intervaltime exactly match neither branch, so obj keeps its
			// previous state for that frame.
			if (phase < _intervaltime)
			{
				obj.SetActive (false);
			}
			if (phase > _intervaltime)
			{
				obj.SetActive (true);
			}
			//当闪烁效果累加达到总持续时间时,停止闪烁
			if (alltime >= _totaltime)
			{
                Physics.IgnoreLayerCollision(8, 9, false);
                obj.SetActive (true);
				_isflash = false;
				alltime = 0;
				time = 0;
				_intervaltime = initialIntervalTime;
			}
		}
		else
		{
			Physics.IgnoreLayerCollision(8, 9, false);
			_isflash = false;
			alltime = 0;
			time = 0;
			_intervaltime = initialIntervalTime;
			obj.SetActive (true);
		}
	}

	/// <summary>
	/// Private and never called here, so the flash can only be started through a message by name.
	/// </summary>
	private void CarFlash(bool isflash)
	{
		//改变状态
		_isflash = isflash;
	}
}
