using PellaRa.LineGene.Commons;
using PellaRa.LineGene.Models;

namespace PellaRa.BridaRa.Services
{
    /// <summary>
    /// The program's settings file.
    /// </summary>
    public class AppConfig
    {
        public SystemSetting Setting { get; private set; }

        /// <summary>
        /// Loads the settings from filePath; where it does not exist yet, saves plain settings there.
        /// </summary>
        public AppConfig(string filePath)
        {
            IModelFile<SystemSetting> file = ModelFileHelper.CreateModelFile<SystemSetting>(filePath);
            if (file.Exists())
            {
                Setting = file.Load();
                return;
            }

            Setting = new SystemSetting();
            Setting.Properties.Set("AppTitle", "LineGene");
            Setting.Properties.Set("AppVersion", "Version V1.0");
            Setting.Properties.Set("AppCopyright", "Copyright (C) PellaRa");
            Setting.Properties.Set("LangName", I18nHelper.GetCurrentLangName());
            file.Save(Setting);
        }
    }
}
