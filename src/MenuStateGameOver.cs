/*
 * Runs the game-over screen. It shows the best level, coin total and reached level, posts the
 * level to a Steam leaderboard, and wires the screen's buttons and the rewarded-video callback.
 * Start records the Themes button's scale, and if any locked theme is affordable it shows the
 * new-theme sign and starts an endless wobble and pulse on that button. Stop kills the tweens,
 * unsubscribes every handler and restores the scale. Handlers switch states through
 * menuHandler.ChangeState, restart the game, toggle sound or open leaderboards. A finished
 * rewarded video moves to EarnCoins with a random amount.
 */
using System.Collections;
using DG.Tweening;
using ModestTree;
using UnityEngine;
using UnityEngine.UI;

namespace QuickGolf
{
    public class MenuStateGameOver : MenuState
    {
        private readonly Settings settings;
        private readonly SceneObjSettings scSettings;
        private readonly AudioPlayer auPlayer;
        private readonly AsyncProcessor asyncProc;
        private readonly LeaderBoardSettings.Settings leaderboard;

        /// <summary>
        /// Both sequences are created once per instance and filled only by BtnsAnimation.
        /// DOTween.Clear in Stop kills them along with every other tween.
        /// </summary>
        private readonly Sequence seqThemeAngles = DOTween.Sequence();
        private readonly Sequence seqThemeScale = DOTween.Sequence();
        private Vector3 initBtnThemeScale;

        /// <summary>
        /// Constructor flag, false by default, that turns on the gift counter check in Start.
        /// </summary>
        private bool useBonuses;

        public MenuStateGameOver(Settings settings, SceneObjSettings scSettings, MenuHandler menuHandler, AudioPlayer auPlayer, 
            AsyncProcessor asyncProc, GameController gameCtrl, 
            LeaderBoardSettings.Settings leaderboard, ShareSettings.Settings share, bool useBonuses = false) : base(menuHandler)
        {
            this.settings = settings;
            this.scSettings = scSettings;
            this.auPlayer = auPlayer;
            this.asyncProc = asyncProc;
            this.useBonuses = useBonuses;
            this.leaderboard = leaderboard;
        }

        public override void Start()
        {
            // The reset button is touched only on iPhone with UseBtnResetAchiev set. There it is
            // shown in debug builds and hidden otherwise; on other platforms it keeps its scene
            // state.
            if (scSettings.BtnResetAchievs != null)
                if(Application.platform == RuntimePlatform.IPhonePlayer ){
                    if (settings.UseBtnResetAchiev)
                        scSettings.BtnResetAchievs.SetActive(Debug.isDebugBuild);    
                }
            // Read before the rotation reset and any tween, so Stop can put the resting scale
            // back.
            initBtnThemeScale = scSettings.BtnThemes.localScale;
            scSettings.SignNewTheme.SetActive(false);
            scSettings.BtnThemes.localEulerAngles = Vector3.zero;

            scSettings.PanelGameOver.SetActive(true);
            menuHandler.BackGroundFaded.SetActive(true);  
            scSettings.TxtBestLvlNumb.text = "" + PrefsCenter.LvlBestScore;
            scSettings.TxtCoinsQTY.text = "" + PrefsCenter.CoinsCount;
            scSettings.TxtLvlAchieve.text = "LEVEL " + menuHandler.LevelScore;
            
            //Upload Steam score
            if (SteamManager.Initialized){
                // Uploads the reached level under a fixed leaderboard name, only once the Steam
                // API has been initialized. The completion callback does nothing.
                LapinerTools.Steam.SteamLeaderboardsMain.Instance.UploadScore( "★ ★ ★   TOP   ★ ★ ★", menuHandler.LevelScore, (p_onUploadedScore) => {
                });
            }

            bool isGiftShowed = false;
            if(useBonuses) { 
                // Takes the absolute gap between the game-over count and the gift count. With
                // GiftShowEvery 3, GameOversCount 7 and GiftCount 4 the gap is 3, so GiftCount
                // moves up to 7 and the next trigger needs three more game overs.
                if (Mathf.Abs(PrefsCenter.GameOversCount - PrefsCenter.GiftCount) >= settings.GiftShowEvery && !isGiftShowed)
                {
                    isGiftShowed = true;
                    PrefsCenter.GiftCount = PrefsCenter.GameOversCount;
                }
            }

            // Stops at the first theme that is locked yet affordable, so the animation starts at
            // most once per Start.
            foreach (UITheme uITheme in menuHandler.MenuThemes)
            {
                if (!uITheme.IsThemeUnlock && uITheme.CanAfford)
                {
                    scSettings.SignNewTheme.SetActive(true);
                    BtnsAnimation(scSettings.BtnThemes, initBtnThemeScale, 1.05f, seqThemeAngles, seqThemeScale);
                    break;
                }
            }

            // Each subscription here has a matching removal in Stop, so the handlers are live only
            // while this state is active.
            MenuEventGameOver.OnBtnThemesShow += ClickBtnThemesShow;
            MenuEventGameOver.OnBtnLike += ClickBtnLike;
            MenuEventGameOver.OnBtnSound += BtnSound;
            MenuEventGameOver.OnBtnRestart += ClickBtnRestart;
            MenuEventGameOver.OnBtnLeadeBoards += ClickBtnLeaderBords;
            MenuEventGameOver.OnBtnResetAchievs += ClickResetAchievs;
            AdsCtrl.OnRewVideoFinished += RewVideoFinished;
        }

