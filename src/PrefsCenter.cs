/*
 * Typed wrappers over PlayerPrefs. Each property reads or writes its key on every access, with no
 * caching, so values persist across sessions. A key that was never written reads as 0 or false.
 */
using UnityEngine;

namespace QuickGolf
{
	/// <summary>
	/// The stored player data. IsSoundOn is kept as 1 or 0 under "Sound", which the states also read
	/// directly.
	/// </summary>
	public static class PrefsCenter
	{
		/// <summary>
		/// No bound is enforced here. UITheme checks CanAfford before subtracting a price, so on
		/// that path the count stays at or above 0.
		/// </summary>
		public static int CoinsCount { get { return PlayerPrefs.GetInt("CoinsCount"); } set { PlayerPrefs.SetInt("CoinsCount", value); } }
		public static int GameOversCount { get { return PlayerPrefs.GetInt("GameOversCount"); } set { PlayerPrefs.SetInt("GameOversCount", value); } }
		public static int Sessions { get { return PlayerPrefs.GetInt("Sessions"); } set { PlayerPrefs.SetInt("Sessions", value); } }
		public static int TotalPoints { get { return PlayerPrefs.GetInt("TotalPoints"); } set { PlayerPrefs.SetInt("TotalPoints", value); } }
		public static int LvlBestScore { get { return PlayerPrefs.GetInt("LvlBestScore"); } set { PlayerPrefs.SetInt("LvlBestScore", value); } }
		public static int GiftCount { get { return PlayerPrefs.GetInt("GiftCount"); } set { PlayerPrefs.SetInt("GiftCount", value); } }
		public static int RewVideoCount { get { return PlayerPrefs.GetInt("RewVideoCount"); } set { PlayerPrefs.SetInt("RewVideoCount", value); } }
		/// <summary>
		/// Reads true only when the stored value is exactly 1; any other value, such as 2, reads as
		/// false.
		/// </summary>
		public static bool IsTutorialPassed { get { return PlayerPrefs.GetInt("TutorialPassed") == 1; } set { PlayerPrefs.SetInt("TutorialPassed", value ? 1 : 0); } }
		public static bool IsRateUs { get { return PlayerPrefs.GetInt("RateUs") == 1; } set { PlayerPrefs.SetInt("RateUs", value ? 1 : 0); } }
		public static bool IsSoundOn { get { return PlayerPrefs.GetInt("Sound") == 1; } set { PlayerPrefs.SetInt("Sound", value ? 1 : 0); } }
	}
}
