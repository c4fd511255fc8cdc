/*
 * When Zenject initializes it, adds the bound themes to MenuHandler's list, then answers each
 * theme-select signal by storing the name and raising MenuEvent.OnThemeChange.
 */
using Zenject;

namespace QuickGolf
{
	/// <summary>
	/// Hands the scene's theme buttons to MenuHandler and keeps the chosen theme.
	/// </summary>
	public class ThemesController : IInitializable
	{
		readonly MenuHandler menuHandler;
		readonly UITheme[] themes;
		SignalThemeSelect signalThemeSelect;

		public ThemesController(MenuHandler menuHandler, UITheme[] themes, SignalThemeSelect signalThemeSelect)
		{
			this.menuHandler = menuHandler;
			this.themes = themes;
			this.signalThemeSelect = signalThemeSelect;
		}

		/// <summary>
		/// Null until the first selection signal arrives; it is never loaded from storage.
		/// </summary>
		public string ThemeName { get; private set; }

		public void Initialize()
		{
			menuHandler.MenuThemes.AddRange(themes);
			// Selections fired before Initialize runs are not recorded.
			signalThemeSelect += ThemeSelect;
		}

		void ThemeSelect(string themeName)
		{
			ThemeName = themeName;
			MenuEvent.OnThemeChange(themeName);
		}
	}
}
