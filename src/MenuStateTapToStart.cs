/*
 * Shows the tap-to-start panel and keeps its caption's scale intact. The constructor caches the
 * caption transform, and Start shows the panel and records that scale. Stop clears all DOTween
 * tweens, puts the recorded scale back and hides the panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace QuickGolf
{
    public class MenuStateTapToStart : MenuState
    {
        private Vector3 initTapToStartScale;
        private readonly SceneSettings scSettings;
        private readonly Transform transTap2Start;

        public MenuStateTapToStart(MenuHandler menuHandler, SceneSettings scSettings, Settings settings) : base(menuHandler)
        {
            this.scSettings = scSettings;
            // Cached once at construction, so scSettings must already hold the caption when the
            // state is built.
            transTap2Start = scSettings.TxtTapToStart.transform;
        }

        public override void Start()
        {
            scSettings.PanelTapToStart.SetActive(true);
            initTapToStartScale = transTap2Start.localScale;
        }

        public override void Stop()
        {
            // Kills every active tween, including any that scales the caption, so the scale
            // restored next is not overwritten.
            DOTween.Clear();

            transTap2Start.localScale = initTapToStartScale;
            scSettings.PanelTapToStart.SetActive(false);
        }

        #region variables
        [System.Serializable]
        public class SceneSettings
        {
            [Tooltip("TapToStart Panel")]
            [SerializeField] private GameObject panelTapToStart;
            [SerializeField] private Text txtTapToStart;

            public GameObject PanelTapToStart { get { return panelTapToStart; } }
            public Text TxtTapToStart { get { return txtTapToStart; } }
        }

        /// <summary>
        /// Tuning values for the caption animation, exposed only through read-only properties.
        /// </summary>
        [System.Serializable]
        public class Settings
        {
            [Tooltip("Time phase duration of txtTapToStart animation")]
            [SerializeField] private float animDuration;
            [Tooltip("Coefficient of txtTapToStart scale increasing")]
            [SerializeField] private float coeffScaler;

            public float AnimDuration { get { return animDuration; } }
            public float CoeffScaler { get { return coeffScaler; } }
        }
        #endregion
    }
}
