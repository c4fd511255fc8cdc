using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace QuickGolf
{
	/// <summary>
	/// A theme's button on the themes screen: a locked theme is bought with coins, an unlocked one is chosen.
	/// </summary>
	public class UITheme : MonoBehaviour
	{
		[SerializeField] string themeName;
		[Tooltip("Coins to unlock the theme; 0 is free")]
		[SerializeField] int price;
		[SerializeField] Text txtBtn;
		[SerializeField] Image imgBtn;

		[Inject] MenuStateTheme.Settings settings;
		[Inject] MenuHandler menuHandler;
		[Inject] AudioPlayer auPlayer;
		[Inject] SignalThemeSelect signalThemeSelect;
		[Inject] SignalThemeBuy signalThemeBuy;

		/// <summary>
		/// Free, or bought: a bought theme is kept in PlayerPrefs.
		/// </summary>
		public bool IsThemeUnlock { get { return price == 0 || PlayerPrefs.GetInt("Theme" + themeName) == 1; } }
		public bool CanAfford { get { return PrefsCenter.CoinsCount >= price; } }

		void Update()
		{
			bool isSelected = settings.SelectedUITheme == this;
			txtBtn.text = !IsThemeUnlock ? "" + price : isSelected ? settings.TextActive : settings.TextSelect;
			imgBtn.color = isSelected ? settings.ColActiveBtn : settings.ColSelectBtn;
		}

		public void BtnTheme()
		{
			if (IsThemeUnlock)
			{
				settings.SelectedUITheme = this;
				PlayClip(settings.SelectTheme);
				signalThemeSelect.Fire(themeName);
			}
			else if (CanAfford)
			{
				PrefsCenter.CoinsCount -= price;
				PlayerPrefs.SetInt("Theme" + themeName, 1);
				PlayClip(settings.ClipOpenTheme);
				signalThemeBuy.Fire();
			}
			else
			{
				PlayClip(settings.NotAvailable);
			}
		}

		void PlayClip(AudioClipHolder clip)
		{
			if (PlayerPrefs.GetInt("Sound") == 1) auPlayer.Play(menuHandler.AudioSource, clip);
		}
	}
}
