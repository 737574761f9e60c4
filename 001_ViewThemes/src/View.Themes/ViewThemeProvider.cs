/*
 * Supplies the default view theme. It merges a fixed, ordered list of XAML resource dictionaries
 * into the application resources. It also creates the splash window that is shown at startup. Each
 * filename is formatted into the pack URI template and passed with the list to the base class's
 * ApplyThemes.
 */
using System.Windows;
using PellaRa.BridaRa.View.UI.Common;

namespace PellaRa.BridaRa.View.UI
{
    /// <summary>
    /// 仅为View提供主题
    /// </summary>
    public class ViewThemeProvider : AbstractThemeProvider
    {
        /// <summary>
        /// The order of this list is the order of loading. The "{lang}" entry is passed unchanged,
        /// and any substitution of that placeholder is left to ApplyThemes.
        /// </summary>
        private static string[] _applicationThemeFilenames = new[]
                                                                 {
                                                                     "common/Converters.xaml",  //放在第一个加载，要不然后面的Visibility会报错
                                                                     "{lang}/ControlsBaseStyle.xaml",
                                                                     "common/ControlsBaseStyle.xaml",
                                                                     "common/ColorAndBurshes.xaml",
                                                                     "common/Images.xaml",
                                                                     "common/WPF.xaml",
                                                                     "common/Button.xaml",
                                                                     "common/TabControl.xaml",
                                                                     "common/Slider.xaml",
                                                                     "common/Misc.xaml"
                                                                 };
        /// <summary>
        /// "{0}" receives a filename from the list, so "common/Button.xaml" becomes
        /// "/View.Themes;component/common/Button.xaml" in the View.Themes assembly.
        /// </summary>
        private static readonly string _packUriTemplate = "/View.Themes;component/{0}";

        public override void ApplyApplicationThemes()
        {
            ApplyThemes(Application.Current.Resources, _packUriTemplate, _applicationThemeFilenames);
        }

        public override Window CreateStartupWindow()
        {
            return new StartupWindow();
        }

        /// <summary>
        /// A fixed name that identifies this provider's theme.
        /// </summary>
        public override string GetThemeName()
        {
            return "default";
        }
    }
}
