using System;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using LapinerTools.Steam;
using QuickGolf;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the game, played as the example host plays it, then the rules the jobs rest on.
/// </summary>
public class GameTests
{
    [Fact]
    public void Launch_CountsTheSessionAndWaitsOnTapToStartUntilTheMainMenuIsGone()
    {
        using (var game = new Game())
        {
            Assert.Equal(1, PrefsCenter.Sessions);
            Assert.True(PrefsCenter.IsSoundOn);
            Assert.Contains("Authenticate", LeaderBoardCtrl.Calls);
            Assert.Equal(MenuStates.TapToStart, game.State);
            // Game.Active goes through GameObject.Find, so false here means no active object named
            // Ball exists before play.
            Assert.False(Game.Active("Ball"));

            // Half a second still leaves the tap-to-start panel up, and only the play command
            // takes it down.
            game.Do("wait 0.5");
            Assert.True(Game.Active("PanelTapToStart"));
            game.Do("play", "wait 0.1");
            Assert.False(Game.Active("PanelTapToStart"));
            Assert.Equal(MenuStates.InGameTimer, game.State);

            // The setting is changed just before Relaunch. Relaunch resets the engine but not
            // PlayerPrefs, so the value should survive into the second session, along with the
            // session count rising from 1 to 2.
            PrefsCenter.IsSoundOn = false;
            game.Relaunch();
            Assert.Equal(2, PrefsCenter.Sessions);
            Assert.False(PrefsCenter.IsSoundOn);
        }
    }

    [Fact]
    public void RoundStart_PutsTheBallAtTheStartShowsTheWindAndStartsTheTimer()
    {
        using (var game = new Game())
        {
            game.Do("play", "wait 0.1");

            // Level 1's start position from GameSettings.json, expected exactly and with z at 0.
            Assert.Equal(new Vector3(0, 1, 0), GameObject.Find("Ball").transform.position);
            float wind = game.Get<WindSpeedGenerator>().AddToVelocity;
            // The wind text shows the absolute speed, so a wind of -2.5 is expected to read "2.5
            // m/s". The check needs a nonzero wind so that the sign question arises at all.
            Assert.NotEqual(0f, wind);
            Assert.Equal(Mathf.Abs(wind) + " m/s", Game.Text("TxtWindSpeed"));
            Assert.True(Game.Active("WindArrowHolder"));
            // The first level reads "1" on screen.
            Assert.Equal("1", Game.Text("TxtLevelNumb"));
            Assert.Contains("ACHIEVEMENT_LEVEL_0", SteamUserStats.Achievements);
            Assert.Equal(MenuStates.InGameTimer, game.State);
            Assert.True(Game.Active("BtnClose"));
        }
    }

    [Fact]
    public void RotateAndPowerShot_PressTurnsTheCursorToPowerAndReleasePunchesTheBall()
    {
        using (var game = new Game())
        {
            var cursor = game.Get<PunchCursor>();
            game.Do("play", "wait 0.1", "press 500 300");
            // A press anywhere outside the ignored corner, once play has started, switches the
            // cursor from Rotate to Power.
            Assert.Equal(PunchStates.Power, cursor.CurrentState);

            game.Do("wait 0.3", "release 500 300");
            Assert.Equal(PunchStates.NotShown, cursor.CurrentState);
            // The expected launch is Power times 10 along Angle in degrees, with the wind added to
            // x only. For example, Power 0.5 at 45° gives speed 5, so x is expected near 3.5355
            // plus wind and y near 3.5355, both compared to 4 decimal places.
            float speed = cursor.Power * 10f;
            float angle = cursor.Angle * Mathf.Deg2Rad;
            Assert.True(speed > 0f);
            Assert.Equal(Mathf.Cos(angle) * speed + game.Get<WindSpeedGenerator>().AddToVelocity, game.BallVelocity.x, 4);
            Assert.Equal(Mathf.Sin(angle) * speed, game.BallVelocity.y, 4);
        }
    }

