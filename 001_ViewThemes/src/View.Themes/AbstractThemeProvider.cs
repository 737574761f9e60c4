using System;
using System.Windows;
using PellaRa.LineGene.Commons;

namespace PellaRa.BridaRa.View.UI.Common
{
    /// <summary>
    /// A theme: the resource dictionaries it applies and the startup window it shows.
    /// </summary>
    public abstract class AbstractThemeProvider
    {
        public abstract void ApplyApplicationThemes();

        public abstract Window CreateStartupWindow();

        public abstract string GetThemeName();

        /// <summary>
        /// Merges the named dictionaries into target, in the given order; "{lang}" in a name becomes the current language.
        /// </summary>
        protected void ApplyThemes(ResourceDictionary target, string packUriTemplate, string[] fileNames)
        {
            string lang = I18nHelper.GetCurrentLangName();
            foreach (string fileName in fileNames)
            {
                string uri = string.Format(packUriTemplate, fileName.Replace("{lang}", lang));
                var dictionary = new ResourceDictionary();
                dictionary.Source = new Uri(uri, UriKind.Relative);
                target.MergedDictionaries.Add(dictionary);
            }
        }
    }
}
