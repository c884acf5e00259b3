/*
 * Drives the example's golf scene with scripted input and checks its screens and log lines for
 * sounds, ads and opened pages. Each run is a fresh process replaying a whole session from the
 * title, so screen numbers count the waits from the start of a test's input; the constants chain
 * its stock moves.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The game's jobs, each played once through the example's golf scene as a player would.
/// </summary>
public class GolfTests
{
    /// <summary>Leaves the title, then presses, holds for power and releases: level 1's first shot.</summary>
    const string Shot = "key A; wait 0.1; down; wait 0.3; up; wait 0.1; ";
    /// <summary>A later shot; screens 1 to 3 are Shot's.</summary>
    const string Again = "down; wait 0.3; up; wait 0.1; ";
    /// <summary>
    /// Shot's three waits plus one: screen 4 comes 1.3 seconds after the BoundRight contact, at
    /// game over.
    /// </summary>
    const string OutOfBounds = Shot + "touch BoundRight; wait 1.3; ";
    /// <summary>
    /// Ground then the hole, adding one screen with its 1.3 second wait.
    /// </summary>
    const string HoleInOne = "touch Ground; touch LevelCompleteCollider; wait 1.3; ";

    static string Golf(string input) => Example.Run("golf", input);

    /// <summary>
    /// With no TxtEarnedCoins line the group value is empty and int.Parse throws, failing the test.
    /// </summary>
    static int EarnedCoins(string output) => int.Parse(Regex.Match(output, @"TxtEarnedCoins: (\d+)").Groups[1].Value);

    [Fact]
    public void AnyKeyLeavesTheTitleForLevelOneWithTheTutorialAndTheAimSwinging()
    {
        // Key A turns screen 1's title into level one's tutorial on screen 2; 0.3 seconds later
        // the last aim dot has moved.
        var output = Golf("wait 0.1; key A; wait 0.1; wait 0.3");
        Assert.Contains("panels: PanelTitle", Example.Screen(output, 1));
        Assert.Contains("menu Tutorial | panels: PanelTutorial", Example.Screen(output, 2));
        Assert.Contains("ball (-6.00, -1.80, 0.00)", Example.Screen(output, 2));
        Assert.Contains("cursor shown, last dot (-4.56, -1.39, 0.00)", Example.Screen(output, 2));
        Assert.Contains("cursor shown, last dot (-4.76, -0.96, 0.00)", Example.Screen(output, 3));
    }

    [Fact]
    public void ReleaseShootsTheBallAlongTheAimWithThePower()
    {
        // Screen 2 shows the power after 0.3 seconds held, screen 3 the ball moved; Again's second
        // release adds no punch line.
        var output = Golf(Shot + Again);
        Assert.Contains("power 0.30", Example.Screen(output, 2));
        Assert.Single(Regex.Matches(output, "punch at 1"));
        Assert.Contains("ball (-5.71, -1.76, 0.00) | camera (0.00, 0.00, -10.00) | cursor not shown", Example.Screen(output, 3));
    }

    [Fact]
    public void TutorialPassesAtTheFirstShotAndARestartGoesToTheTimer()
    {
        // Screens 3 and 4, after the shot and the R restart, both show the timer menu.
        var output = Golf(Shot + "key R; wait 0.1");
        Assert.Contains("menu InGameTimer", Example.Screen(output, 3));
        Assert.Contains("menu InGameTimer", Example.Screen(output, 4));
        Assert.DoesNotContain("Tutorial", Example.Screen(output, 4));
    }

    [Fact]
    public void CoinsOfTheLevelCountOnceAndOthersNot()
    {
        // The second Coin2 touch finds no contact and Coin3 logs an error; only 10 coins are
        // counted.
        var output = Golf(Shot + "touch Coin2; touch Coin2; touch Coin3; wait 0.1");
        Assert.Contains("[sound] coin at 0.6", output);
        Assert.Contains("(no contact with Coin2)", output);
        Assert.Contains("error: Don't find a coin", output);
        Assert.Contains("coins 10 |", Example.Screen(output));
    }

    [Fact]
    public void HoleShowsTheTextAndMovesOnToTheNextLevel()
    {
        // Screen 4, 0.1 seconds after the hole, has its text, score 2 and the ball moved on;
        // screen 5 starts level 2, and screen 6 has the camera at x 40.
        var output = Golf(Shot + "touch Ground; touch LevelCompleteCollider; wait 0.1; wait 1.2; wait 1");
        Assert.Contains("[sound] hole-in-one at 1", output);
        Assert.Contains("TxtGameState: 一杆进洞", Example.Screen(output, 4));
        Assert.Contains("score 2", Example.Screen(output, 4));
        Assert.Contains("ball (34.00, -1.80, 0.00)", Example.Screen(output, 4));
        Assert.Contains("menu InGameStart | panels: PanelInGame", Example.Screen(output, 5));
        Assert.Contains("TxtLevelNumb: 2", Example.Screen(output, 5));
        Assert.Contains("cursor shown", Example.Screen(output, 5));
        Assert.Contains("camera (40.00, 0.00, -10.00)", Example.Screen(output, 6));
    }

    [Fact]
    public void TestLevelShowsTheTextAndStays()
    {
        // With testlevel the text menu stays: the last screen keeps score 1 and the camera at x 0.
        var output = Example.Run("golf testlevel", Shot + "touch LevelCompleteCollider; wait 1.5");
        Assert.Contains("menu ShowText", Example.Screen(output));
        Assert.Contains("score 1 |", Example.Screen(output));
        Assert.Contains("camera (0.00, 0.00, -10.00)", Example.Screen(output));
    }

    [Fact]
    public void FlagBeforeTheGroundGivesExtraCoinsOnceAndAChipIn()
    {
        // Flag before Ground shows +20 on screen 4; a second Flag touch finds no contact; the last
        // screen counts 20 coins.
        var output = Golf(Shot + "touch Flag; wait 0.1; touch Flag; touch LevelCompleteCollider; wait 0.1");
        Assert.Contains("[sound] flag at 0.8", output);
        Assert.Contains("ExtraCoins: +20", Example.Screen(output, 4));
        Assert.Contains("(no contact with Flag)", output);
        Assert.Contains("[sound] chip-in at 1", output);
        Assert.Contains("coins 20 |", Example.Screen(output));
    }

    [Fact]
    public void FlagAfterTheGroundGivesNoExtraCoins()
    {
        var output = Golf(Shot + "touch Ground; touch Flag; wait 0.1");
        Assert.DoesNotContain("+20", output);
        Assert.Contains("coins 0 |", Example.Screen(output));
    }

    [Fact]
    public void OutOfBoundsShowsTheTextThenTheGameOverMenu()
    {
        // Screen 4 shows the out-of-bounds text and hides the ball; screen 5, 1.2 seconds on, is
        // game over.
        var output = Golf(Shot + "touch BoundRight; wait 0.1; wait 1.2");
        Assert.Contains("[sound] game-over", output);
        Assert.Contains("TxtGameState: 出界", Example.Screen(output, 4));
        Assert.Contains("ball hidden", Example.Screen(output, 4));
        Assert.Contains("menu GameOver | panels: PanelGameOver", Example.Screen(output, 5));
        Assert.Contains("TxtBestScore: 1", Example.Screen(output, 5));
    }

    [Fact]
    public void TimeUpShowsTheTextThenTheGameOverMenu()
    {
        // Without any contact, screen 4, 10.2 seconds after the shot, has the time-up text, and
        // screen 5 is game over.
        var output = Golf(Shot + "wait 10.2; wait 1.3");
        Assert.Contains("TxtGameState: 时间到了", Example.Screen(output, 4));
        Assert.Contains("menu GameOver", Example.Screen(output, 5));
    }

    [Fact]
    public void CloseButtonEndsTheGameAtOnce()
    {
        // The first click, on the title, finds no button; the one after Shot reaches game over
        // within one wait.
        var output = Golf("wait 0.1; click BtnClose; " + Shot + "click BtnClose; wait 0.1");
        Assert.Contains("(BtnClose is not on screen)", output);
        Assert.Contains("menu GameOver | panels: PanelGameOver", Example.Screen(output));
        Assert.Contains("TxtBestScore: 1", Example.Screen(output));
    }

    [Fact]
    public void GameOverFollowUpsComeInTheirOrder()
    {
        // Each restart adds four screens, so the game overs fall on screens 4, 8 and 12, the third
        // showing rate-us.
        var restart = "click BtnRestart; wait 0.1; " + Again + "touch BoundRight; wait 1.3; ";
        // Declining and restarting gives screens 13 to 19: restart, Again, the hole, Again and the
        // bound, where the revive offer shows; the interstitial appears once, before rate-us.
        var output = Golf(OutOfBounds + restart + restart + "click BtnRateUsNo; click BtnRestart; wait 0.1; "
            + Again + HoleInOne + Again + "touch BoundRight; wait 1.3");
        Assert.Contains("menu GameOver", Example.Screen(output, 4));
        Assert.Contains("menu GameOver", Example.Screen(output, 8));
        Assert.Single(Regex.Matches(output, "interstitial shown"));
        Assert.True(output.IndexOf("interstitial shown") < output.IndexOf("menu RateUs"));
        Assert.Contains("menu RateUs | panels: PanelRateUs", Example.Screen(output, 12));
        Assert.Contains("menu Revive4Video | panels: PanelRevive", Example.Screen(output, 19));
    }

    [Fact]
    public void GameOverMenuRestartsTogglesSoundAndOpensTheRatePage()
    {
        // Screen 5 follows sound off and the like button, which opens the store; screen 6 follows
        // sound on and a restart.
        var output = Golf(OutOfBounds + "click BtnSoundOn; click BtnLike; wait 0.1; click BtnSoundOn; click BtnRestart; wait 0.1");
        Assert.Contains("sound off, menu volume 0", Example.Screen(output, 5));
        Assert.Contains("[open] market://details?id=quickgolf", output);
        Assert.Contains("sound on, menu volume 1", Example.Screen(output, 6));
        Assert.Contains("menu InGameTimer", Example.Screen(output, 6));
        Assert.Contains("ball (-6.00, -1.80, 0.00)", Example.Screen(output, 6));
    }

    [Fact]
    public void RateUsYesOpensTheStoreAndBothGoToTheGameOverMenu()
    {
        // Yes and no both return to game over, on screens 5 and 6, and only yes opens the store.
        var output = Golf(OutOfBounds + "fire MenuTestEvent.RateUs; click BtnRateUsYes; wait 0.1; fire MenuTestEvent.RateUs; click BtnRateUsNo; wait 0.1");
        Assert.Single(Regex.Matches(output, "open. market"));
        Assert.Contains("menu GameOver", Example.Screen(output, 5));
        Assert.Contains("menu GameOver", Example.Screen(output, 6));
    }

    [Fact]
    public void GiftGivesCoinsOnceItIsDue()
    {
        // BtnGift is clicked before the gift is due and after it is taken, both times off screen;
        // screen 8 counts the 20 to 50 coins earned.
        var output = Golf(OutOfBounds + "click BtnGift; fire GameTestEvent.GameOverWithGift; wait 0.1; click BtnGift; wait 0.1; "
            + "click GiftOpen; wait 0.1; click BtnGetCoins; wait 0.1; click BtnGift");
        Assert.Equal(2, Regex.Matches(output, "BtnGift is not on screen").Count);
        Assert.Contains("menu Gift | panels: PanelGift", Example.Screen(output, 6));
        Assert.InRange(EarnedCoins(output), 20, 50);
        Assert.Contains("[sound] get-coins", output);
        Assert.Contains($"coins {EarnedCoins(output)} |", Example.Screen(output, 8));
        Assert.EndsWith("(BtnGift is not on screen)\n", output);
    }

    [Fact]
    public void VideoGivesCoinsOnceItIsDue()
    {
        // Collecting the watched video gives 10 to 30 coins, counted on screen 7; then the offer
        // button is off screen.
        var output = Golf(OutOfBounds + "fire GameTestEvent.GameOverWithVideo; wait 0.1; click BtnCoins4RewVideo; wait 0.1; "
            + "click BtnGetCoins; wait 0.1; click BtnCoins4RewVideo");
        Assert.Contains("[ads] rewarded video shown", output);
        Assert.InRange(EarnedCoins(output), 10, 30);
        Assert.Contains($"coins {EarnedCoins(output)} |", Example.Screen(output, 7));
        Assert.EndsWith("(BtnCoins4RewVideo is not on screen)\n", output);
    }

    [Fact]
    public void ThemesAreBoughtWithEnoughCoinsAndSelectedWhenUnlocked()
    {
        // With 60 coins earned, buying Desert leaves 10 on screen 6, Night stays locked with the
        // coins unchanged on 7, and picking Green then leaving shows it active on 8.
        var output = Golf(OutOfBounds + "fire MenuTestEvent.EarnCoins 60; click BtnGetCoins; click BtnThemeshow; wait 0.1; "
            + "click BtnTheme Desert; wait 0.1; click BtnTheme Night; wait 0.1; click BtnTheme Green; click BtnThemeBack; wait 0.1");
        Assert.Contains("themes: Green Active, Desert NeedCoins, Night NeedCoins | scenery GreenScenery", Example.Screen(output, 5));
        Assert.Contains("menu ThemeShow | panels: PanelThemes", Example.Screen(output, 5));
        Assert.Contains("coins 10 |", Example.Screen(output, 6));
        Assert.Contains("themes: Green Select, Desert Active, Night NeedCoins | scenery DesertScenery", Example.Screen(output, 6));
        Assert.Contains("coins 10 |", Example.Screen(output, 7));
        Assert.Contains("themes: Green Select, Desert Active, Night NeedCoins | scenery DesertScenery", Example.Screen(output, 7));
        Assert.Contains("themes: Green Active, Desert Select, Night NeedCoins | scenery GreenScenery", Example.Screen(output, 8));
        Assert.Contains("menu GameOver", Example.Screen(output, 8));
    }

    [Fact]
    public void ReviveGoesOnWithTheSameLevelAfterTheVideo()
    {
        // Level 2's ball leaves at screen 7; closing the video returns to game over on 8, and
        // watching it resumes on 9 with score 2 and the ball where the hole left it.
        var output = Golf(Shot + HoleInOne + Again + "touch BoundRight; wait 1.3; fire MenuTestEvent.RewardedVideo; "
            + "click BtnRewVideoClose; wait 0.1; fire MenuTestEvent.RewardedVideo; click BtnRewVideoOK; wait 0.1");
        Assert.Contains("menu GameOver", Example.Screen(output, 8));
        Assert.Contains("[ads] rewarded video shown", output);
        Assert.Contains("menu InGameTimer", Example.Screen(output, 9));
        Assert.Contains("score 2 |", Example.Screen(output, 9));
        Assert.Contains("ball (34.00, -1.80, 0.00)", Example.Screen(output, 9));
    }

    [Fact]
    public void KeyRRestartsTheLevelWithItsCoinsAndSpaceShowsAnInterstitial()
    {
        // Coin1 before and after the R restart, which returns the ball on screen 4, ends at 10
        // coins; Space then shows the interstitial.
        var output = Golf(Shot + "touch Coin1; key R; wait 0.1; " + Again + "touch Coin1; key Space; wait 0.1");
        Assert.Contains("ball (-6.00, -1.80, 0.00)", Example.Screen(output, 4));
        Assert.Contains("coins 10 |", Example.Screen(output));
        Assert.Contains("InterstitialAdShowTest", output);
        Assert.Contains("[ads] interstitial shown", output);
    }

    [Fact]
    public void DebugEventsReachTheirHandlers()
    {
        // After the title each debug event gets one wait: level complete on screen 2, a text on 3,
        // a new spot on 4, out of bounds on 5.
        var output = Golf("key A; wait 0.1; fire GameTestEvent.LevelComplete true; wait 0.1; fire MenuTestEvent.ShowText hello; wait 0.1; "
            + "fire GameEvent.OnNewSpot; wait 0.1; fire GameTestEvent.OutOfBounds; wait 0.1");
        Assert.Contains("TxtGameState: 一杆进洞", Example.Screen(output, 2));
        Assert.Contains("score 2 |", Example.Screen(output, 2));
        Assert.Contains("TxtGameState: hello", Example.Screen(output, 3));
        Assert.Contains("menu InGameTimer", Example.Screen(output, 4));
        Assert.Contains("TxtGameState: 出界", Example.Screen(output, 5));
    }
}
