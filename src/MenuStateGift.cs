/*
 * Runs the gift screen: a tap on the gift waits, plays the coin sound, then moves to EarnCoins
 * with a random amount from the settings. OpenGift starts a 1.1 s delay, and its coroutine
 * launches two more. One plays the clip 0.1 s later and the other switches state 0.5 s later, so
 * the switch lands about 1.6 s after the tap. The state also listens for MenuEvent.OnGetCoins,
 * which sends it back to GameOver.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace QuickGolf
{
    public class MenuStateGift : MenuState
    {
        private readonly Settings settings;
        private readonly AudioPlayer auPlayer;
        private Vector3 giftOrgScale;
        private Vector3 circleOrgScale;
        private bool isClickOnGift;

        public MenuStateGift(Settings settings, SceneObjSettings scSettings, AudioPlayer auPlayer, MenuHandler menuHandler) : base(menuHandler)
        {
            this.settings = settings;
            this.auPlayer = auPlayer;
        }

        public override void Start()
        {
            menuHandler.BackGroundFaded.SetActive(true);

            MenuEvent.OnGiftOpen += OpenGift;
            MenuEvent.OnGetCoins += GetCoins;
        }

        private void OpenGift()
        {
           // The flag ignores repeated taps while the delayed coroutines run; Stop clears it,
           // which calls off the reward that is still pending.
           if(!isClickOnGift){
                menuHandler.Async.StartCoroutine(WaitAndCircleAppear(1.1f));
                isClickOnGift = true;
            }
        }

        private IEnumerator WaitAndCircleAppear(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            float duration = 0.4f;

            // duration - 0.3 gives 0.1 s and duration + 0.1 gives 0.5 s, so the clip starts before
            // the switch to EarnCoins.
            menuHandler.Async.StartCoroutine(WaitAndPlayClip(duration - 0.3f));
            menuHandler.Async.StartCoroutine(WaitAndStopState(duration + 0.1f));
        }

        private IEnumerator WaitAndPlayClip(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            if (!isClickOnGift) yield break;
            if (PlayerPrefs.GetInt("Sound") == 1) auPlayer.Play(menuHandler.AudioSource, settings.ClipCoinsGet);
        }

        private IEnumerator WaitAndStopState(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            if (!isClickOnGift) yield break;
            // Coin amount is drawn from MinCoins and MaxCoins and passed to the EarnCoins state as
            // its constructor argument.
            int rndCoins = Tools.RandomInt(settings.MinCoins, settings.MaxCoins);
            menuHandler.ChangeState(MenuStates.EarnCoins, rndCoins);
        }


        private void GetCoins()
        {
            Debug.Log("GetCoins".StrColored(DebugColors.blue));
            menuHandler.ChangeState(MenuStates.GameOver);
        }

        public override void Update()
        {

        }

        public override void Stop()
        {
            MenuEvent.OnGiftOpen -= OpenGift;
            MenuEvent.OnGetCoins -= GetCoins;

            isClickOnGift = false;
        }

        [System.Serializable]
        public class SceneObjSettings
        {
            [SerializeField] private GameObject panelGift;
            [SerializeField] private GameObject gift;
            [SerializeField] private GameObject circleGift;
        }

        [System.Serializable]
        public class Settings
        {
            [SerializeField] private AudioClipHolder coinsGet;
            /// <summary>
            /// Bounds for the random gift reward given to Tools.RandomInt.
            /// </summary>
            [Header("Coins range")]
            [SerializeField] private int minCoins;
            [SerializeField] private int maxCoins;

            public AudioClipHolder ClipCoinsGet { get { return coinsGet; } }
            public int MinCoins { get { return minCoins; } }
            public int MaxCoins { get { return maxCoins; } }
        }
    }
}
