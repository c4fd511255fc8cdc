/*
 * A menu state that only toggles one panel taken from scene settings, with the PrefsCenter flag
 * written when the state stops.
 */
using UnityEngine;

namespace QuickGolf
{
	/// <summary>
	/// Tutorial screen; leaving it marks the tutorial as passed.
	/// </summary>
	public class MenuStateTutorial : MenuState
	{
		private readonly SceneObjSettings scSettings;

		public MenuStateTutorial(SceneObjSettings scSettings, MenuHandler menuHandler) : base(menuHandler)
		{
			this.scSettings = scSettings;
		}

		public override void Start()
		{
			scSettings.PanelTutorial.SetActive(true);
		}

		public override void Stop()
		{
			scSettings.PanelTutorial.SetActive(false);
			// Written on every Stop; if the state is started but never stopped, the flag stays
			// unset.
			PrefsCenter.IsTutorialPassed = true;
		}

		[System.Serializable]
		public class SceneObjSettings
		{
			[SerializeField] private GameObject panelTutorial;

			public GameObject PanelTutorial { get { return panelTutorial; } }
		}
	}
}
