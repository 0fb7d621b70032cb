/*
 * Shows a splash sprite while the next scene loads in the background. Start launches the fade
 * coroutine and begins an asynchronous load with activation held back. The coroutine raises the
 * sprite's alpha in 0.1 steps, pauses, lowers it again, and then releases the load, so the scene
 * switches only after the fade-out.
 */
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
        // Yielding a plain number waits one frame before the fade starts.
        yield return 10;
        bool fadingIn = true;
        float The_Alpha = 0;
        while (fadingIn)
        {
            float waited = 0;
            // Each step waits about 0.1 s of accumulated frame time, so alpha climbs from 0 past 1
            // in roughly a second.
            while(waited < 0.1f)
            {
                yield return 0;
                waited += Time.deltaTime;
            }
            

            The_Alpha += 0.1f;
            
            splash.color = new Color(1, 1, 1, The_Alpha);
            if (The_Alpha > 1)
            {
                fadingIn = false;
            }
        }
        
        
        yield return new WaitForSeconds(0.5f);
        bool fadingOut = true;
        float The_Alpha_two = 1f;
        while (fadingOut)
        {
            float waited_two = 0;
            while (waited_two < 0.1f)
            {
                yield return 0;
                waited_two += Time.deltaTime;
            }
            

            The_Alpha_two -= 0.1f;
            
            splash.color = new Color(1, 1, 1, The_Alpha_two);
            if (The_Alpha_two < 0)
            {
                fadingOut = false;
            }
        }
        // Activation is allowed only after this short pause, so the new scene replaces this one
        // once the sprite has faded out.
        yield return new WaitForSeconds(0.25f);
        ao.allowSceneActivation = true;
    }
}
