/*
 * Builds menu state objects through the Zenject container. Create picks the concrete MenuState
 * class for a MenuStates value and lets the container fill its constructor. Settings, audio and
 * the MenuHandler come from bindings, so callers pass only the values that change per switch.
 */
using ModestTree;
using Zenject;

namespace QuickGolf
{
    public class MenuStateFactory
    {
        private readonly DiContainer container;

        public MenuStateFactory(DiContainer container)
        {
            this.container = container;
        }

        public MenuState Create(MenuStates state, params object[] constructorArgs)
        {
            switch(state)
            {
                case MenuStates.TapToStart:
                    // Bound constructor parameters are resolved by the container. constructorArgs
                    // are matched to the remaining ones, such as the coin count for
                    // MenuStateEarnCoins or the message for MenuStateShowText.
                    return container.Instantiate<MenuStateTapToStart>(constructorArgs);
                case MenuStates.InGameStart:
                    return container.Instantiate<MenuStateStart>(constructorArgs);
                case MenuStates.InGameTimer:
                    return container.Instantiate<MenuStateTimerShow>(constructorArgs);
                case MenuStates.GameOver:
                    return container.Instantiate<MenuStateGameOver>(constructorArgs);
                case MenuStates.ShowText:
                    return container.Instantiate<MenuStateShowText>(constructorArgs);
                case MenuStates.Gift:
                    return container.Instantiate<MenuStateGift>(constructorArgs);
                case MenuStates.ThemeShow:
                    return container.Instantiate<MenuStateTheme>(constructorArgs);
                case MenuStates.EarnCoins:
                    return container.Instantiate<MenuStateEarnCoins>(constructorArgs);
                case MenuStates.Tutorial:
                    return container.Instantiate<MenuStateTutorial>(constructorArgs);
            }

            // A MenuStates value with no case above ends here in an exception instead of a null
            // state.
            throw Assert.CreateException();
        }
    }
}
