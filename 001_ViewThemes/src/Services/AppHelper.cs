using System;
using System.IO;
using System.Reflection;

namespace PellaRa.BridaRa.Services
{
    /// <summary>
    /// The program's settings and version.
    /// </summary>
    public static class AppHelper
    {
        static AppConfig _config;

        /// <summary>
        /// The settings, loaded from the user's application-data folder on first use.
        /// </summary>
        public static AppConfig Config
        {
            get
            {
                if (_config == null)
                {
                    string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LineGene", "setting.bfs");
                    _config = new AppConfig(path);
                }
                return _config;
            }
        }

        /// <summary>
        /// The program's own version, e.g. "V1.0.0".
        /// </summary>
        public static string AppVerNo
        {
            get
            {
                Assembly assembly = Assembly.GetEntryAssembly() ?? typeof(AppHelper).Assembly;
                return "V" + assembly.GetName().Version.ToString(3);
            }
        }
    }
}