        public override void Update()
        {
           
        }

        public override void Stop()
        {
            // Clears every DOTween tween, not only this state's two sequences.
            DOTween.Clear();

            MenuEventGameOver.OnBtnThemesShow -= ClickBtnThemesShow;
            MenuEventGameOver.OnBtnLike -= ClickBtnLike;
            MenuEventGameOver.OnBtnSound -= BtnSound;
            MenuEventGameOver.OnBtnRestart -= ClickBtnRestart;
            MenuEventGameOver.OnBtnLeadeBoards -= ClickBtnLeaderBords;
            MenuEventGameOver.OnBtnResetAchievs -= ClickResetAchievs;
            AdsCtrl.OnRewVideoFinished -= RewVideoFinished;

            // Runs after the tweens are killed, so no running scale tween can overwrite the
            // restored scale.
            scSettings.BtnThemes.localScale = initBtnThemeScale;
            menuHandler.BackGroundFaded.SetActive(false);
            scSettings.PanelGameOver.SetActive(false);
        }

        /// <summary>
        /// Rocks trans about Z between -24 and +24 degrees and pulses its X and Y scale by scaler.
        /// Each leg takes 1.1 s and both sequences loop without end. With initScale (1,1,1) and
        /// scaler 1.05, the scale swings between (1.05,1.05,1) and (1,1,1), and Z scale is left as
        /// it is.
        /// </summary>
        private void BtnsAnimation(Transform trans, Vector3 initScale, float scaler, Sequence seqAngles, Sequence seqScale)
        {
            int angleCoeff = -24;
            // Sets the starting tilt to -24, so the first leg swings to +24 and the second swings
            // back.
            trans.SetAngleZ(angleCoeff);

            Vector3 angleFirst = new Vector3(trans.localRotation.x, trans.localRotation.y, -angleCoeff);
            Vector3 angleSecond = new Vector3(trans.localRotation.x, trans.localRotation.y, angleCoeff);

            Vector3 scaleMax = new Vector3(initScale.x * scaler, initScale.y * scaler, initScale.z);
            Vector3 scaleMin = new Vector3(initScale.x, initScale.y, initScale.z);

            float timeAngle = 1.1f;

            seqAngles.Append(trans.DOLocalRotate(angleFirst, timeAngle));
            seqAngles.Append(trans.DOLocalRotate(angleSecond, timeAngle));
            // A loop count of -1 repeats the sequence until it is killed, here by DOTween.Clear in
            // Stop.
            seqAngles.SetLoops(-1);

            seqScale.Append(trans.DOScale(scaleMax, timeAngle));
            seqScale.Append(trans.DOScale(scaleMin, timeAngle));
            seqScale.SetLoops(-1);
        }


        private void RewVideoFinished()
        {
            // Draws a coin amount between the ads data minimum and maximum and hands it to
            // EarnCoins as its constructor argument.
            int rndCoins = Tools.RandomInt(menuHandler.AdsDataObj.minCoins, menuHandler.AdsDataObj.maxCoins);
            menuHandler.ChangeState(MenuStates.EarnCoins, rndCoins);
        }


        private void ClickBtnThemesShow()
        {
            if (PlayerPrefs.GetInt("Sound") == 1) auPlayer.Play(menuHandler.AudioSource, menuHandler.Click);
            menuHandler.ChangeState(MenuStates.ThemeShow);
        }

        private void ClickBtnLike()
        {
            if (PlayerPrefs.GetInt("Sound") == 1) auPlayer.Play(menuHandler.AudioSource, menuHandler.Click);
            Application.OpenURL(settings.LinkToLike);
        } 

        private void ClickBtnRestart()
        {
            if (PlayerPrefs.GetInt("Sound") == 1) auPlayer.Play(menuHandler.AudioSource, menuHandler.Click);
            GameEvent.OnRestartGame();
        }

        private void BtnSound()
        {
            // The sprite is chosen from the value before toggling: when sound was on, the button
            // now shows SoundOff, and then the flag is flipped.
            scSettings.IconSound.sprite = PrefsCenter.IsSoundOn ? settings.SoundOff : settings.SoundOn;
            PrefsCenter.IsSoundOn = !PrefsCenter.IsSoundOn;
            if (PlayerPrefs.GetInt("Sound") == 1) auPlayer.Play(menuHandler.AudioSource, menuHandler.Click);        
        }

        private void ClickBtnGift()
        {
            if (PlayerPrefs.GetInt("Sound") == 1) auPlayer.Play(menuHandler.AudioSource, menuHandler.Click);
            menuHandler.ChangeState(MenuStates.Gift);
        }

