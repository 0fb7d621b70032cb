using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour {
    public UISprite splash;
    AsyncOperation ao;
	// Use this for initialization
	void Start () {
        StartCoroutine(Show());
        ao = Application.LoadLevelAsync("Untitled");
        ao.allowSceneActivation = false;
	}

    IEnumerator Show()
    {
        yield return 10;
        bool isis = true;
        float The_Alpha = 0;
        while (isis)
        {
            float unTime = 00;
            while(unTime < 0.1f)
            {
                yield return 0;
                unTime += Time.deltaTime;
            }
            

            The_Alpha += 0.1f;
            
            splash.color = new Color(1, 1, 1, The_Alpha);
            if (The_Alpha > 1)
            {
                isis = false;
            }
        }
        
        
        yield return new WaitForSeconds(0.5f);
        bool isis_two = true;
        float The_Alpha_two = 1f;
        while (isis_two)
        {
            float unTime_two = 00;
            while (unTime_two < 0.1f)
            {
                yield return 0;
                unTime_two += Time.deltaTime;
            }
            

            The_Alpha_two -= 0.1f;
            
            splash.color = new Color(1, 1, 1, The_Alpha_two);
            if (The_Alpha_two < 0)
            {
                isis_two = false;
            }
        }
        yield return new WaitForSeconds(0.25f);
        ao.allowSceneActivation = true;
    }
}
