using System.Windows;

namespace StoreDemo
{
    /// <summary>
    /// The start: StartupUri opens MainWindow. At exit the power scheme found at start comes back.
    /// </summary>
    public partial class App : Application
    {
        private void Application_Exit(object sender, ExitEventArgs e)
        {
            performance.RestorePowerActiveScheme();
        }
    }
}