    [Fact]
    public void Shots_AreIgnoredInTheTopLeftCornerAndWhilePausedWhenTheClockStandsStill()
    {
        using (var game = new Game())
        {
            var cursor = game.Get<PunchCursor>();
            // The test name puts (100, 600) in the top-left corner, where a press must leave the
            // cursor in Rotate.
            game.Do("play", "wait 0.1", "press 100 600");
            Assert.Equal(PunchStates.Rotate, cursor.CurrentState);

            game.Do("click MenuEvent.BtnPause");
            // The timer indicator's fill is read at the moment of pausing. It is compared after a
            // press and a full second of waiting, so any change would show the timer or the cursor
            // kept running.
            float fill = game.Get<MenuHandler>().Indicator.fillAmount;
            game.Do("press 500 300", "wait 1");
            Assert.Equal(PunchStates.Rotate, cursor.CurrentState);
            Assert.Equal(fill, game.Get<MenuHandler>().Indicator.fillAmount);

            // After unpausing, the same press must take effect, and the fill must have dropped
            // below its paused value, showing the timer runs again.
            game.Do("click MenuEvent.UnPause", "press 500 300");
            Assert.Equal(PunchStates.Power, cursor.CurrentState);
            Assert.True(game.Get<MenuHandler>().Indicator.fillAmount < fill);
        }
    }

    [Fact]
    public void PullShot_DragPunchesTheBallWithTheWindAlongX()
    {
        // Game.Settings copies GameSettings.json to a temp file with the text RotateAndPower
        // replaced by Pull, which switches the shot style for this run only.
        using (var game = new Game(Game.Settings("RotateAndPower", "Pull")))
        {
            game.Do("play", "wait 0.1");
            Assert.True(game.Get<GameController.SceneSettings>().PullCtrlObj.enabled);

            // The drag goes 100 left and 100 down in screen coordinates. It is expected to give a
            // velocity of 5 on each axis, with the wind added to x alone.
            game.Do("press 300 200", "release 200 100");
            Assert.Equal(5f + game.Get<WindSpeedGenerator>().AddToVelocity, game.BallVelocity.x, 4);
            Assert.Equal(5f, game.BallVelocity.y, 4);
        }
    }

    [Fact]
    public void LevelComplete_ShowsTheTextMovesToTheNextLevelAndSetsUpTheNextShot()
    {
        using (var game = new Game())
        {
            // Finishing the first level this way should read "Hole in one", unlock its achievement
            // and raise both LevelScore and the stored best to 2.
            game.Do("play", "wait 0.1", "land", "hit Hole");
            Assert.Equal("Hole in one", Game.Text("TxtGameState"));
            Assert.Contains("ACHIEVEMENT_HOLE_IN_ONE", SteamUserStats.Achievements);
            Assert.Equal(2, game.Get<GameController>().LevelScore);
            Assert.Equal(2, PrefsCenter.LvlBestScore);

            // The waits of 1.5 and then 1.1 seconds trace the hand-over. The next level's start
            // screen comes first, showing "2", and after that the timer state.
            game.Do("wait 1.5");
            Assert.Equal(MenuStates.InGameStart, game.State);
            Assert.Equal("2", Game.Text("TxtLevelNumb"));
            game.Do("wait 1.1");
            Assert.Equal(MenuStates.InGameTimer, game.State);
            // Level 2 starts at (30, 2, 0). The camera sits over the ball at the same x and y,
            // with z -10.
            Assert.Equal(new Vector3(30, 2, 0), GameObject.Find("Ball").transform.position);
            Assert.Equal(new Vector3(30, 2, -10), GameObject.Find("Camera").transform.position);
            Assert.Equal(PunchStates.Rotate, game.Get<PunchCursor>().CurrentState);

            // A shot and then the hole on level 2 should read "Chip in" and lift the best score to
            // 3.
            game.Do("press 500 300", "release 500 300", "hit Hole");
            Assert.Equal("Chip in", Game.Text("TxtGameState"));
            Assert.Equal(3, PrefsCenter.LvlBestScore);
        }
    }

    [Fact]
    public void LevelComplete_OnATestLevelNeitherAdvancesNorLowersTheBestScore()
    {
        // The settings copy sets isLevelTest to true. Completing the level must then leave
        // LevelScore at 1 and the stored best of 5 untouched. After 3 seconds the game is still in
        // ShowText with the ball back at level 1's start.
        using (var game = new Game(Game.Settings("\"isLevelTest\": false", "\"isLevelTest\": true")))
        {
            PrefsCenter.LvlBestScore = 5;
            game.Do("play", "wait 0.1", "hit Hole", "wait 3");

            Assert.Equal(1, game.Get<GameController>().LevelScore);
            Assert.Equal(5, PrefsCenter.LvlBestScore);
            Assert.Equal(MenuStates.ShowText, game.State);
            Assert.Equal(new Vector3(0, 1, 0), GameObject.Find("Ball").transform.position);
        }
    }

