/*
 * Checks startup from a fresh save: the splash fade and scene change, the garage's loading bar and
 * panels, panel scaling to the screen, and the update panel driven by a version text read from a
 * file URL.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : Play
{
    [Fact]
    public void SplashFadesThenTheGarageLoadsAndShowsTheMainMenu()
    {
        Start("Splash");
        UISprite splash = Widget<UISprite>("SplashImage");
        float brightest = 0;
        // The loop gives up at 600 frames; the splash must reach full alpha and fade to 0 before
        // the garage scene loads.
        while (Engine.scene == "Splash" && Engine.frameCount < 600)
        {
            brightest = Mathf.Max(brightest, splash.color.a);
            Frames(1);
        }
        Assert.Equal("Untitled", Engine.scene);
        Assert.True(brightest >= 1);
        Assert.True(splash.color.a <= 0);

        Frames(100);
        Assert.Equal(1, Garage.pp.value);
        Assert.False(Garage.PanelArr[1].gameObject.activeSelf);
        Assert.True(Garage.PanelArr[2].gameObject.activeSelf);
        Assert.Equal(1, Garage.PanelArr[2].alpha);
        Assert.False(Garage.PanelArr[3].gameObject.activeSelf);
        Assert.True(Sounds[0].isPlaying);
        Assert.Contains("displayInterstitial(0)", console.ToString());
    }

    [Fact]
    public void TheLoadingBarIsFullWhenTheLoadingPanelStartsToFade()
    {
        Start();
        Frames(1);
        TweenAlpha fade = Garage.PanelArr[1].GetComponent<TweenAlpha>();
        while (!fade.enabled && Engine.frameCount < 50) Frames(1);
        Assert.True(fade.enabled);
        Assert.Equal(1, Garage.pp.value);
    }

    [Fact]
    public void PanelsScaleToTheScreensAspectRatio()
    {
        Start();
        Frames(2);
        // 800/480 ≈ 1.667 over 1920/1080 ≈ 1.778 gives 0.9375 for every panel.
        float expected = (800f / 480f) / (1920f / 1080f);
        for (int i = 0; i < Garage.PanelArr.Length; i++) Assert.Equal(expected, Garage.PanelArr[i].transform.localScale.x, 4);
    }

    [Theory]
    [InlineData("The newest version is 2.0: update now", true)]
    [InlineData("The newest version is 1.0: you have it", false)]
    public void AVersionTextWithoutThisVersionOpensTheUpdatePanel(string text, bool opens)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, text);
        // The text naming 1.0 leaves the update panel closed and the one naming 2.0 opens it;
        // Close removes it.
        Start(url: "file://" + file);
        Frames(100);
        File.Delete(file);
        Assert.Equal(text, httptest.m_httptest.mystring);
        Assert.Equal(opens, Named("UpdatePanel") != null);
        if (!opens) return;
        Click("Close");
        Assert.Null(Named("UpdatePanel"));
    }
}
