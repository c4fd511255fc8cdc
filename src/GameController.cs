/*
 * Runs the round flow of the golf game as a state machine that Zenject ticks each frame, moving
 * TapToStart → WaitingToStart → Playing → GameOver and back to WaitingToStart on a restart.
 * Initialize subscribes to game and test events, and Dispose drops them. Those handlers (level
 * complete, out of bounds, time up, close button, restarts) set the state, switch screens through
 * MenuHandler and start delayed coroutines on AsyncProcessor. Each frame of play either turns
 * mouse presses into punch-cursor and ball changes, or arms PullCtrl, whose OnThrowBall event
 * launches the ball with wind added. Lasting counters such as sessions, game overs, points and
 * best score are kept in PrefsCenter.
 */
using System;
using System.Collections;
using ModestTree;
using UnityEngine;
using Zenject;
using Debug = UnityEngine.Debug;
using Cyvalin.BallTrajectory;
using System.Collections.Generic;


#pragma warning disable 649

namespace QuickGolf {

    public class GameController : IInitializable, ITickable, System.IDisposable
    {
        //GameStates
        enum GameStates
        {
            TapToStart,
            WaitingToStart,
            Playing,
            GameOver
        }
        readonly Settings settings;
        readonly SceneSettings scSettings;

        readonly Ball ball;
        readonly PunchCursor punchCursor;

        readonly AsyncProcessor asyncProcessor;
        readonly CameraCtrl cameraCtrl;
        readonly LevelsManager levelManager;
        readonly AudioPlayer auPlayer;
        readonly LeaderBoardSettings.Settings leaderboard;
        readonly WindSpeedGenerator windGener;

        /// <summary>
        /// Field-injected rather than passed to the constructor; MenuHandler in turn field-injects
        /// this controller, so the two refer to each other.
        /// </summary>
        [Inject] MenuHandler menuHandler;

        /// <summary>
        /// Phase that Tick dispatches on. It starts at WaitingToStart, so without tap-to-start the
        /// very first Tick sets up the round.
        /// </summary>
        GameStates state = GameStates.WaitingToStart;
        /// <summary>
        /// Last phase that UpdateGameOver has handled. While state is GameOver but this still holds
        /// an older phase, the game-over bookkeeping is pending; StartingState and UpdateGameOver
        /// bring the two back in line, so that bookkeeping runs once for each loss.
        /// </summary>
        GameStates stateCheck;

        /// <summary>
        /// GameOversCount at the last interstitial-counter reset; InterstitialAdShow measures the
        /// gap from it.
        /// </summary>
        int interAdCount;


        public GameController(Settings settings, SceneSettings scSettings,
                              Ball ball, PunchCursor punchCursor, 
                              AsyncProcessor asyncProcessor, CameraCtrl cameraCtrl,
                              LevelsManager levelManager, AudioPlayer auPlayer,
                              LeaderBoardSettings.Settings leaderboard, WindSpeedGenerator windGener)
        {
            this.settings = settings;
            this.scSettings = scSettings;
            this.ball = ball;
            this.punchCursor = punchCursor;
            this.asyncProcessor = asyncProcessor;
            this.cameraCtrl = cameraCtrl;
            this.levelManager = levelManager;
            this.auPlayer = auPlayer;
            this.leaderboard = leaderboard;
            this.windGener = windGener;
        }


        /// <summary>
        /// Number of the level being played, starting at 1. It rises on each completed level
        /// outside test mode, goes back to 1 in RestartGame and is added to TotalPoints at game
        /// over.
        /// </summary>
        public int LevelScore { get; private set; }
        /// <summary>
        /// Created in Initialize, so MenuHandler's AdsDataObj and RateDataObj are usable only after
        /// that. Its Rate and Ads parts gate the post-game screens and the interstitial counter.
        /// </summary>
        public InitData InitDataObj { get; private set; }