    [Fact]
    public void OutOfBounds_DoesTheGameOverBookkeepingOnceThenShowsTheGameOverScreen()
    {
        using (var game = new Game())
        {
            game.Do("play", "wait 0.1", "hit OutOfBounds");
            Assert.Equal("Out of bounds", Game.Text("TxtGameState"));
            Assert.Contains("sound: GameOver", game.Output);
            Assert.Contains("ACHIEVEMENT_OUT_OF_BOUNDS", SteamUserStats.Achievements);

            // One second after going out of bounds the bookkeeping is done. GameOversCount and
            // TotalPoints are each 1, and the ball and wind arrow are hidden.
            game.Do("wait 1");
            Assert.Equal(1, PrefsCenter.GameOversCount);
            Assert.Equal(1, PrefsCenter.TotalPoints);
            Assert.False(Game.Active("Ball"));
            Assert.False(Game.Active("WindArrowHolder"));
            // A further second brings the game-over screen. GameOversCount is still 1, which shows
            // the bookkeeping ran once and not a second time on the way.
            game.Do("wait 1");
            Assert.Equal(MenuStates.GameOver, game.State);
            Assert.Equal(1, PrefsCenter.GameOversCount);
        }
    }

    [Fact]
    public void TimeUp_IsRaisedOnceWhenTheTimerRunsOut()
    {
        using (var game = new Game())
        {
            // The handler added to the static GameEvent.OnTimeUp is dropped when Game.Reset
            // restores the field, so it cannot count raises in later tests.
            int timeUps = 0;
            GameEvent.OnTimeUp += () => timeUps++;
            // At 9.5 seconds after play the timer has not yet run out, and one more second ends
            // it. The two further seconds check that the event was raised exactly once.
            game.Do("play", "wait 9.5");
            Assert.Equal(MenuStates.InGameTimer, game.State);

            game.Do("wait 1");
            Assert.Equal("Time is up", Game.Text("TxtGameState"));
            Assert.Contains("ACHIEVEMENT_TIME_OUT", SteamUserStats.Achievements);
            game.Do("wait 2");
            Assert.Equal(1, timeUps);
            Assert.Equal(MenuStates.GameOver, game.State);
            Assert.Equal(1, PrefsCenter.GameOversCount);
        }
    }

    [Fact]
    public void CloseButton_EndsTheGameFromClose()
    {
        using (var game = new Game())
        {
            // Closing from play goes straight to the game-over screen, counts one game over and
            // hides the close button.
            game.Do("play", "wait 0.1", "click MenuEvent.BtnClose");

            Assert.Equal(MenuStates.GameOver, game.State);
            Assert.Equal(1, PrefsCenter.GameOversCount);
            Assert.False(Game.Active("BtnClose"));
        }
    }

    [Fact]
    public void Interstitial_PassesOnlyOnceTheGapReachesTheChance()
    {
        using (var game = new Game())
        {
            // interAdCount is private to GameController, so it is read by reflection. GetValue
            // returns it boxed, and Assert.Equal compares it as an object with the boxed int 3.
            var mark = typeof(GameController).GetField("interAdCount", BindingFlags.Instance | BindingFlags.NonPublic);
            // With 3 earlier game overs the field is expected to be 3 after this game over, and
            // still 3 after the next one.
            PrefsCenter.GameOversCount = 3;
            game.Do("play", "wait 0.1", "click MenuEvent.BtnClose");
            Assert.Equal(3, mark.GetValue(game.Get<GameController>()));

            game.Do("click MenuEventGameOver.BtnRestart", "wait 0.1", "click MenuEvent.BtnClose");
            Assert.Equal(3, mark.GetValue(game.Get<GameController>()));
        }
    }

