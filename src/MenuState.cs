/*
 * Base class for menu screens run by MenuHandler: Start is required, Stop and Dispose are optional
 * hooks, and the default Update refreshes the coin label and reports coin achievements.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuickGolf
{
	public abstract class MenuState
	{
		protected MenuHandler menuHandler;

		public abstract void Start();

		public MenuState(MenuHandler menuHandler)
		{
			this.menuHandler = menuHandler;
		}

		public virtual void StartWithCoroutine() { }


		public virtual void Update()
		{
            // Found by name each frame; Find returns only active objects, so the label must be
            // active while any screen keeps this Update.
            GameObject.Find("TxtCoinsQTY1").GetComponent<Text>().text = string.Empty + PrefsCenter.CoinsCount;
		    // Thresholds are checked one by one, so 120 coins reports the 25, 50 and 100
		    // achievements again on every frame.
		    if (PrefsCenter.CoinsCount >= 25)
		        SetAch("ACHIEVEMENT_MONEY_25");
		    if (PrefsCenter.CoinsCount >= 50)
		        SetAch("ACHIEVEMENT_MONEY_50");
		    if (PrefsCenter.CoinsCount >= 100)
		        SetAch("ACHIEVEMENT_MONEY_100");
		    if (PrefsCenter.CoinsCount >= 200)
		        SetAch("ACHIEVEMENT_MONEY_200");
		    if (PrefsCenter.CoinsCount >= 300)
		        SetAch("ACHIEVEMENT_MONEY_300");
        }

	    void SetAch(string ach)
	    {
            if (!SteamManager.Initialized)
                return;

	        Steamworks.SteamUserStats.SetAchievement(ach);
	        Steamworks.SteamUserStats.StoreStats();
	    }

        public virtual void Stop()	{}

		public virtual void Dispose() {}
	}
}
