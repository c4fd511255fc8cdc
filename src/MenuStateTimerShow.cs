using UnityEngine;

namespace QuickGolf
{
	/// <summary>
	/// In-game timer: counts the shot's time down on the indicator and raises GameEvent.OnTimeUp once at zero.
	/// The close button ends the game from here.
	/// </summary>
	public class MenuStateTimerShow : MenuState
	{
		private readonly Settings settings;
		private float timeLeft;
		private bool isTimeUp;

		public MenuStateTimerShow(Settings settings, MenuHandler menuHandler) : base(menuHandler)
		{
			this.settings = settings;
		}

		public override void Start()
		{
			menuHandler.PanelInGame.SetActive(true);
			menuHandler.Clock.gameObject.SetActive(true);
			menuHandler.BtnClose.SetActive(true);
			menuHandler.Indicator.fillAmount = 1f;
			timeLeft = settings.TimerDuration;

			MenuEvent.OnBtnClose += Close;
		}

		public override void Update()
		{
			base.Update();

			// Scaled time, so the clock stands still while paused.
			timeLeft -= Time.deltaTime;
			menuHandler.Indicator.fillAmount = Mathf.Max(timeLeft, 0f) / settings.TimerDuration;
			if (timeLeft <= 0f && !isTimeUp)
			{
				isTimeUp = true;
				GameEvent.OnTimeUp();
			}
		}

		public override void Stop()
		{
			MenuEvent.OnBtnClose -= Close;

			menuHandler.PanelInGame.SetActive(false);
			menuHandler.Clock.gameObject.SetActive(false);
			menuHandler.BtnClose.SetActive(false);
		}

		private void Close()
		{
			GameEvent.OnGameOverFromClose();
		}

		[System.Serializable]
		public class Settings
		{
			[Tooltip("Seconds for one shot")]
			[SerializeField] private float timerDuration;

			public float TimerDuration { get { return timerDuration; } }
		}
	}
}