        void Update()
        {
            int a = PrefsCenter.CoinsCount;
        }

        public void Initialize()
        {
            LevelScore = 1;

            // Copied before tap-to-start can change state, so stateCheck holds WaitingToStart and
            // the first GameOver still differs from it.
            stateCheck = state;

            if (leaderboard.DoAuthenticate)
            {
                DebugDevBuild.Log("Authenticate LeaderBoards".StrColored(DebugColors.green));
                LeaderBoardCtrl.Authenticate();
            }
            else
            {
                DebugDevBuild.Log("DONT Authenticate LeaderBoards".StrColored(DebugColors.red));
            }


            InitDataObj = new InitData();
            if (InitDataObj == null)
                Debug.LogError("InitDataObj is null");

            // Seeding from the stored total means the interstitial gap is counted from the start
            // of this session, not from zero.
            interAdCount = PrefsCenter.GameOversCount;
            // On the very first session sound is switched on.
            if (PrefsCenter.Sessions == 0)
            {
                PrefsCenter.IsSoundOn = true;
            }
            // Incremented after the check, so the check sees 0 only on the very first launch.
            PrefsCenter.Sessions++;


            if (settings.UseTapToStart)
            {
                SetUpTapToStart();
            }

            // Pull control stays off until UpdatePlaying enables it, so no drag is read before
            // play begins.
            scSettings.PullCtrlObj.enabled = false;

            // Every subscription here has a matching removal in Dispose. The events are static, so
            // a missing removal would keep this instance receiving them after disposal.
            GameEvent.OnLevelComplete += LevelComplete;
            GameEvent.OnGameOverFromClose += GameOverFromClose;
            GameEvent.OnRestartLevel += RestartLevel;
            GameEvent.OnOutOfBounds += OutOfBounds;
            GameEvent.OnTimeUp += TimeUp;
            GameEvent.OnNewSpot += NewSpot;
            GameEvent.OnRestartGame += RestartGame;
            PullCtrl.OnThrowBall += OnThrowBall;


            // Test hooks mostly reuse the real handlers, so firing them runs the same flow as
            // play.
            GameTestEvent.RestartNewGame += RestartGame;
            GameTestEvent.RestartLevel += TestRestartLevel;
            GameTestEvent.GameOver += TestGameOver;
            GameTestEvent.OnTimeUp += TimeUp;
            GameTestEvent.OutOfBounds += OutOfBounds;
            GameTestEvent.GameOverWithGift += GameOverWithGift;
            GameTestEvent.GameOverWithVideo += GameOverWithVideo;
            GameTestEvent.LevelComplete += LevelComplete;
        }

        public void Dispose()
        {
            GameEvent.OnLevelComplete -= LevelComplete;
            GameEvent.OnGameOverFromClose -= GameOverFromClose;
            GameEvent.OnRestartLevel -= RestartLevel;
            GameEvent.OnOutOfBounds -= OutOfBounds;
            GameEvent.OnTimeUp -= TimeUp;
            GameEvent.OnNewSpot -= NewSpot;
            GameEvent.OnRestartGame -= RestartGame;
            PullCtrl.OnThrowBall -= OnThrowBall;

            GameTestEvent.RestartNewGame -= RestartGame;
            GameTestEvent.RestartLevel -= TestRestartLevel;
            GameTestEvent.GameOver -= TestGameOver;
            GameTestEvent.OnTimeUp -= TimeUp;
            GameTestEvent.OutOfBounds -= OutOfBounds;
            GameTestEvent.GameOverWithGift -= GameOverWithGift;
            GameTestEvent.GameOverWithVideo -= GameOverWithVideo;
            GameTestEvent.LevelComplete -= LevelComplete;
        }

