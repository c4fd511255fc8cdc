/*
 * Static game events with empty default handlers, so raising one needs no subscriber;
 * GameController subscribes to all of them.
 */
using System;
using ModestTree;

namespace QuickGolf
{
	public class GameEvent
	{
		public static Action<bool> OnLevelComplete = isGroundTouch => {};
		public static Action OnGameOverFromClose = () => {};
		public static Action OnOutOfBounds = () => {};
		public static Action OnTimeUp = () => {};
		public static Action OnNewSpot = () => {};
		public static Action<bool> OnRestartLevel = isReActiveCoin => {};
		public static Action OnRestartGame = () => {};
	}
}
