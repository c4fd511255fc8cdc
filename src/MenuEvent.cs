/*
 * Bridges UI button callbacks to static events: each public method invokes its matching Action,
 * whose empty default lets Invoke run with no subscribers. BtnPause and UnPause set Time.timeScale
 * directly.
 */
using System;
using ModestTree;
using UnityEngine;


namespace QuickGolf
{
	public class MenuEvent : MonoBehaviour
	{ 
		public static Action OnBtnClose = () =>	{};
		public static Action OnBtnThemesShow = () => {};
		public static Action OnGiftOpen = () =>	{};
		public static Action OnGetCoins = () =>	{};
		public static Action OnBtnRestart = () => {};
		public static Action OnBtnSound = () => {};
		public static Action OnBackFromThemes = () => {};
		public static Action OnRateUsYes = () => {};
		public static Action OnRateUsNo = () => {};
		public static Action OnBtnRewVideoOK = () => {};
		public static Action OnBtnRewVideoClose = () => {};
		public static Action<string> OnThemeChange = themeName => {};



		public void BtnClose()
		{
			OnBtnClose.Invoke();
		}

		public void BtnPause()
		{
			// A time scale of zero also stops shot input, since GameController.UpdatePlaying reads
			// it only at timeScale 1.
			Time.timeScale = 0f;
		}

		public void UnPause()
		{
			Time.timeScale = 1f;
		}
		public void GiftOpen()
		{
			OnGiftOpen.Invoke();
		}
		public void BtnGetCoins()
		{
			OnGetCoins.Invoke();
		}

	    public void BtnSoundOn()
	    {
            OnBtnSound.Invoke();
	    }

		public void BtnRateUsYes()
		{
			OnRateUsYes.Invoke();
		}

		public void BtnRateUsNo()
		{
			OnRateUsNo.Invoke();
		}

		public void BtnThemeshow()
		{
			OnBtnThemesShow.Invoke();
		}

		public void BtnThemeBack()
		{
			OnBackFromThemes.Invoke();
		}

		public void BtnRewVideoOK()
		{
			OnBtnRewVideoOK.Invoke();
		}

		public void BtnRewVideoClose()
		{
			OnBtnRewVideoClose.Invoke();
		}

	}

}
