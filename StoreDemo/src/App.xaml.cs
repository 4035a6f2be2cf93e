using System.Windows;

namespace StoreDemo
{
    /// <summary>
    /// The start opens MainWindow; at exit the power scheme found at start comes back.
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            new MainWindow().Show();
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            performance.RestorePowerActiveScheme();
        }
    }
}
