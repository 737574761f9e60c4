using System;
using System.Windows;
using PellaRa.BridaRa.Services;
using PellaRa.BridaRa.View.UI;

namespace PellaRa.BridaRa
{
    /// <summary>
    /// The program's start: settings, themes, main window, then the startup window.
    /// </summary>
    public class App : Application
    {
        [STAThread]
        public static void Main()
        {
            new App().Run();
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            var setting = AppHelper.Config.Setting;
            var themeProvider = new ViewThemeProvider();
            themeProvider.ApplyApplicationThemes();

            // StartupWindow shows MainWindow when it closes
            MainWindow = new Window { Title = setting.AppTitle };
            themeProvider.CreateStartupWindow().Show();
        }
    }
}
