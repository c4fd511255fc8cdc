/*
 * Holds Inspector data for the platform leaderboard and achievements, plus an empty settings block
 * for sharing. GameInstaller binds both as instances.
 */
using System;
using UnityEngine;

namespace QuickGolf
{
	public class LeaderBoardSettings
	{
		[Serializable]
		public class Settings
		{
			[Tooltip("Authenticate the platform leaderboards at launch")]
			[SerializeField] bool doAuthenticate;
			[SerializeField] string leaderboardID;
			[Tooltip("Open the leaderboard itself rather than the list of boards")]
			[SerializeField] bool doOpenDirectly;
			/// <summary>
			/// Switches the use of the achievements list below; the names are kept exactly as
			/// entered.
			/// </summary>
			[SerializeField] bool useAchievs;
			[SerializeField] string[] achievements;

			public bool DoAuthenticate { get { return doAuthenticate; } }
			public string LeaderboardID { get { return leaderboardID; } }
			public bool DoOpenDirectly { get { return doOpenDirectly; } }
			public bool UseAchievs { get { return useAchievs; } }
			public string[] Achievements { get { return achievements; } }
		}
	}

	public class ShareSettings
	{
		/// <summary>
		/// Has no fields, yet GameInstaller still binds it, so it can be injected.
		/// </summary>
		[Serializable]
		public class Settings
		{
		}
	}
}
