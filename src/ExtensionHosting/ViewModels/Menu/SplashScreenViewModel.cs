/*
 * Splash screen view model that declares no members.
 */
namespace ExtensionHosting.ViewModels.Menu
{
    public class SplashScreenViewModel { }
}
