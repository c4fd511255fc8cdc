/*
 * Flashes a message in the in-game state text and fades it out. Start records the text's scale and
 * color, shows the message at full opacity, and after 0.95 s starts a 0.2 s fade to zero alpha.
 * Stop hides the text and restores the recorded scale and color.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace QuickGolf
{
    public class MenuStateShowText : MenuState
    {
        private Vector3 initScale;
        private Color initColor;
        private string message;

        public MenuStateShowText(MenuHandler menuHandler, string message = null) : base(menuHandler)
        {
            this.message = message;
        }

        private Transform TransTxtState { get { return menuHandler.TxtGameState.transform; } }
        private Text TxtState { get { return menuHandler.TxtGameState; } }

        public override void Start()
        {
            menuHandler.PanelInGame.SetActive(true);
            menuHandler.BackGroundFaded.SetActive(false);
            TxtState.gameObject.SetActive(true);

            initScale = TransTxtState.localScale;
            // Read before the alpha check below, so Stop restores whatever alpha the text had on
            // entry, even zero. The check on the next Start is what makes the text visible again.
            initColor = TxtState.color;

            TxtState.text = message;
            if (TxtState.color.a == 0) TxtState.color = TxtState.color.SetAlpha(1f);

            menuHandler.Async.StartCoroutine(WaitAndDissapear(0.95f));
        }

        private IEnumerator WaitAndDissapear(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            // The fade target is the current color with alpha set to 0.
            menuHandler.Async.StartCoroutine(Tools.ChangeColor(TxtState, TxtState.color.SetAlpha(0f), 0.2f));
        }

        public override void Stop()
        {
            menuHandler.PanelInGame.SetActive(false);
            TxtState.gameObject.SetActive(false);
            TransTxtState.localScale = initScale;
            TxtState.color = initColor;
        }

        private Vector3 VecScale(Vector3 inputVector, float scale)
        {
            return new Vector3(inputVector.x * scale, inputVector.y * scale, inputVector.z);
        }
    }
}
