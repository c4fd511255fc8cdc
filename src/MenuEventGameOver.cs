/*
 * Game-over screen buttons raise static events, each starting as an empty lambda so Invoke needs
 * no subscriber.
 */
using System;
using ModestTree;
using UnityEngine;

namespace QuickGolf
{
	public class MenuEventGameOver : MonoBehaviour
	{
        public static Action OnBtnSound = () => { };
		public static Action OnBtnRestart = () => { };
		public static Action OnBtnThemesShow = () => { };
		public static Action OnBtnLike = () => { };
		public static Action OnBtnLeadeBoards = () => { };
        public static Action OnBtnResetAchievs = () => { };

	    public void BtnSoundOn()
	    {
	        OnBtnSound.Invoke();
	    }

		public void BtnRestart()
		{
            // The game is reset through GameEvent.OnRestartGame before the OnBtnRestart listeners
            // run.
            GameEvent.OnRestartGame.Invoke();
			OnBtnRestart.Invoke();
		}

		public void BtnThemeshow()
		{
			OnBtnThemesShow.Invoke();
		}

		public void BtnLike()
		{
			OnBtnLike.Invoke();
		}

		public void BtnLeadeBoards()
		{
			OnBtnLeadeBoards.Invoke();
		}

        public void BtnResetAchievs()
        {
            OnBtnResetAchievs.Invoke();
        }
    }

}
