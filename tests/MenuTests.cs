/*
 * Plays the Main_Menu scene and checks level locks, panel navigation, truck choice and purchase,
 * exit, house ads and rewarded videos. Several tests call Start more than once, and prefs set
 * earlier in the test remain, so each Start rebuilds the menu from the stored values. Level
 * numbers are 1-based while LevelsArray and LockImages are 0-based, so level n uses index n - 1.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Tells whether a level's button can be pressed. For example, level 3 reads LevelsArray[2].
    /// </summary>
    static bool Open(int level)
    {
        return Obj("LevelsArray[" + (level - 1) + "]").GetComponent<Button>().interactable;
    }

    [Fact]
    public void LevelsOpenUpToTheLastLevelStartedOrByTheirPref()
    {
        Start();
        Assert.True(Open(1));
        // Pressing a locked level's button is refused and the menu stays loaded.
        Assert.Contains("LevelsArray[1] is not interactable", Run("MenuScript.Level_Btns 2"));
        Assert.Equal("Main_Menu", Application.loadedLevelName);

        PlayerPrefs.SetInt("Level_No", 3);
        Start();
        Assert.True(Open(3));
        Assert.False(Obj("LockImages[2]").activeSelf);
        Assert.False(Open(4));

        // Levels_Unlockd still reads 3 after Level_No drops to 1, so levels 1 to 3 stay open.
        // Level_6 opens level 6 alone while level 5 stays locked.
        PlayerPrefs.SetInt("Level_No", 1);
        PlayerPrefs.SetInt("Level_6", 1);
        Start();
        Assert.Equal(3, PlayerPrefs.GetInt("Levels_Unlockd"));
        Assert.True(Open(3));
        Assert.True(Open(6));
        Assert.False(Obj("LockImages[5]").activeSelf);
        Assert.False(Open(5));
    }

    [Fact]
    public void PanelsLeadFromTheMenuToTrucksToLevelsAndBack()
    {
        Start();
        Assert.Contains("AdMob interstitial shown", Run("MenuScript.play_btn"));
        Assert.True(Shown("truck_Selection"));
        Assert.False(Shown("menu_panal"));

        Run("MenuScript.next_btn");
        Assert.True(Shown("level_panal"));
        Assert.False(Shown("Ad_Panal"));
        // The level panel's ad is hidden at first and shown by 0.2 s.
        Run("wait 0.2");
        Assert.True(Shown("Ad_Panal"));

        Run("MenuScript.back");
        Assert.True(Shown("truck_Selection"));
        Assert.False(Shown("level_panal"));
        Run("MenuScript.back_from_truckSelection");
        Assert.True(Shown("menu_panal"));
        Assert.False(Shown("truck_Selection"));
    }

    [Fact]
    public void TruckChoiceStaysWithinTheThreeTrucksAndDrivesInTheLevel()
    {
        Start();
        Run("MenuScript.play_btn");
        // counter stays between 1 and 3: prev_truck is refused at truck 1, and next_truck is
        // refused once counter reaches 3.
        Assert.Contains("PrevBtn is not interactable", Run("MenuScript.prev_truck"));
        Run("MenuScript.next_truck");
        Assert.True(Shown("Truck2"));
        Assert.False(Shown("Truck1"));
        Assert.False(Obj("NextBtn").GetComponent<Button>().interactable);

        Run("MenuScript.next_truck");
        Assert.Contains("nextBtn is not interactable", Run("MenuScript.next_truck"));
        Assert.Equal(3, MenuScript.counter);

        // With truck3 owned, counter 3 activates jeep child 2 in the level.
        PlayerPrefs.SetInt("truck3", 1);
        Run("MenuScript.next_btn", "MenuScript.Level_Btns 1");
        Transform jeeps = Obj("main_jeep").transform;
        Assert.True(jeeps.GetChild(2).gameObject.activeSelf);
        Assert.False(jeeps.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void BuyingATruckTakesItsPriceAndTakesItOffSale()
    {
        PlayerPrefs.SetInt("score", 26000);
        Start();
        // The prices follow from the score. 26000 drops to 16000 for the second truck and to 1000
        // for the third, so they cost 10000 and 15000. A bought truck's price box and buy button
        // hide.
        Run("MenuScript.play_btn", "MenuScript.next_truck", "MenuScript.buy_clicked");
        Assert.Equal(16000, PlayerPrefs.GetInt("score"));
        Assert.False(Shown("Truck2PriceBox"));
        Assert.False(Shown("buyBtn2"));

        Run("MenuScript.next_truck");
        Assert.True(Shown("Truck3PriceBox"));
        Run("MenuScript.buy_clicked");
        Assert.Equal(1000, PlayerPrefs.GetInt("score"));
        Assert.Equal(1, PlayerPrefs.GetInt("truck3"));
        Assert.False(Shown("Truck3PriceBox"));
        Assert.False(Shown("buyBtn3"));
        Assert.True(Obj("NextBtn").GetComponent<Button>().interactable);

        // With the score at 1000, buy_clicked shows insufficent_box and leaves the score
        // unchanged. exit closes the box.
        Run("MenuScript.prev_truck", "MenuScript.buy_clicked");
        Assert.True(Shown("insufficent_box"));
        Assert.Equal(1000, PlayerPrefs.GetInt("score"));
        Run("MenuScript.exit");
        Assert.False(Shown("insufficent_box"));
    }

    [Fact]
    public void AnOpenLevelButtonLoadsItsLevel()
    {
        PlayerPrefs.SetInt("Level_No", 2);
        Start();
        // The loading panel shows at once, and GamePlay loads within 0.02 s with level 2 active.
        Script<MenuScript>().Level_Btns(2);
        Assert.True(Obj("loading_panal").activeSelf);
        Run("wait 0.02");
        Assert.Equal("GamePlay", Application.loadedLevelName);
        Assert.True(Obj("Levels[2]").activeSelf);
    }

    [Fact]
    public void EscapeAsksToExitAndYesQuitsWithThePrefsSaved()
    {
        Start();
        Assert.Contains("AdMob interstitial shown", Run("key Escape"));
        Assert.True(Shown("exitPanal"));
        Run("MenuScript.no");
        Assert.False(Shown("exitPanal"));

        // Escape and exit_btn both open the exit panel, and the house ad follows within 0.2 s. yes
        // quits and saves the prefs to PlayerPrefs.txt, including the score set just before.
        Run("MenuScript.exit_btn", "wait 0.2");
        Assert.True(Shown("exitPanal"));
        Assert.True(Shown("Ad_Panal"));
        PlayerPrefs.SetInt("score", 7);
        Run("MenuScript.yes");
        Assert.True(Engine.quit);
        Assert.Contains("score=7", File.ReadAllText("PlayerPrefs.txt"));
    }

    [Fact]
    public void HouseAdsAlternateAndOpenTheirLinks()
    {
        // BackToMenu makes the menu open with its house ad panel and banner.
        PlayerPrefs.SetInt("BackToMenu", 1);
        Start();
        Assert.True(Shown("Ad_Panal"));
        Assert.True(Shown("Ad_banner"));
        Run("MenuScript.adExit_Btn");
        Assert.False(Shown("Ad_Panal"));

        // Each exit_btn shows the next house ad in turn, ad_1 then ad_2.
        Run("MenuScript.exit_btn", "wait 0.2");
        Assert.True(Shown("ad_1"));
        Assert.False(Shown("ad_2"));
        Run("MenuScript.exit_btn", "wait 0.2");
        Assert.True(Shown("ad_2"));
        Assert.False(Shown("ad_1"));

        string links = Run("MenuScript.ad1", "MenuScript.ad2", "MenuScript.ad1_clicked", "MenuScript.ad2_clicked",
            "MenuScript.more_apps", "MenuScript.RateUs", "MenuScript.privacy_policy");
        Assert.Equal(7, Regex.Matches(links, "Opens link: https?://").Count);
    }

    [Fact]
    public void AWatchedVideoAddsAHundredToTheShownScore()
    {
        PlayerPrefs.SetInt("score", 50);
        Start();
        Assert.Equal("50", Text("score"));
        Assert.Contains("Unity Ads shown: rewardedVideo", Run("MenuScript.watchVideoRewarded"));
        // A watched rewarded video adds 100, so 50 becomes 150 in the score text.
        Assert.Equal("150", Text("score"));
    }

    [Fact]
    public void AWatchedVideoUnlocksItsLevelAndNoVideoNothing()
    {
        PlayerPrefs.SetInt("remove_ads", 1);
        Start();
        // With ads removed no video plays and level 4 stays locked. After ads are re-enabled and
        // the menu restarts, the video sets Level_4 and opens level 4.
        Run("MenuScript.LevelUnlock_watchVideo 4");
        Assert.False(Open(4));

        PlayerPrefs.SetInt("remove_ads", 0);
        Start();
        Assert.Contains("Unity Ads shown: rewardedVideo", Run("MenuScript.LevelUnlock_watchVideo 4"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level_4"));
        Assert.True(Open(4));
        Assert.False(Obj("LockImages[3]").activeSelf);
    }
}
