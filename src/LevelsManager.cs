using System;
using UnityEngine;

namespace QuickGolf
{
	/// <summary>
	/// The levels of the course, each a start point and its coins, played in order from the first again
	/// after the last.
	/// </summary>
	public class LevelsManager
	{
		readonly Settings settings;
		int currentIndex;

		public LevelsManager(Settings settings)
		{
			this.settings = settings;
		}

		public Level CurrentLevel { get { return settings.Levels[currentIndex]; } }
		public bool IsLevelTest { get { return settings.IsLevelTest; } }

		public void LevelNext()
		{
			RestartLevel(settings.Levels[(currentIndex + 1) % settings.Levels.Length], false);
		}

		/// <summary>
		/// Brings back the coins of every level, ending on the first.
		/// </summary>
		public void RestartNewGame()
		{
			for (int i = settings.Levels.Length - 1; i >= 0; i--)
				RestartLevel(settings.Levels[i], true);
		}

		public void RestartLevel(Level level, bool isReActiveCoin)
		{
			currentIndex = Array.IndexOf(settings.Levels, level);
			if (!isReActiveCoin) return;
			foreach (GameObject coin in level.Coins)
				coin.SetActive(true);
		}

		[Serializable]
		public class Settings
		{
			[Tooltip("Play the current level again and again, without moving on")]
			[SerializeField] bool isLevelTest;
			[SerializeField] Level[] levels;

			public bool IsLevelTest { get { return isLevelTest; } }
			public Level[] Levels { get { return levels; } }
		}

		[Serializable]
		public class Level
		{
			[SerializeField] Transform startPoint;
			[SerializeField] GameObject[] coins;

			public Transform StartPoint { get { return startPoint; } }
			public GameObject[] Coins { get { return coins; } }
		}
	}
}
