/*
 * Checks the garage's car panel from a fresh save: browsing cars, buying cars and lives, coins
 * from Gold and from store callbacks, and menu buttons that write calls to the captured console.
 * Calling CarPanel again restarts the game on the same save file, which is how the tests show that
 * purchases persist.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GarageTests : Play
{
    /// <summary>
    /// Lock, Buy and CarPanel are judged only by whether Named finds them.
    /// </summary>
    static bool Shown(string name) => Named(name) != null;

    [Fact]
    public void TheCarPanelShowsEachCarWhilePrevAndNextBrowse()
    {
        // A fresh save shows one life, no coins and car 0 unlocked.
        CarPanel();
        Assert.Equal("x1", Text("Hearts"));
        Assert.Equal("x2", Text("HeartsAfterBuy"));
        Assert.Equal("0", Text("Coins"));
        Assert.Equal(0.2f, Widget<UISlider>("MasterTank").value, 3);
        Assert.Equal(0.4f, Widget<UISlider>("AuxiliaryTank").value, 3);
        Assert.Equal("xuanche_6", Widget<UISprite>("Level").spriteName);
        Assert.False(Shown("Lock"));

        Click("Next");
        Frames(240);
        Assert.Equal(1, Garage.carindex);
        Assert.Equal(6, Garage.transform.position.x, 1);
        Assert.True(Shown("Lock"));
        Assert.Equal("20000", Text("Price"));
        Assert.Equal(new[] { "xuanche_7s", "xuanche_7s", "xuanche_7" }, Enumerable.Range(0, 3).Select(i => Widget<UISprite>("Star" + i).spriteName));
        Assert.Equal(0.5f, Widget<UISlider>("AuxiliaryTank").value, 3);

        // Five Nexts from car 1 stop at index 4, and five Prevs stop at 0, so browsing clamps
        // instead of wrapping.
        for (int i = 0; i < 5; i++) Click("Next");
        Assert.Equal(4, Garage.carindex);
        Assert.Equal("1500000", Text("Price"));
        for (int i = 0; i < 5; i++) Click("Prev");
        Assert.Equal(0, Garage.carindex);

        // Back and Share both leave for the main menu, PanelArr[2] fully shown, within 70 frames,
        // and Start comes back.
        foreach (string back in new[] { "Back", "Share" })
        {
            Click(back);
            Frames(70);
            Assert.False(Shown("CarPanel"));
            Assert.Equal(1, Garage.PanelArr[2].alpha);
            Click("Start");
            Frames(70);
            Assert.True(Shown("CarPanel"));
            Assert.Equal(0, Garage.PanelArr[2].alpha);
        }
    }

    [Fact]
    public void BuyingACarTakesItsPriceUnlocksItAndSurvivesARestart()
    {
        CarPanel();
        Click("Gold");
        Click("Next");
        // Car 1 costs 20000, so the 100000 from Gold leaves 80000.
        Click("Buy");
        Assert.Equal(80000, Saved.LoadMoney());
        Assert.Equal("80000", Text("Coins"));
        Assert.False(Shown("Lock"));
        Assert.False(Shown("Buy"));

        // Restarting on the same save keeps the coins and car 1 unlocked, and Play then starts
        // with that car.
        CarPanel();
        Assert.Equal(80000, Saved.LoadMoney());
        Click("Next");
        Assert.False(Shown("Lock"));
        Run();
        Assert.True(Saved.isGameStart);
        Assert.Equal(Garage.cars[1], Garage.selectCar);
    }

    [Fact]
    public void WithTooFewCoinsBuyChangesNothingAndALockedCarCannotBePlayed()
    {
        CarPanel();
        Click("Next");
        // With 0 coins, Buy leaves the purchase flag at 0 and Play refuses the locked car.
        Click("Buy");
        Assert.Equal(0, Saved.LoadMoney());
        Assert.Equal(0, Saved.Car_isbuyindex[1]);
        Assert.True(Shown("Lock"));
        Run();
        Assert.False(Saved.isGameStart);
        Assert.True(Shown("CarPanel"));
    }

    [Fact]
    public void BuyingLivesAddsOneToEveryCarUpToMax()
    {
        CarPanel();
        // With 0 coins, BuyLife does nothing.
        Click("BuyLife");
        Assert.Equal(1, Car.Mylife);
        Assert.Equal("x1", Text("Hearts"));

        CarPanel();
        Click("Gold");
        Click("BuyLife");
        // One life costs 25000, taking 100000 to 75000, and is added to every car, not only the
        // shown one.
        Assert.Equal(75000, Saved.LoadMoney());
        Assert.All(Garage.cars, c => Assert.Equal(2, c.GetComponent<CarControl>().Mylife));
        Assert.Equal("x2", Text("Hearts"));
        Click("Gold");
        // Four more bring the lives to 5, where the label reads MAX instead of a count.
        for (int i = 0; i < 4; i++) Click("BuyLife");
        Assert.Equal(5, Car.Mylife);
        Assert.Equal("MAX", Text("Hearts"));
    }

    [Fact]
    public void FreeCoinsComeFromGoldAndFromTheStoreOnlyWhenItSaysPaid()
    {
        CarPanel();
        Click("Gold");
        Assert.Equal(100000, Saved.LoadMoney());
        // BuyCoins only writes its call; coins arrive through Nine_CallBack with "1" (20000) and
        // AppDownCallBack (100000), while "0" pays nothing.
        Click("BuyCoins");
        Frames(10);
        Assert.Contains("currentActivity.BuyCoins()", console.ToString());
        Assert.Equal(100000, Saved.LoadMoney());

        GameObject manager = Named("UImanger");
        manager.SendMessage("Nine_CallBack", "0");
        Assert.Equal(100000, Saved.LoadMoney());
        manager.SendMessage("Nine_CallBack", "1");
        Assert.Equal(120000, Saved.LoadMoney());
        manager.SendMessage("AppDownCallBack");
        Assert.Equal(220000, Saved.LoadMoney());
        Assert.Equal("220000", Text("Coins"));
    }

    [Fact]
    public void TheMenuButtonsReachTheAndroidStandIn()
    {
        CarPanel();
        foreach (string button in new[] { "Rate", "MoreApps", "FreeAd", "AppList" }) Click(button);
        string said = console.ToString();
        foreach (string call in new[] { "Rate()", "ShowAppList()", "NineAD()", "NineList()" }) Assert.Contains(call, said);
    }
}
