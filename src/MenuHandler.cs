/*
 * Keeps one active menu screen as a MenuState object and swaps it on request. ChangeState records
 * the MenuStates value, stops the old screen, builds the new one through MenuStateFactory with any
 * extra arguments and starts it. Tick forwards each frame to the active screen's Update, and
 * Dispose disposes it. The handler also exposes scene UI objects, settings and GameController
 * values (level score, ads and rate data) for the screens, and routes MenuTestEvent hooks to
 * ChangeState.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;


#pragma warning disable 649

namespace QuickGolf
{
	public class MenuHandler : ITickable, IInitializable, IDisposable
	{
	    /// <summary>
	    /// Field-injected; GameController field-injects this handler back, so they refer to each
	    /// other.
	    /// </summary>
	    [Inject] GameController gameCtrl;
		[Inject] ThemesController themCtrl;

        public const string STR_METER_PER_SEC = " m/s";

		readonly MenuSettings settings;
		readonly SceneObjSettings sceneSettings;
		readonly MenuStateFactory stateFactory;
		readonly WindSpeedGenerator windGener;



		/// <summary>
		/// Null until the first ChangeState, which is why Dispose checks it before disposing.
		/// </summary>
		MenuState state;
		List<UITheme> menuThemes = new List<UITheme>();

		public MenuHandler(MenuSettings settings, SceneObjSettings sceneSettings,
						   MenuStateFactory stateFactory, AsyncProcessor async)
		{
			this.stateFactory = stateFactory;
			this.settings = settings;
			this.sceneSettings = sceneSettings;
			Async = async;
		}

	    /// <summary>
	    /// Set before the old screen stops, so its Stop already sees the new value.
	    /// </summary>
	    public MenuStates State { get; private set; }
		public GameObject PanelInGame { get { return sceneSettings.PanelInGame; } }
		public List<UITheme> MenuThemes { get { return menuThemes; } }
        public GameObject BackGroundFaded
		{
			get { return sceneSettings.BackGroundFade; }
		}
		public GameObject BtnClose
		{
			get { return sceneSettings.BtnClose; }
		}
		public Text TxtGameState
		{
			get { return sceneSettings.TxtGameState; }
		}
		public Text TxtLevelNumb
		{
			get { return sceneSettings.TxtLevelNumb; }
		}
		public Image Indicator
		{
			get { return sceneSettings.Indicator; }
		}
        public RectTransform Clock
		{
			get { return sceneSettings.Clock; }
		}

		/// <summary>
		/// Read from GameController on each access; InitDataObj exists only after
		/// GameController.Initialize has run.
		/// </summary>
		public int LevelScore { get { return gameCtrl.LevelScore; } }
	    public AdsData AdsDataObj { get {return gameCtrl.InitDataObj.Ads;}}
	    public RateData RateDataObj { get {return gameCtrl.InitDataObj.Rate;}}
		public AsyncProcessor Async { get; private set; }

	    public AudioSource AudioSource { get { return sceneSettings.MenuAudioSrc; } }
		public AudioClipHolder Click { get { return settings.Click; } }
		public SceneObjSettings ScSettings { get { return sceneSettings; } }


        public void Initialize()
		{
			// string.Empty + 1 yields "1", so the level label starts at 1.
			TxtLevelNumb.text = string.Empty + 1;

            sceneSettings.WindArrowHolder.SetActive(false);

            MenuTestEvent.InGameStart += InGameStart;
			MenuTestEvent.InGameTimer += InGameTimer;
            MenuTestEvent.GameOver += GameOver;
			MenuTestEvent.ShowText += ShowText;
			MenuTestEvent.RateUs += RateUs;
			MenuTestEvent.Gift += Gift;
			MenuTestEvent.EarnCoins += EarnCoins;
			MenuTestEvent.ThemeShow += ThemeShow;
			MenuTestEvent.RewardedVideo += RewardedVideo;
			MenuTestEvent.Tutorial += Tutorial;
		}

	    public void Tick()
		{
			state.Update();
		}

		/// <summary>
		/// Disposes the active screen, then removes every hook that Initialize added, which keeps
		/// the static test events from reaching a disposed handler.
		/// </summary>
		public void Dispose()
		{
		    if (state != null)
				state.Dispose();		    

			MenuTestEvent.InGameStart -= InGameStart;
			MenuTestEvent.InGameTimer -= InGameTimer;
			MenuTestEvent.GameOver -= GameOver;
			MenuTestEvent.ShowText -= ShowText;
			MenuTestEvent.RateUs -= RateUs;
			MenuTestEvent.Gift -= Gift;
			MenuTestEvent.EarnCoins -= EarnCoins;
			MenuTestEvent.ThemeShow -= ThemeShow;
			MenuTestEvent.RewardedVideo -= RewardedVideo;
			MenuTestEvent.Tutorial -= Tutorial;
		}

	    #region Test

		void Tutorial()
		{
			ChangeState(MenuStates.Tutorial);
		}

	    void RewardedVideo()
		{
			ChangeState(MenuStates.Revive4Video);
		}

		void InGameTimer()
		{
		    ChangeState(MenuStates.InGameTimer);
		}

		void ThemeShow()
		{
		    ChangeState(MenuStates.ThemeShow);
		}

		void EarnCoins(int value)
		{
		    ChangeState(MenuStates.EarnCoins, value);
		}

	    void GameOver()
		{
		    ChangeState(MenuStates.GameOver);
		}

	    void InGameStart()
		{			
		    ChangeState(MenuStates.InGameStart);
		}

	    void ShowText(string message)
		{
		    ChangeState(MenuStates.ShowText, message);
		}

	    void Gift()
		{
		    ChangeState(MenuStates.Gift);
		}

	    void RateUs()
		{
		}

	    #endregion

		/// <summary>
		/// The old screen is stopped before the new one is created and started. constructorArgs go
		/// to the factory unchanged; for example, ShowText passes its message string and
		/// GameController passes a bool for GameOver.
		/// </summary>
		public void ChangeState(MenuStates state, params object[] constructorArgs)
		{
			State = state;

			if (this.state != null)
				this.state.Stop();

			this.state = stateFactory.Create(state, constructorArgs);
			this.state.Start();
		}


		/// <summary>
		/// Scene UI references set in the inspector and read through the handler's getters.
		/// </summary>
		[Serializable]
		public class SceneObjSettings
		{
			[Space(5)]
			[SerializeField] AudioSource menuAudioSrc;
		    [SerializeField] GameObject panelInGame;
		    [SerializeField] GameObject backGroundFade;
		    [SerializeField] GameObject btnClose;
            [SerializeField] Text txtGameState;
			[SerializeField] Text txtLevel;
			[SerializeField] RectTransform clock;
			[SerializeField] Image indicator;
			[SerializeField] Text txtLevelNumb;


			[Header("Wind objs")]
			[SerializeField] GameObject windArrowHolder;
			[SerializeField] Text txtWindSpeed;
			[SerializeField] Transform windArrow;

			public AudioSource MenuAudioSrc { get { return menuAudioSrc; } }
			public GameObject PanelInGame { get { return panelInGame; } }
			public GameObject BackGroundFade { get { return backGroundFade; } }
			public GameObject BtnClose { get { return btnClose; } }
			public Text TxtGameState { get { return txtGameState; } }
			public Text TxtLevel { get { return txtLevel; } }
			public RectTransform Clock { get { return clock; } }
			public Image Indicator { get { return indicator; } }
			public Text TxtLevelNumb { get { return txtLevelNumb; } }
		    public GameObject WindArrowHolder { get { return windArrowHolder; } }
		    public Text TxtWindSpeed { get { return txtWindSpeed; } }
		    public Transform WindArrow { get { return windArrow; } }
		}

		[Serializable]
		public class MenuSettings
		{
			[SerializeField] AudioClipHolder click;

			public AudioClipHolder Click { get { return click; } }
		}
	}
}
