/*
 * At startup, shows a new call screen in a 320 by 480 window that takes the screen's own title.
 */
using System.Windows;
using BogheApp.Screens;

namespace BogheApp
{
    public partial class App : Application
    {
        private void OnStartup(object sender, StartupEventArgs e)
        {
            ScreenCall screen = new ScreenCall();
            new Window { Title = screen.BaseScreenTitle, Content = screen, Width = 320, Height = 480 }.Show();
        }
    }
}