        public void Tick()
        {
            // Every enum value has a branch, so the default branch asserts only on a value outside
            // GameStates.
            switch (state)
            {
                case GameStates.TapToStart:
                    UpdateTapToStart();
                    break;
                case GameStates.WaitingToStart:
                    StartingState();
                    break;
                case GameStates.Playing:
                    UpdatePlaying();
                    break;
                case GameStates.GameOver:
                    UpdateGameOver();
                    break;
                default:
                    Assert.That(false);
                    break;
            }
        }
        //ReSharper disable once InconsistentNaming
        void UpdateTapToStart()
        {
            // GameObject.Find returns only active objects, so this fires once no active MainMenu
            // is left and an active PanelTapToStart is present.
            if (!GameObject.Find("MainMenu") && GameObject.Find("PanelTapToStart"))
            {
                state = GameStates.WaitingToStart;
            }
        }
        /// <summary>
        /// Runs for a single frame per round. It resets the ball, moves the menu through
        /// InGameStart to InGameTimer, rolls a new wind speed, then switches to Playing.
        /// </summary>
        void StartingState()
        {
            ball.ChangeState(BallStates.Start);


            // Only a hidden cursor is set to Rotate. RestartState leaves it hidden, so a restart
            // shows it again here.
            if (punchCursor.CurrentState == PunchStates.NotShown && settings.BallCtrlType == BallCtrlTypes.RotateAndPower)
            {
                punchCursor.ChangeState(PunchStates.Rotate);
            }

            menuHandler.ChangeState(MenuStates.InGameStart);

            if (!PrefsCenter.IsTutorialPassed)
            {
                windGener.GenerateWindSpeed();

                menuHandler.ChangeState(MenuStates.InGameTimer);
            }
            else
            {
                windGener.GenerateWindSpeed();

                menuHandler.ChangeState(MenuStates.InGameTimer);
            }

            state = GameStates.Playing;
            // After this, any later GameOver differs from stateCheck, which arms UpdateGameOver.
            stateCheck = state;
        }

        void UpdatePlaying()
        {
            // RotateAndPower is a two-step shot: a press while rotating locks the direction and
            // starts power, and the release during power hides the cursor and punches the ball.
            switch (settings.BallCtrlType)
            {
                case BallCtrlTypes.RotateAndPower:
                    if (!GameObject.Find("MainMenu"))
                    {
                        // Presses are ignored only when the pointer is at x ≤ 134 and y ≥ 530
                        // pixels; for example (100, 600) is skipped while (100, 400) or (200, 600)
                        // counts.
                        if (Input.mousePosition.x > 134 || Input.mousePosition.y < 530)
                        {
                            // A pause from MenuEvent.BtnPause sets timeScale to 0, so no shot
                            // input is read while paused.
                            if (Time.timeScale == 1f)
                            {
                                if (punchCursor.CurrentState == PunchStates.Rotate && Input.GetMouseButtonDown(0))
                                {
                                    punchCursor.ChangeState(PunchStates.Power);
                                }
                                // Tested after the press branch, so a press and release in the
                                // same frame go from Rotate through Power straight to a punched
                                // ball.
                                if (Input.GetMouseButtonUp(0) && punchCursor.CurrentState == PunchStates.Power)
                                {
                                    punchCursor.ChangeState(PunchStates.NotShown);
                                    ball.ChangeState(BallStates.Punched);
                                }
                            }
                        }
                    }
                    break;
                case BallCtrlTypes.Pull:
                    // An enabled PullCtrl means this round is already armed. The pull start point
                    // is therefore set once, at the ball's position on the frame it becomes
                    // enabled.
                    if (scSettings.PullCtrlObj.enabled)
                        return;

                    scSettings.PullCtrlObj.enabled = true;
                    scSettings.PullCtrlObj.SetPosPullStartPoint(ball.Position);
                    break;

            }
        }

