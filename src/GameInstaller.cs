/*
 * Zenject matches bindings by type, so each Inspector field bound here can be received by any
 * class through a constructor parameter or an [Inject] field of that exact type. The settings
 * blocks are plain serializable classes, and the scene behaviours are objects already placed in
 * the scene. The two declared signals let UITheme fire theme purchases and selections that
 * ThemesController listens to.
 */
using UnityEngine;
using Zenject;

namespace QuickGolf
{
	/// <summary>
	/// The scene's installer: binds the settings and scene objects as instances, then the game's classes.
	/// GameController comes before MenuHandler, whose Tick needs the menu state that GameController sets.
	/// </summary>
	public class GameInstaller : MonoInstaller
	{
		/// <summary>
		/// Every field has a different type; a second field of a type already bound would make
		/// single resolves of that type ambiguous.
		/// </summary>
		[SerializeField] GameController.Settings gameSettings;
		[SerializeField] GameController.SceneSettings gameSceneSettings;
		[SerializeField] MenuHandler.MenuSettings menuSettings;
		[SerializeField] MenuHandler.SceneObjSettings menuSceneSettings;
		[SerializeField] MenuStateTapToStart.Settings tapToStartSettings;
		[SerializeField] MenuStateTapToStart.SceneSettings tapToStartSceneSettings;
		[SerializeField] MenuStateTimerShow.Settings timerSettings;
		[SerializeField] MenuStateGameOver.Settings gameOverSettings;
		[SerializeField] MenuStateGameOver.SceneObjSettings gameOverSceneSettings;
		[SerializeField] MenuStateGift.Settings giftSettings;
		[SerializeField] MenuStateGift.SceneObjSettings giftSceneSettings;
		[SerializeField] MenuStateEarnCoins.Settings earnCoinsSettings;
		[SerializeField] MenuStateEarnCoins.SceneObjSettings earnCoinsSceneSettings;
		[SerializeField] MenuStateTheme.Settings themeSettings;
		[SerializeField] MenuStateTheme.SceneObjSettings themeSceneSettings;
		[SerializeField] MenuStateTutorial.SceneObjSettings tutorialSceneSettings;
		[SerializeField] LeaderBoardSettings.Settings leaderBoardSettings;
		[SerializeField] ShareSettings.Settings shareSettings;
		[SerializeField] LevelsManager.Settings levelsSettings;
		[SerializeField] CameraCtrl.Settings cameraSettings;
		[SerializeField] WindSpeedGenerator.Settings windSettings;

		[Header("Scene behaviours")]
		[SerializeField] Ball ball;
		[SerializeField] PunchCursor punchCursor;
		[SerializeField] AsyncProcessor asyncProcessor;
		/// <summary>
		/// Bound as one UITheme[] instance, the exact type ThemesController asks for in its
		/// constructor.
		/// </summary>
		[SerializeField] UITheme[] themes;

		public override void InstallBindings()
		{
			Container.BindInstance(gameSettings);
			Container.BindInstance(gameSceneSettings);
			Container.BindInstance(menuSettings);
			Container.BindInstance(menuSceneSettings);
			Container.BindInstance(tapToStartSettings);
			Container.BindInstance(tapToStartSceneSettings);
			Container.BindInstance(timerSettings);
			Container.BindInstance(gameOverSettings);
			Container.BindInstance(gameOverSceneSettings);
			Container.BindInstance(giftSettings);
			Container.BindInstance(giftSceneSettings);
			Container.BindInstance(earnCoinsSettings);
			Container.BindInstance(earnCoinsSceneSettings);
			Container.BindInstance(themeSettings);
			Container.BindInstance(themeSceneSettings);
			Container.BindInstance(tutorialSceneSettings);
			Container.BindInstance(leaderBoardSettings);
			Container.BindInstance(shareSettings);
			Container.BindInstance(levelsSettings);
			Container.BindInstance(cameraSettings);
			Container.BindInstance(windSettings);
			Container.BindInstance(ball);
			Container.BindInstance(punchCursor);
			Container.BindInstance(asyncProcessor);
			Container.BindInstance(themes);

			// BindInterfacesAndSelfTo also binds each class's interfaces, which is how Zenject
			// reaches IInitializable on ThemesController and calls its Initialize. Classes bound
			// with Bind alone are only reached through their own type.
			Container.BindInterfacesAndSelfTo<GameController>().AsSingle();
			Container.BindInterfacesAndSelfTo<MenuHandler>().AsSingle();
			Container.BindInterfacesAndSelfTo<ThemesController>().AsSingle();
			// AsSingle makes every request get the same instance, so, for example, the current
			// level held by LevelsManager is the one both Ball and CameraCtrl read.
			Container.Bind<MenuStateFactory>().AsSingle();
			Container.Bind<AudioPlayer>().AsSingle();
			Container.Bind<LevelsManager>().AsSingle();
			Container.Bind<CameraCtrl>().AsSingle();
			Container.Bind<WindSpeedGenerator>().AsSingle();

			// Declared so that SignalThemeBuy and SignalThemeSelect can be injected into UITheme
			// and ThemesController, and fired and subscribed there.
			Container.DeclareSignal<SignalThemeBuy>();
			Container.DeclareSignal<SignalThemeSelect>();
		}
	}
}
