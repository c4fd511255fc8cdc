/*
 * Enters play. It shows the in-game panel with the clock, fills the indicator and writes the
 * current level number. When Steam is running, it also unlocks the achievement for the previous
 * level.
 */
using UnityEngine;

namespace QuickGolf
{
    public class MenuStateStart : MenuState
    {
        public MenuStateStart(MenuHandler menuHandler) : base(menuHandler)
        {
        }

        public override void Start()
        {
            menuHandler.PanelInGame.SetActive(true);
            menuHandler.BackGroundFaded.SetActive(false);
            menuHandler.Clock.gameObject.SetActive(true);
            menuHandler.Indicator.fillAmount = 1f;   // full fill at the start;

            menuHandler.TxtLevelNumb.text = "" + menuHandler.LevelScore;  // current level number

            //Steam Achievements
            int l_levelNumb = int.Parse(menuHandler.TxtLevelNumb.text) - 1;
            // The level number is read back from the text and reduced by one. Starting level 5
            // unlocks ACHIEVEMENT_LEVEL_4 and then stores the stats.
            if (SteamManager.Initialized){
                Steamworks.SteamUserStats.SetAchievement ("ACHIEVEMENT_LEVEL_"+l_levelNumb);
                Steamworks.SteamUserStats.StoreStats ();
            }
        }

        public override void Update()
        {

        }

        public override void Stop()
        {
            menuHandler.PanelInGame.SetActive(false);
        }
    }
}