        void UpdateGameOver()
        {
            // Runs the body once per entry into GameOver. Example: state GameOver, stateCheck
            // Playing, LevelScore 3 after two cleared levels, so the loss is counted, TotalPoints
            // grows by 3 and the ball and wind stop; stateCheck then becomes GameOver and later
            // frames return here at once.
            if (state == stateCheck) return;

            PrefsCenter.GameOversCount++;
            PrefsCenter.TotalPoints += LevelScore;
            ball.ChangeState(BallStates.Dead);
            windGener.StopWind();
            if (settings.BallCtrlType == BallCtrlTypes.RotateAndPower)
            {
                punchCursor.ChangeState(PunchStates.NotShown);
            }
            
            
            stateCheck = state;
        }

        /// <summary>
        /// UpdateTapToStart then waits for the main menu to be gone before the round is set up.
        /// </summary>
        void SetUpTapToStart()
        {
            ball.SetActive(false);
            menuHandler.ChangeState(MenuStates.TapToStart);
            state = GameStates.TapToStart;
        }
        void SetAch(string ach)
        {
            // Without an initialized SteamManager, no achievement is set or stored.
            if (!SteamManager.Initialized)
                return;

            Steamworks.SteamUserStats.SetAchievement(ach);
            Steamworks.SteamUserStats.StoreStats();
        }
        void LevelComplete(bool isGroundTouch)
        {
            ball.ChangeState(BallStates.None);

            

            // isGroundTouch selects the hole-in-one text; otherwise the chip-in text is used.
            var textState = isGroundTouch ? settings.TextHoleInOne : settings.TextChipIn;

            // Matching is on the configured Settings strings, so these achievements fire only
            // while they read exactly "Hole in one" and "Chip in".
            if(textState == "Hole in one")
                SetAch("ACHIEVEMENT_HOLE_IN_ONE");
            if(textState == "Chip in")
                SetAch("ACHIEVEMENT_CHIP_IN");

            menuHandler.ChangeState(MenuStates.ShowText, textState);
            windGener.StopWind();

            // In level-test mode the score and level stay the same and no coroutine moves the menu
            // or camera on.
            if (!levelManager.IsLevelTest)
            {
                LevelScore++;
                levelManager.LevelNext();
                asyncProcessor.StartCoroutine(WaitAndLevelComplete(settings.DurTxtState));
            }
            // Runs in both modes; outside test mode it compares the score that was just raised.
            if (PrefsCenter.LvlBestScore < LevelScore)
                PrefsCenter.LvlBestScore = LevelScore;
        }

        /// <summary>
        /// Started through AsyncProcessor because this plain class has no StartCoroutine of its
        /// own. The menu and camera move on only after the text has shown for waitTime seconds.
        /// </summary>
        IEnumerator WaitAndLevelComplete(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);

            menuHandler.ChangeState(MenuStates.InGameStart);
            cameraCtrl.MoveToCurrentLevel();
        }

        /// <summary>
        /// Starts over from level 1. The level manager resets, the state goes back to
        /// WaitingToStart, and the camera uses SetToCurrentLevel rather than the MoveToCurrentLevel
        /// used after a completed level.
        /// </summary>
        void RestartGame()
        {


            LevelScore = 1;

            levelManager.RestartNewGame();

            RestartState();
            cameraCtrl.SetToCurrentLevel();
        }

        void RestartLevel(bool isReActiveCoin)
        {
            // Replays the current level; isReActiveCoin is passed straight on to the level
            // manager.
            levelManager.RestartLevel(levelManager.CurrentLevel, isReActiveCoin);

            RestartState();
        }

        /// <summary>
        /// Going back to WaitingToStart makes the next Tick run StartingState, which rolls new wind
        /// and brings the hidden cursor back to Rotate.
        /// </summary>
        void RestartState()
        {
            state = GameStates.WaitingToStart;

            ball.ChangeState(BallStates.Start);
            menuHandler.ChangeState(MenuStates.InGameStart);
            if (settings.BallCtrlType == BallCtrlTypes.RotateAndPower)
            {
                punchCursor.ChangeState(PunchStates.NotShown);
            }
        }