    [Fact]
    public void GameOverScreen_ShowsTheResultsAndItsButtonsAnswer()
    {
        using (var game = new Game())
        {
            PrefsCenter.CoinsCount = 60;
            // Level 1 is completed, then the game closes during level 2. The 2.7 second wait is
            // past the 1.5 + 1.1 second hand-over traced in the level-complete test.
            game.Do("play", "wait 0.1", "hit Hole", "wait 2.7", "click MenuEvent.BtnClose");
            Assert.Equal("2", Game.Text("TxtBestLvlNumb"));
            Assert.Equal("60", Game.Text("TxtCoinsQTY"));
            Assert.Equal("LEVEL 2", Game.Text("TxtLvlAchieve"));
            Assert.True(Game.Active("SignNewTheme"));
            // Two tweens with Loops of -1, the count DOTween uses for endless looping, are
            // expected on the game-over screen. The single leaderboard entry holds the reached
            // level, 2.
            Assert.Equal(2, DOTween.Live.Count(tween => tween.Loops == -1));
            Assert.Equal(2, SteamLeaderboardsMain.Instance.Scores.Single().Value);

            // The sound button toggles both ways. Each press flips PrefsCenter.IsSoundOn and swaps
            // the icon's sprite name between SoundOff and SoundOn.
            game.Do("click MenuEventGameOver.BtnSoundOn");
            Assert.False(PrefsCenter.IsSoundOn);
            Assert.Equal("SoundOff", GameObject.Find("IconSound").GetComponent<Image>().sprite.name);
            game.Do("click MenuEventGameOver.BtnSoundOn");
            Assert.True(PrefsCenter.IsSoundOn);
            Assert.Equal("SoundOn", GameObject.Find("IconSound").GetComponent<Image>().sprite.name);

            game.Do("click MenuEventGameOver.BtnLike", "click MenuEventGameOver.BtnLeadeBoards", "click MenuEventGameOver.BtnResetAchievs");
            Assert.Contains("open url: https://example.com/like", game.Output);
            Assert.Equal(new[] { "Authenticate", "ReportScore 2 best_level", "ShowLeaderboard best_level",
                                 "ReportAchievements ACHIEVEMENT_HOLE_IN_ONE ACHIEVEMENT_CHIP_IN", "ResetAchievements" }, LeaderBoardCtrl.Calls);

            game.Do("click MenuEventGameOver.BtnThemeshow");
            Assert.Equal(MenuStates.ThemeShow, game.State);
            // Opening the theme screen must leave no live tween, so the game-over loops are
            // expected to be stopped.
            Assert.Empty(DOTween.Live);

            // Back from themes and a restart return to level 1. Ball and camera are at its start,
            // the camera again at z -10.
            game.Do("click MenuEvent.BtnThemeBack", "click MenuEventGameOver.BtnRestart", "wait 0.1");
            Assert.Equal(MenuStates.InGameTimer, game.State);
            Assert.Equal("1", Game.Text("TxtLevelNumb"));
            Assert.Equal(new Vector3(0, 1, 0), GameObject.Find("Ball").transform.position);
            Assert.Equal(new Vector3(0, 1, -10), GameObject.Find("Camera").transform.position);
        }
    }

    [Fact]
    public void Themes_ABuyTakesThePriceOnlyWhenAffordableAndAnUnlockedThemeIsChosen()
    {
        using (var game = new Game())
        {
            string changedTo = null;
            // changedTo stays null until the game raises MenuEvent.OnThemeChange. That separates
            // buying a theme from choosing it.
            MenuEvent.OnThemeChange += name => changedTo = name;
            PrefsCenter.CoinsCount = 40;
            game.Do("play", "wait 0.1", "click MenuEvent.BtnClose", "click MenuEventGameOver.BtnThemeshow");
            Assert.Equal("40", Game.Text("TxtThemeCoinsQTY"));

            // With 40 coins the Night theme is not affordable. Nothing is taken, the button keeps
            // showing its price of 50 and the NotAvailable sound plays.
            game.Do("click ThemeNight.BtnTheme");
            Assert.Equal(40, PrefsCenter.CoinsCount);
            Assert.Equal("50", Game.Text("TxtThemeNight"));
            Assert.Contains("sound: NotAvailable", game.Output);

            PrefsCenter.CoinsCount = 70;
            // With 70 coins the buy takes the price of 50 and leaves 20. The button turns to
            // SELECT, but no theme change is raised yet.
            game.Do("click ThemeNight.BtnTheme");
            Assert.Equal(20, PrefsCenter.CoinsCount);
            Assert.Equal("20", Game.Text("TxtThemeCoinsQTY"));
            Assert.Equal("SELECT", Game.Text("TxtThemeNight"));
            Assert.Null(changedTo);

            // A second click on the owned theme chooses it. The change is raised with "Night", the
            // button reads ACTIVE and no more coins are taken.
            game.Do("click ThemeNight.BtnTheme");
            Assert.Equal("Night", changedTo);
            Assert.Equal("Night", game.Get<ThemesController>().ThemeName);
            Assert.Equal("ACTIVE", Game.Text("TxtThemeNight"));
            Assert.Equal(20, PrefsCenter.CoinsCount);

            // Back from the theme screen returns to the game-over screen it was opened from.
            game.Do("click MenuEvent.BtnThemeBack");
            Assert.Equal(MenuStates.GameOver, game.State);
        }
    }

