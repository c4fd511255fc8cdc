/*
 * Zenject signal type carrying one string for a theme selection.
 */
namespace QuickGolf
{
	public class SignalThemeSelect : Zenject.Signal<string, SignalThemeSelect> { }
}
