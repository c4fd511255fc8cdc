using System;

namespace QuickGolf
{
	/// <summary>
	/// Debug triggers for GameController. Static events start with empty handlers.
	/// </summary>
	public class GameTestEvent
	{
		public static Action RestartNewGame = () => {};
		public static Action RestartLevel = () => {};
		public static Action GameOver = () => {};
		public static Action OnTimeUp = () => {};
		public static Action OutOfBounds = () => {};
		public static Action GameOverWithGift = () => {};
		public static Action GameOverWithVideo = () => {};
		public static Action<bool> LevelComplete = isGroundTouch => {};
	}
}
