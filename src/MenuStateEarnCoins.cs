/*
 * Shows the reward panel with a coin amount fixed when the state is built, and banks that amount
 * when the player confirms. Start raises the faded background and the panel, writes the amount and
 * starts listening for MenuEvent.OnGetCoins. GetCoins adds the amount to the saved total and hands
 * control to the GameOver state. Stop removes the listener and hides both objects again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuickGolf
{
    public class MenuStateEarnCoins : MenuState
    {
        private readonly Settings settings;
        private readonly SceneObjSettings scSettings;
        private readonly AudioPlayer auPlayer;
        /// <summary>
        /// Amount passed in by the previous state as a constructor argument. It is 0 when none is
        /// given, and then the panel shows 0 and adds nothing.
        /// </summary>
        private int coinsEarned;

        public MenuStateEarnCoins(Settings settings, SceneObjSettings scSettings, AudioPlayer auPlayer, MenuHandler menuHandler, int coinsEarned = 0) : base(menuHandler)
        {
            this.settings = settings;
            this.scSettings = scSettings;
            this.auPlayer = auPlayer;
            this.coinsEarned = coinsEarned;
        }

        public override void Start()
        {
            menuHandler.BackGroundFaded.SetActive(true);
            scSettings.PanelCoinsEarned.SetActive(true);
            scSettings.TxtEarnedCoins.text = "" + coinsEarned;
            MenuEvent.OnGetCoins += GetCoins;
        }

        private void GetCoins()
        {
            // Adds to the stored total before switching to GameOver, whose Start displays
            // PrefsCenter.CoinsCount. For example, 100 saved plus 25 earned leaves 125.
            PrefsCenter.CoinsCount += coinsEarned;
            menuHandler.ChangeState(MenuStates.GameOver);

            if (PlayerPrefs.GetInt("Sound") == 1) auPlayer.Play(menuHandler.AudioSource, settings.ClipGetCoins);           
        }

        public override void Stop()
        {
            MenuEvent.OnGetCoins -= GetCoins;
            scSettings.PanelCoinsEarned.SetActive(false);
            menuHandler.BackGroundFaded.SetActive(false);
        }

        [System.Serializable]
        public class SceneObjSettings
        {
            [Tooltip("Text, which shows how many coins were earned")]
            [SerializeField] private Text txtEarnedCoins;
            [Tooltip("CoinsEarned panel")]
            [SerializeField] private GameObject panelCoinsEarned;

            public Text TxtEarnedCoins { get { return txtEarnedCoins; } }
            public GameObject PanelCoinsEarned { get { return panelCoinsEarned; } }
        }

        [System.Serializable]
        public class Settings
        {
            [Tooltip("Get coins sound effect")]
            [SerializeField] private AudioClipHolder getCoins;

            public AudioClipHolder ClipGetCoins { get { return getCoins; } }
        }
    }
}
