/*
 * Zenject signal type raised on a theme purchase, carrying no data.
 */
namespace QuickGolf
{
	public class SignalThemeBuy : Zenject.Signal<SignalThemeBuy> {}
}