        private void ClickBtnLeaderBords()
        {    
            DebugDevBuild.Log("ClickBtnLeaderBords".StrColored(DebugColors.blue) + leaderboard.LeaderboardID);
            // Nothing happens unless leaderboard authentication is enabled in the settings.
            if (!leaderboard.DoAuthenticate) return;
            // Reports the best level before opening the board, so the shown ranking includes it.
            LeaderBoardCtrl.ReportScore(PrefsCenter.LvlBestScore, leaderboard.LeaderboardID);
            LeaderBoardCtrl.ShowLeaderboard(leaderboard.LeaderboardID, leaderboard.DoOpenDirectly);
            if (leaderboard.UseAchievs) LeaderBoardCtrl.ReportAchievements(leaderboard.Achievements);
        }

        private void ClickBtnAchievsShow()
        {
            DebugDevBuild.Log("ClickBtnAchievsShow".StrColored(DebugColors.blue));
            if (!leaderboard.DoAuthenticate) return;
            LeaderBoardCtrl.ReportAchievements(leaderboard.Achievements);
            LeaderBoardCtrl.ShowAchievments();
        }

        private void ClickResetAchievs()
        {
            if (!leaderboard.DoAuthenticate) return;
            LeaderBoardCtrl.ResetAchievements();
        }

        private void ClickBtnShare()
        {
            asyncProc.StartCoroutine(IEShare());
        }

        /// <summary>
        /// Hides the panel and the faded background, then plays the camera-shot clip after 0.01 s
        /// when sound is on. Both are shown again about 0.6 s after that.
        /// </summary>
        private IEnumerator IEShare()
        {
            ShowPanel(false);

            yield return new WaitForSeconds(0.01f);
            if (PlayerPrefs.GetInt("Sound") == 1) auPlayer.Play(menuHandler.AudioSource, settings.ClipCameraShot);
            yield return new WaitForSeconds(0.5f);

            yield return new WaitForSeconds(0.1f);
            ShowPanel(true);
        }
   
        /// <summary>
        /// Toggles the game-over panel together with the faded background.
        /// </summary>
        private void ShowPanel(bool isShow)
        {
            menuHandler.BackGroundFaded.SetActive(isShow); 
            scSettings.PanelGameOver.SetActive(isShow);
        }

        #region Vars
        [System.Serializable]
        public class SceneObjSettings
        {
            [Tooltip("GameOver Panel")]
            [SerializeField] private GameObject panelGameOver;
            [SerializeField] private GameObject btnResetAchievs;
            [Tooltip("Themes button")]
            [SerializeField] private Transform btnThemes;
            [Tooltip("Text, which shows best level score")]
            [SerializeField] private Text txtBestLvlNumb;
            [Tooltip("Text, which shows current achieved level")]
            [SerializeField] private Text txtLvlAchieve;
            [Tooltip("Text, which shows coins quantity")]
            [SerializeField] private Text txtCoinsQTY;
            [Tooltip("Image object of sound button")]
            [SerializeField] private Image iconSound;
            [Tooltip("Sign, when new theme is available for unlocking")]
            [SerializeField] private GameObject signNewTheme;



            public GameObject PanelGameOver { get { return panelGameOver; } }
            public Transform BtnThemes { get { return btnThemes; } }
            public Text TxtBestLvlNumb { get { return txtBestLvlNumb; } }
            public Text TxtLvlAchieve { get { return txtLvlAchieve; } }
            public Text TxtCoinsQTY { get { return txtCoinsQTY; } }
            public Image IconSound{ get { return iconSound; } }
            public GameObject SignNewTheme { get { return signNewTheme; } }

            public GameObject BtnResetAchievs { get { return btnResetAchievs; } }
        }

        [System.Serializable]
        public class Settings
        {
            [Tooltip("Clip of camera shot")]
            [SerializeField] private AudioClipHolder clipCameraShot;

            [Space(5f)]
            [Tooltip("Sprite of sound button, when sound is on")]
            [SerializeField] private Sprite soundOn;
            [Tooltip("Sprite of sound button, when sound is off")]
            [SerializeField] private Sprite soundOff;

            /// <summary>
            /// Gift interval counted in game overs, limited to 1–15 in the inspector and compared
            /// in Start against the gap between the two counters.
            /// </summary>
            [Space(5f)]
            [Tooltip("Frequency of how often gift button, is going to show ")]
            [Range(1, 15)]
            [SerializeField] private int giftShowEvery;

            [Space(5f)]
            [Tooltip("Link, which is opened after click BtnLike ")]
            [SerializeField] private string linkToLike;

            /// <summary>
            /// Takes effect only on iPhone; see the platform check in Start.
            /// </summary>
            [Tooltip("Use BtnResetAchievs button on scene")]
            [SerializeField] private bool useBtnResetAchiev;

            public AudioClipHolder ClipCameraShot { get { return clipCameraShot; } }

            public int GiftShowEvery { get { return giftShowEvery; } }
            public string LinkToLike { get { return linkToLike; } }

            public Sprite SoundOn { get { return soundOn; } }
            public Sprite SoundOff { get { return soundOff; } }

            public bool UseBtnResetAchiev { get { return useBtnResetAchiev; } }   
        }
        #endregion
    }
}
