using System;

namespace QuickGolf
{
	/// <summary>
	/// Debug triggers for MenuHandler. Static events start with empty handlers.
	/// </summary>
	public class MenuTestEvent
	{
		public static Action InGameStart = () => {};
		public static Action InGameTimer = () => {};
		public static Action GameOver = () => {};
		public static Action<string> ShowText = message => {};
		public static Action RateUs = () => {};
		public static Action Gift = () => {};
		public static Action<int> EarnCoins = value => {};
		public static Action ThemeShow = () => {};
		public static Action RewardedVideo = () => {};
		public static Action Tutorial = () => {};
	}
}
