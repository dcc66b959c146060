using System.Windows;

namespace SelmeLor
{
    /// <summary>
    /// Interaction logic for App.xaml: the start of the tool, which opens MainWindow.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Opens the main window, which shows the HomePage.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            new MainWindow().Show();
        }
    }
}
