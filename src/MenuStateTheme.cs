/*
 * Shows the themes panel over the faded background with the player's coin count, and returns to
 * GameOver when Back is pressed. Start subscribes BuyTheme to the purchase signal so the count
 * refreshes after a purchase, and subscribes Back to MenuEvent.OnBackFromThemes. Stop removes both
 * handlers and hides the panel. Settings holds colors, labels and clips for theme buttons, with
 * defaults set in code.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace QuickGolf
{
    public class MenuStateTheme : MenuState
    {
        private readonly SceneObjSettings scSettings;
        private readonly AudioPlayer auPlayer;
        private SignalThemeBuy signalThemeBuy;

        public MenuStateTheme(SceneObjSettings scSettings, AudioPlayer auPlayer, SignalThemeBuy signalThemeBuy, MenuHandler menuHandler) : base(menuHandler)
        {
            this.scSettings = scSettings;
            this.auPlayer = auPlayer;
            this.signalThemeBuy = signalThemeBuy;
        }

        public override void Start()
        {
            menuHandler.BackGroundFaded.SetActive(true);
            scSettings.PanelThemes.SetActive(true);

            scSettings.TxtCoinsQTY.text = "" + PrefsCenter.CoinsCount;

            // Paired with the removal in Stop and again in Dispose.
            signalThemeBuy += BuyTheme;
            MenuEvent.OnBackFromThemes += Back;
        }

        public override void Stop()
        {
            MenuEvent.OnBackFromThemes -= Back;
            signalThemeBuy -= BuyTheme;

            menuHandler.BackGroundFaded.SetActive(false);
            scSettings.PanelThemes.SetActive(false);
        }

        public override void Dispose()
        {
            // Disposal removes the purchase handler as well as Stop does.
            signalThemeBuy -= BuyTheme;
        }

        /// <summary>
        /// Plays the click only when the stored "Sound" preference is 1, then switches back to
        /// GameOver, whose Stop path hides this panel.
        /// </summary>
        private void Back()
        {
            if (PlayerPrefs.GetInt("Sound") == 1) auPlayer.Play(menuHandler.AudioSource, menuHandler.Click);
            menuHandler.ChangeState(MenuStates.GameOver);
        }

        private void BuyTheme()
        {
            // Re-reads the saved total after a purchase so the panel shows the current count.
            scSettings.TxtCoinsQTY.text = "" + PrefsCenter.CoinsCount;
        }

        #region scr vars
        [System.Serializable]
        public class SceneObjSettings
        {
            [Tooltip("Menu object PanelThemes")]
            [SerializeField] private GameObject panelThemes;
            [Tooltip("Menu object TxtCoinsQTY")]
            [SerializeField] private Text txtCoinsQTY;

            public GameObject PanelThemes { get { return panelThemes; } }
            public Text TxtCoinsQTY { get { return txtCoinsQTY; } }
        }
        #endregion
        #region other vars    
        [System.Serializable]
        public class Settings
        {
            [SerializeField] private AudioClipHolder notAvailable;
            [SerializeField] private AudioClipHolder openTheme;
            [SerializeField] private AudioClipHolder selectTheme;

            /// <summary>
            /// Code defaults hold until overridden in the inspector: opaque RGB 255,205,0 for the
            /// active button and white for the selected one.
            /// </summary>
            [Space(5f)]
            [Tooltip("Color of active button")]
            [SerializeField] private Color32 colActiveBtn = new Color32(255, 205, 0, 255);
            [Tooltip("Color of selected button")]
            [SerializeField] private Color32 colSelectBtn = Color.white;

            [Space(5f)]
            [Tooltip("Text of active theme")]
            [SerializeField] private string textActive = "ACTIVE";
            [Tooltip("Text of selected theme")]
            [SerializeField] private string textSelect = "SELECT";

            public AudioClipHolder NotAvailable { get { return notAvailable; } }
            public AudioClipHolder ClipOpenTheme { get { return openTheme; } }
            public AudioClipHolder SelectTheme { get { return selectTheme; } }

            public Color32 ColActiveBtn { get { return colActiveBtn; } }
            public Color32 ColSelectBtn { get { return colSelectBtn; } }

            public string TextActive { get { return textActive; } }
            public string TextSelect { get { return textSelect; } }

            /// <summary>
            /// Unlike the other members, this is a settable runtime value rather than serialized
            /// data.
            /// </summary>
            public UITheme SelectedUITheme { get; set; }
        }
        #endregion
    }
}