        void GameOverFromClose()
        {
            // The ad counter is checked before this loss is counted, because UpdateGameOver
            // increments GameOversCount on the next Tick. IsBonusesInMenuGameover is passed to the
            // game-over screen.
            state = GameStates.GameOver;
            if (settings.IsInterAdWhenBtnClose)
            {
                InterstitialAdShow();
            }
            menuHandler.ChangeState(MenuStates.GameOver, settings.IsBonusesInMenuGameover);
        }

        void OutOfBounds()
        {
            menuHandler.ChangeState(MenuStates.ShowText, settings.TextOutOfBounds);
            // Reads the "Sound" preference directly; only the value 1 plays the clip.
            if (PlayerPrefs.GetInt("Sound") == 1)
                auPlayer.Play(menuHandler.AudioSource, settings.ClipGameOver);

            // GameOver here lets the next Tick run UpdateGameOver; the post-game screens follow
            // after DurTxtState seconds.
            state = GameStates.GameOver;
            asyncProcessor.StartCoroutine(WaitAndBeforGameOverMenus(settings.DurTxtState));

            SetAch("ACHIEVEMENT_OUT_OF_BOUNDS");
        }

        void TimeUp()
        {
            menuHandler.ChangeState(MenuStates.ShowText, settings.TextTimeIsUp);
            if (PlayerPrefs.GetInt("Sound") == 1)
                auPlayer.Play(menuHandler.AudioSource, settings.ClipGameOver);

            // Same flow as OutOfBounds, but with the time-up text and the time-out achievement.
            state = GameStates.GameOver;
            asyncProcessor.StartCoroutine(WaitAndBeforGameOverMenus(settings.DurTxtState));
            SetAch("ACHIEVEMENT_TIME_OUT");
        }

        /// <summary>
        /// After the delay at most one post-game screen is chosen. Rate-us, once it is due, takes
        /// the place of the ad; the game has no rate-us screen, so it goes on to the game-over menu.
        /// </summary>
        IEnumerator WaitAndBeforGameOverMenus(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            
            // Set once a screen is chosen, so the later blocks skip.
            bool isMenuStateSelect = false;

            // RATE US
            if (PrefsCenter.GameOversCount >= InitDataObj.Rate.showAfter &&
                !PrefsCenter.IsRateUs && 
                !isMenuStateSelect &&
                InitDataObj.Rate.isEnabled)
            {
                PrefsCenter.IsRateUs = true;
                isMenuStateSelect = true;
                menuHandler.ChangeState(MenuStates.GameOver, true);
            }

            //REV 4 VIDEO
            if (LevelScore >= InitDataObj.Ads.revivePassedLevel &&
                !isMenuStateSelect &&
                InitDataObj.Ads.isUnityEnabled)
            {
            }
            //INTER ADS
            if (!isMenuStateSelect)
            {
                InterstitialAdShow();
            }

            //GIFT
            if (!isMenuStateSelect)
            {
                menuHandler.ChangeState(MenuStates.GameOver, true);
            }
        }

       

        #region Test

        void OnThrowBall(Vector2 velocity)
        {
            if (settings.BallCtrlType == BallCtrlTypes.RotateAndPower)
                return;

            // The wind blows along x, so it is added to the horizontal part only. Rotate-and-power
            // shots are left out because they are started in UpdatePlaying.
            ball.ChangeState(BallStates.Punched, settings.BallCtrlType, velocity.x + windGener.AddToVelocity, velocity.y);
        }