    [Fact]
    public void Gift_OpensIntoEarnCoinsAfterItsDelays()
    {
        using (var game = new Game())
        {
            // 1.5 seconds after opening the gift the menu is still on Gift. By 1.7 seconds it has
            // moved on to EarnCoins.
            game.Do("test MenuTestEvent.Gift", "click MenuEvent.GiftOpen", "wait 1.5");
            Assert.Equal(MenuStates.Gift, game.State);

            game.Do("wait 0.2");
            Assert.Equal(MenuStates.EarnCoins, game.State);
            // A gift amount is expected from 5 to 20 inclusive.
            Assert.InRange(int.Parse(Game.Text("TxtEarnedCoins")), 5, 20);
            Assert.Contains("sound: CoinsGet", game.Output);

            // Collecting the coins and then waiting 2 seconds leads back to the game-over screen.
            game.Do("test MenuTestEvent.Gift", "click MenuEvent.GiftOpen", "wait 0.5", "click MenuEvent.BtnGetCoins", "wait 2");
            Assert.Equal(MenuStates.GameOver, game.State);
        }
    }

    [Fact]
    public void GiftCounter_MovesToTheGameOverCountOnlyWhenDue()
    {
        using (var game = new Game())
        {
            // Starting from 2 game overs, a game over with a gift is expected to store the old
            // count 2 as GiftCount and raise GameOversCount to 3.
            PrefsCenter.GameOversCount = 2;
            game.Do("test GameTestEvent.GameOverWithGift");
            Assert.Equal(2, PrefsCenter.GiftCount);
            Assert.Equal(3, PrefsCenter.GameOversCount);

            // A game over with a video is expected to leave GiftCount at 2 and set RewVideoCount
            // to -97.
            game.Do("test GameTestEvent.GameOverWithVideo");
            Assert.Equal(2, PrefsCenter.GiftCount);
            Assert.Equal(-97, PrefsCenter.RewVideoCount);
        }
    }

    [Fact]
    public void EarnCoins_ARewardedVideoLeadsHereAndCollectingAddsTheAmount()
    {
        using (var game = new Game())
        {
            // A rewarded video after a game over is expected to open EarnCoins with an amount from
            // 10 to 30 inclusive.
            game.Do("play", "wait 0.1", "click MenuEvent.BtnClose", "video");
            Assert.Equal(MenuStates.EarnCoins, game.State);
            int amount = int.Parse(Game.Text("TxtEarnedCoins"));
            Assert.InRange(amount, 10, 30);

            // The balance is set just before collecting, so the sum is exact. With an amount of 12
            // the count should become 17.
            PrefsCenter.CoinsCount = 5;
            game.Do("click MenuEvent.BtnGetCoins");
            Assert.Equal(5 + amount, PrefsCenter.CoinsCount);
            Assert.Equal(MenuStates.GameOver, game.State);
        }
    }

    [Fact]
    public void Coins_PickedUpInPlayAreCountedAndComeBackOnRestartLevel()
    {
        using (var game = new Game())
        {
            // The first coin of the current level is taken before play, so its active flag can be
            // checked after it is picked up and after the restart.
            GameObject coin = game.Get<LevelsManager>().CurrentLevel.Coins[0];
            game.Do("play", "wait 0.1", "hit Coin");
            Assert.Equal(1, PrefsCenter.CoinsCount);
            Assert.Equal("1", Game.Text("TxtCoinsQTY1"));
            Assert.False(coin.activeSelf);

            // At 24 coins one more pickup makes 25. That is expected to unlock the 25-coin
            // achievement but not the 50-coin one.
            PrefsCenter.CoinsCount = 24;
            game.Do("hit Coin");
            Assert.Contains("ACHIEVEMENT_MONEY_25", SteamUserStats.Achievements);
            Assert.DoesNotContain("ACHIEVEMENT_MONEY_50", SteamUserStats.Achievements);

            // Restarting the level must bring the collected coin back.
            game.Do("test GameTestEvent.RestartLevel");
            Assert.True(coin.activeSelf);
        }
    }

