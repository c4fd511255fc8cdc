/*
 * State sets for menus, ball, punch cursor and shot control; DebugColors names are written as-is
 * into rich-text color tags by Tools.StrColored.
 */
namespace QuickGolf
{
	public enum MenuStates { TapToStart, InGameStart, InGameTimer, GameOver, ShowText, Gift, ThemeShow, EarnCoins, Tutorial, Revive4Video }

	public enum BallStates { None, Start, Punched, Dead }

	public enum PunchStates { NotShown, Rotate, Power }

	public enum BallCtrlTypes { RotateAndPower, Pull }

	public enum DebugColors { green, red, blue, lime }
}