        void InterstitialAdShow()
        {
            // With AdMob disabled, the counter is never reset.
            if (!InitDataObj.Ads.isAdmobEnabled)
                return;


            // Mathf.Abs also covers a stored count that fell below interAdCount. Example:
            // interAdChance 3, interAdCount 4, GameOversCount 7 gives a gap of 3 ≥ 3, so
            // interAdCount becomes 7.
            if (Mathf.Abs(PrefsCenter.GameOversCount - interAdCount) >= InitDataObj.Ads.interAdChance)
            {
                interAdCount = PrefsCenter.GameOversCount;
            }
        }
        void InterstitialAdShowTest()
        {
            Debug.Log("InterstitialAdShowTest".StrColored(DebugColors.lime));
        }

        /// <summary>
        /// Re-arms a shot from a new spot without changing state: ball reset, new wind, timer menu,
        /// and in RotateAndPower the cursor goes to Rotate whatever its current state.
        /// </summary>
        void NewSpot()
        {
            ball.ChangeState(BallStates.Start);

            windGener.GenerateWindSpeed();

            menuHandler.ChangeState(MenuStates.InGameTimer);

            if (settings.BallCtrlType == BallCtrlTypes.RotateAndPower)
            {
                punchCursor.ChangeState(PunchStates.Rotate);
            }
        }

        void TestRestartLevel()
        {
            RestartLevel(true);
        }

        void TestGameOver()
        {
            menuHandler.ChangeState(MenuStates.GameOver);
            state = GameStates.GameOver;
        }
        void GameOverWithGift()
        {
            // Test helper: GiftCount is written as GameOversCount minus 100 (5 game overs gives
            // -95) before the game-over menu opens.
            PrefsCenter.GiftCount = PrefsCenter.GameOversCount - 100;
            menuHandler.ChangeState(MenuStates.GameOver, true);
            state = GameStates.GameOver;
        }

        void GameOverWithVideo()
        {
            PrefsCenter.RewVideoCount = PrefsCenter.GameOversCount - 100;
            menuHandler.ChangeState(MenuStates.GameOver, true);
            state = GameStates.GameOver;
        }
        #endregion

        [Serializable]
        public class Settings
        {
            [SerializeField] bool useTapToStart;
            [Tooltip("Gameover sound effect")]
            [SerializeField] AudioClipHolder clipGameOver;

            [Tooltip("Turn on/off probability of bonus appearance, when player finished game by pressing on BtnClose")]
            [SerializeField] bool bonusesInMenuGameover;
            [Tooltip("Turn on/off probability of interstitial ad appearance, when player finished game by pressing on BtnClose")]
            [SerializeField] bool interAdWhenBtnClose;

            [Tooltip("Duration of TxtState animation. e.g., OutOfBounds, TimesIsUp, etc")]
            [SerializeField] float durTxtState;
            [Space(5)]
            [SerializeField] string textOutOfBounds;
            [SerializeField] string textTimeIsUp;

            [Tooltip("Text, which appears, when ball hits flag and touch ground")]
            [SerializeField] string textHoleInOne;
            [Tooltip("Text, which appears, when ball hits flag without touching ground")]
            [SerializeField] string textChipIn;
            [Space(5)]
            [SerializeField]BallCtrlTypes ballCtrlType;

            public bool UseTapToStart { get { return useTapToStart; } }
            public AudioClipHolder ClipGameOver { get { return clipGameOver; } }
            public bool IsBonusesInMenuGameover { get { return bonusesInMenuGameover; } }
            public bool IsInterAdWhenBtnClose { get { return interAdWhenBtnClose; } }
            public float DurTxtState { get { return durTxtState; } }
            public string TextOutOfBounds { get { return textOutOfBounds; } }
            public string TextTimeIsUp { get { return textTimeIsUp; } }
            public string TextHoleInOne { get { return textHoleInOne; } }
            public string TextChipIn { get { return textChipIn; } }
            public BallCtrlTypes BallCtrlType { get{return ballCtrlType;} }
        }

        [Serializable]
        public class SceneSettings
        {
            
            [SerializeField] PullCtrl pullCtrl;


            public PullCtrl PullCtrlObj { get { return pullCtrl; } }


        }



    }


}
