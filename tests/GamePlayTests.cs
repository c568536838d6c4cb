/*
 * Plays the GamePlay scene and checks panels, timers, fill bars and prefs after timed waits and
 * trigger commands. Most tests begin with Drive, which sets Level_No, starts GamePlay, waits 2.1 s
 * for the objective panel and closes it, so timing counts from the start of play. Prefs persist
 * across Drive calls within a test, because only Play's constructor clears them.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : Play
{
    /// <summary>
    /// Reads the 0 to 1 fill fraction of the named UI Image. Both parking bar images are checked
    /// through it.
    /// </summary>
    static float Fill(string image)
    {
        return Obj(image).GetComponent<Image>().fillAmount;
    }

    [Fact]
    public void ALevelSetsUpTheChosenJeepThenShowsItsObjective()
    {
        // The truck counter is 1-based while jeep children are 0-based. Counter 2 activates child
        // 1 and leaves child 0 off.
        MenuScript.counter = 2;
        PlayerPrefs.SetInt("Level_No", 3);
        Start("GamePlay");
        Transform jeeps = Obj("main_jeep").transform;
        Assert.True(jeeps.GetChild(1).gameObject.activeSelf);
        Assert.False(jeeps.GetChild(0).gameObject.activeSelf);
        Assert.False(Obj("Horn").GetComponent<AudioSource>().enabled);
        Assert.True(Shown("Levels[3]"));
        Assert.False(Shown("Levels[1]"));
        Assert.StartsWith("Drive Jeep care fully", Text("objective"));
        // Level numbers index Levels and Truck_Position directly, so level 3 uses element 3 in
        // both.
        Assert.Equal(Obj("Truck_Position[3]").transform.position, Obj("Player_Truck").transform.position);

        // One second in, the banner has shown and the countdown reads 199. The objective panel
        // appears only after another second and holds time at 0.001 until Ok_btn restores 1.
        Assert.Contains("AdMob banner shown", Run("wait 1"));
        Assert.Equal("199", Text("txt"));
        Assert.False(Shown("ObjectivePanal"));
        Run("wait 1");
        Assert.True(Shown("ObjectivePanal"));
        Assert.Equal(0.001f, Time.timeScale);

        Run("GamePlayScript.Ok_btn");
        Assert.False(Shown("ObjectivePanal"));
        Assert.True(Shown("GamePlayPanal"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheTimerRunningOutFailsTheLevel()
    {
        // Drive has already waited 2.1 s. After 57 more the level 10 timer reads 1, and one
        // further second fails the level.
        Drive(10);
        Run("wait 57");
        Assert.Equal("1", Text("txt"));
        Assert.False(Shown("LevelFailPanal"));
        Run("wait 1");
        Assert.True(Shown("LevelFailPanal"));
    }

    [Fact]
    public void PauseResumeRestartAndHome()
    {
        Drive(2);
        // Pausing also shows the house ad panel, mutes the AudioListener and sets BackToMenu,
        // which makes the menu reached by home_btn open its ad panel.
        Run("GamePlayScript.paused_btn");
        Assert.True(Shown("LevelPausedPanal"));
        Assert.False(Shown("GamePlayPanal"));
        Assert.True(Shown("Ad_Panal"));
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("BackToMenu"));

        Run("GamePlayScript.resume_btn");
        Assert.False(Shown("LevelPausedPanal"));
        Assert.True(Shown("GamePlayPanal"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, AudioListener.volume);

        GameObject before = Obj("GamePlayScript");
        // Restart reloads the scene, so a new GamePlayScript object exists and level 2 is shown
        // again.
        Run("GamePlayScript.restart_btn");
        Assert.NotSame(before, Obj("GamePlayScript"));
        Assert.True(Shown("Levels[2]"));

        Run("GamePlayScript.home_btn");
        Assert.Equal("Main_Menu", Application.loadedLevelName);
        Assert.True(Shown("Ad_Panal"));
        Assert.True(Shown("Ad_banner"));
    }

    [Fact]
    public void ParkingFillsTheBarThenCompletesTheLevel()
    {
        Drive(2);
        Run("enter LevelWin");
        Assert.True(Shown("ParkingBar"));
        // At 1 s the bar is near half full, so a fill takes about two seconds. After 2.1 s the bar
        // and trigger hide, and 2 s later the complete panel shows with score 500 and the rate
        // prompt.
        Run("wait 1");
        Assert.InRange(Fill("InnerParking"), 0.4f, 0.6f);
        Assert.Equal(Fill("InnerParking"), Fill("parking_p_image"));

        Run("wait 1.1");
        Assert.False(Shown("ParkingBar"));
        Assert.False(Shown("parkingTrggrt"));
        Assert.False(Shown("LevelCompletePanal"));
        Run("wait 2");
        Assert.True(Shown("LevelCompletePanal"));
        Assert.Equal(500, PlayerPrefs.GetInt("score"));
        Assert.True(Shown("RatePanal"));
    }

    [Fact]
    public void LeavingTheWinHitTriggerEmptiesTheBar()
    {
        Drive(1);
        Run("enter LevelWin", "wait 0.5", "exit LevelWin");
        Assert.True(Fill("InnerParking") > 0f);
        // Leaving LevelWin keeps the partial fill. Only exiting WinHit zeroes both images and
        // hides the bar.
        Run("exit WinHit");
        Assert.Equal(0f, Fill("InnerParking"));
        Assert.Equal(0f, Fill("parking_p_image"));
        Assert.False(Shown("ParkingBar"));
    }

    [Fact]
    public void FailHitWaterAndAFallenLoadFailTheLevel()
    {
        Drive(1);
        Run("enter FailHit");
        Assert.True(Shown("LevelFailPanal"));

        Drive(1);
        // Water hides the gameplay panel at once and fails the level a second later.
        Run("enter water", "exit water");
        Assert.False(Shown("GamePlayPanal"));
        Assert.False(Shown("LevelFailPanal"));
        Run("wait 1");
        Assert.True(Shown("LevelFailPanal"));

        Drive(1);
        Run("hit water");
        Assert.True(Shown("Hitted"));
        Run("wait 2");
        Assert.False(Shown("Hitted"));
        Assert.True(Shown("LevelFailPanal"));

        Drive(1);
        // Hitting earth shows a two-second warning. About one second after that, time is nearly
        // stopped and the level fails.
        Run("hit earth");
        Assert.True(Shown("Warnig_text"));
        Run("wait 2");
        Assert.False(Shown("Warnig_text"));
        Assert.False(Shown("LevelFailPanal"));
        Run("wait 1.1");
        Assert.True(Time.timeScale <= 0.0001f);
        Assert.True(Shown("LevelFailPanal"));
    }

    [Fact]
    public void ASpeedBreakerWarnsForThreeAndAHalfSeconds()
    {
        Drive(4);
        // The warning lasts more than 3.4 s and less than 3.6 s after the speed breaker is
        // entered.
        Run("enter speed_breaker", "wait 3.4");
        Assert.True(Shown("warning_text"));
        Run("wait 0.2");
        Assert.False(Shown("warning_text"));
    }

    [Fact]
    public void NextLevelLoadsTheFollowingLevel()
    {
        Drive(1);
        Run("GamePlayScript.next_btn");
        Assert.Equal(2, PlayerPrefs.GetInt("Level_No"));
        Assert.Equal("GamePlay", Application.loadedLevelName);
        Assert.True(Shown("Levels[2]"));

        // From level 10, next_btn returns to Main_Menu rather than loading another level.
        Drive(10);
        Run("GamePlayScript.next_btn");
        Assert.Equal("Main_Menu", Application.loadedLevelName);
    }

    [Fact]
    public void RatingOpensTheStoreAndARatedGameIsNotAskedAgain()
    {
        Drive(4);
        GamePlayScript gps = Script<GamePlayScript>();
        // Show_LevelCompletePanal raises the rate prompt. later_btn only hides it, while rate_btn
        // opens a link and sets game_rated to 1, which stops any further prompt.
        gps.Show_LevelCompletePanal();
        Assert.True(Shown("RatePanal"));
        Run("GamePlayScript.later_btn");
        Assert.False(Shown("RatePanal"));

        gps.Show_LevelCompletePanal();
        Assert.Contains("Opens link: http", Run("GamePlayScript.rate_btn"));
        Assert.False(Shown("RatePanal"));
        Assert.Equal(1, PlayerPrefs.GetInt("game_rated"));
        gps.Show_LevelCompletePanal();
        Assert.False(Shown("RatePanal"));
    }

    [Fact]
    public void ChangeCamSwitchesCameras()
    {
        Drive(1);
        Run("GamePlayScript.changeCam");
        Assert.True(Shown("SecondCam"));
        Assert.False(Shown("FirstCam"));
        Run("GamePlayScript.changeCam");
        Assert.True(Shown("FirstCam"));
        Assert.False(Shown("SecondCam"));
    }

    [Fact]
    public void TheHornPlays()
    {
        Drive(1);
        Assert.Contains("Sound plays: Horn", Run("GamePlayScript.horn"));
        Assert.True(Obj("Horn").GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void HouseAdsInGameAlternateAndOpenTheirLinks()
    {
        Drive(1);
        Run("GamePlayScript.paused_btn");
        // House ads alternate between shows: the pause panel gets ad_1 and the next panel, on
        // failure, gets ad_2.
        Assert.True(Shown("ad_1"));
        Run("GamePlayScript.adExit_Btn");
        Assert.False(Shown("Ad_Panal"));
        Run("enter FailHit");
        Assert.True(Shown("ad_2"));
        Assert.False(Shown("ad_1"));

        string links = Run("GamePlayScript.ad1", "GamePlayScript.ad2", "GamePlayScript.ad1_clicked", "GamePlayScript.ad2_clicked");
        // Counts openings of http or https links, one for each of the four calls.
        Assert.Equal(4, Regex.Matches(links, "Opens link: https?://").Count);
    }
}
