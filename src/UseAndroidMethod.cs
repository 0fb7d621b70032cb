/*
 * Static bridge from C# to the current Android activity. Each working method checks that it runs
 * on Android, fetches UnityPlayer's currentActivity and calls a Java method by name, passing the
 * interstitial argument where one is given. On any other platform these calls do nothing.
 */
using UnityEngine;
public class UseAndroidMethod
{
    /// <summary>
    /// These values match the android.view.Gravity constants of the same names.
    /// </summary>
    public const int TOP = 48;

    public const int BOTTOM = 80;

    public const int LEFT = 3;

    public const int CENTER_VERTICAL = 16;

    public const int RIGHT = 5;

    public const int FILL_VERTICAL = 112;

    public const int CENTER_HORIZONTAL = 1;
    public static UseAndroidMethod myuse;
    /// <summary>
    /// 广告接入API
    /// </summary>
    public static void DisplayInterstitial(int value)
    {
        // Only Android has a UnityPlayer class to call, so elsewhere the request is skipped
        // without error.
        if (Application.platform == RuntimePlatform.Android)
        {
            // A fresh class handle and activity reference are obtained on every call. The activity
            // must define a method with the exact name passed to Call, or the call fails at
            // runtime.
            AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("displayInterstitial", value);
        }
    }
    public static void HideBanner()
    {
    }

    public static void DisPlayBannerWithPosition(int PositionX, int PositionY)
    {
    }
    public static void Rate()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("Rate");
        }
    }
    public static string Getversion()
    {
        return null;
    }



    public static void ShowAppList()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("ShowAppList");
        }
    }

    public static void BuyCoins()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = (AndroidJavaObject)cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("BuyCoins");
        }
    }
    public static void Nine_mob()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            // Nine_mob and Nine_ShowAPP call Java methods named NineAD and NineList, not their own
            // C# names.
            jo.Call("NineAD");
        }
    }
    public static void Nine_ShowAPP()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("NineList");
        }
    }
}