    [Fact]
    public void ShowText_FadesAfterItsTimeAndLeavingTheTutorialPassesIt()
    {
        using (var game = new Game())
        {
            Text text = game.Get<MenuHandler>().TxtGameState;
            // ShowText takes the rest of the command as its text. It is fully opaque at first and
            // fully faded after 1.3 seconds.
            game.Do("test MenuTestEvent.ShowText Nice shot");
            Assert.Equal("Nice shot", text.text);
            Assert.Equal(1f, text.color.a);
            game.Do("wait 1.3");
            Assert.Equal(0f, text.color.a);

            game.Do("test MenuTestEvent.Tutorial");
            Assert.True(Game.Active("PanelTutorial"));
            Assert.False(PrefsCenter.IsTutorialPassed);
            // Leaving the tutorial for the in-game start hides its panel and marks the tutorial as
            // passed.
            game.Do("test MenuTestEvent.InGameStart");
            Assert.False(Game.Active("PanelTutorial"));
            Assert.True(PrefsCenter.IsTutorialPassed);
        }
    }

    [Fact]
    public void DebugTriggers_ReachTheirScreensAndOutcomes()
    {
        using (var game = new Game())
        {
            // The trailing 7 is the amount EarnCoins shows.
            game.Do("test MenuTestEvent.EarnCoins 7");
            Assert.Equal(MenuStates.EarnCoins, game.State);
            Assert.Equal("7", Game.Text("TxtEarnedCoins"));
            // Each of these debug screens is expected to set the menu state of the same name.
            foreach (var screen in new[] { MenuStates.InGameStart, MenuStates.InGameTimer, MenuStates.Gift, MenuStates.ThemeShow,
                                           MenuStates.Tutorial, MenuStates.GameOver })
            {
                game.Do("test MenuTestEvent." + screen);
                Assert.Equal(screen, game.State);
            }
            // RateUs is expected to end on the game-over screen. RewardedVideo is expected to
            // throw some exception.
            game.Do("test MenuTestEvent.RateUs");
            Assert.Equal(MenuStates.GameOver, game.State);
            Assert.ThrowsAny<Exception>(() => game.Do("test MenuTestEvent.RewardedVideo"));

            game.Do("test GameTestEvent.RestartNewGame");
            Assert.Equal(MenuStates.InGameTimer, game.State);
            // The true argument is expected to give a hole in one and a LevelScore of 2.
            game.Do("test GameTestEvent.LevelComplete true");
            Assert.Equal("Hole in one", Game.Text("TxtGameState"));
            Assert.Equal(2, game.Get<GameController>().LevelScore);
            // RestartLevel after the advance keeps the new level, so the ball is expected at level
            // 2's start (30, 2, 0).
            game.Do("test GameTestEvent.RestartLevel");
            Assert.Equal(MenuStates.InGameTimer, game.State);
            Assert.Equal(new Vector3(30, 2, 0), GameObject.Find("Ball").transform.position);
            game.Do("test GameTestEvent.OnTimeUp");
            Assert.Equal("Time is up", Game.Text("TxtGameState"));
            game.Do("test GameTestEvent.OutOfBounds");
            Assert.Equal("Out of bounds", Game.Text("TxtGameState"));
            game.Do("test GameTestEvent.GameOver");
            Assert.Equal(MenuStates.GameOver, game.State);
        }
    }

    [Fact]
    public void RateUs_TakesThePlaceOfTheInterstitialOnlyOnceAndTheGameOverScreenStillShows()
    {
        using (var game = new Game())
        {
            // The same private field as in the interstitial test, read by reflection.
            var mark = typeof(GameController).GetField("interAdCount", BindingFlags.Instance | BindingFlags.NonPublic);
            RateData rate = game.Get<GameController>().InitDataObj.Rate;
            rate.isEnabled = true;
            // Rating is switched on and the game-over count is set 2 above showAfter. After the
            // first game over IsRateUs is expected, the game-over screen still shows and the field
            // is 0.
            PrefsCenter.GameOversCount = rate.showAfter + 2;
            game.Do("play", "wait 0.1", "hit OutOfBounds", "wait 2");
            Assert.True(PrefsCenter.IsRateUs);
            Assert.Equal(MenuStates.GameOver, game.State);
            Assert.Equal(0, mark.GetValue(game.Get<GameController>()));

            // After a second game over the field is expected at showAfter + 4. With showAfter 3
            // the count starts at 5 and the field should read 7.
            game.Do("test GameTestEvent.RestartNewGame", "wait 0.1", "hit OutOfBounds", "wait 2");
            Assert.Equal(MenuStates.GameOver, game.State);
            Assert.Equal(rate.showAfter + 4, mark.GetValue(game.Get<GameController>()));
        }
    }
}
