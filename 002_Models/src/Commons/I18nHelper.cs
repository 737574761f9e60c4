using System.Globalization;
using System.Resources;

namespace PellaRa.LineGene.Commons
{
    public static class I18nHelper
    {
        public const string EN = "en";
        public const string ZH = "zh";
        public const string JA = "ja";

        static readonly ResourceManager Messages = new ResourceManager("PellaRa.LineGene.Models.Commons.Messages", typeof(I18nHelper).Assembly);

        /// <summary>
        /// The current UI language: EN, ZH or JA.
        /// </summary>
        public static string GetCurrentLangName()
        {
            string lang = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            return lang == ZH || lang == JA ? lang : EN;
        }

        /// <summary>
        /// The localised text of key, formatted with args; the key itself when it has no text.
        /// </summary>
        public static string GetMessage(string key, params object[] args)
        {
            string text = Messages.GetString(key) ?? key;
            return args.Length > 0 ? string.Format(text, args) : text;
        }
    }
}
