using UnityEngine;

public class screen : MonoBehaviour
{

		public float _screenheight, _screenwidth;

		bool runOnlyOnce;

		private float a;
		private float b;

		public float asyscale, currentasyscale;

		public float RatioHeight = 800f;//纵向分辨率
		public float RatioWidth = 480f;//横向分辨率

		void Start ()
		{
				//runs only one time

				runOnlyOnce = false; 
				_screenheight = Screen.height;
				_screenwidth = Screen.width; 
				currentasyscale = _screenheight / _screenwidth;

				float targetRatio = RatioHeight / RatioWidth;
				// Design ratio over screen ratio: 800/480 ≈ 1.667, a 1920x1080 portrait screen
				// gives 1.778, so panels narrow to 0.94.
				asyscale = targetRatio / currentasyscale;

		}
	

		// Update is called once per frame
		void Update ()
		{
		

				if (runOnlyOnce == false) {
						for (int i = 0; i < loadobj.myloadobj.PanelArr.Length; i++) {
								loadobj.myloadobj.PanelArr [i].gameObject.transform.localScale = new Vector3 (transform.localScale.x * asyscale, transform.localScale.y, 1);
								// Set only inside the loop, so with no panels this runs again
								// every frame.
								runOnlyOnce = true;
						}
				}
		}
}
