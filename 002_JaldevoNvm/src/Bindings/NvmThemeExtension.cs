/*
 * Keeps a static, process-wide map from string keys to theme values and hands those values to XAML
 * through the markup extension. Load must run before any XAML that uses the extension is parsed.
 * It picks the DevExpress application theme, chooses the White or Gray palette from the same style
 * string, and refills the map. ProvideValue looks up Key once, at parse time, so elements created
 * before a later Load keep the values they already got.
 */
using System.Collections.Generic;
using System.Windows.Markup;
using DevExpress.Xpf.Core;

namespace Jaldevo.Nvm.Bindings
{
    /// <summary>
    /// This class connect between XAML and theme setting.
    /// </summary>
    public partial class NvmThemeExtension : MarkupExtension
    {
        #region const
        /// <summary>
        /// The map is shared by every instance and every Load call. Load overwrites entries by key
        /// and never removes them, so earlier keys stay present after a theme switch.
        /// </summary>
        private static readonly Dictionary<string, object> resourceMap = new Dictionary<string, object>();
        #endregion
        #region public method

        public static void Load(string themeStyle)
        {
            Theme currentTheme = PrepareTheme(themeStyle);

            // The name is assigned only when it differs, so repeating Load with an unchanged style
            // leaves ApplicationThemeHelper untouched.
            if (ApplicationThemeHelper.ApplicationThemeName != currentTheme.Name)
            {
                ApplicationThemeHelper.ApplicationThemeName = currentTheme.Name;
            }

            // This entry stores the caller's string as given, not the resolved theme name:
            // Load("Foo") records "Foo" here while the application theme becomes
            // LightOrangeNvmMain.
            resourceMap["SelectedTheme"] = themeStyle;

            // Only the exact White SE name selects WhiteNvmThemeColor; any other value, null
            // included, falls back to GrayNvmThemeColor, matching the branch in PrepareTheme.
            INvmThemeColor themeColor = themeStyle == Theme.Office2016WhiteSEName
                ? (INvmThemeColor)new WhiteNvmThemeColor()
                : new GrayNvmThemeColor();
            resourceMap["NvmThemeColor"] = ThemeResource(themeColor);

            resourceMap["HyperLinkForeground"] = themeColor.HyperLinkForeground;
            resourceMap["SignInButtonBackground"] = themeColor.SignInButtonBackground;

            resourceMap["SignInButtonBackgroundHighlight"] = themeColor.SignInButtonBackgroundHighlight;
            resourceMap["GeneralTextForeground"] = themeColor.GeneralTextForeground;

            resourceMap["GeneralPanelBackground"] = themeColor.GeneralPanelBackground;
            resourceMap["GeneralBorder"] = themeColor.GeneralBorder;

            // Some entries come in pairs, a brush plus its Color under a name ending in Color, for
            // XAML that needs a Color rather than a Brush. The two halves of a pair come from
            // separate property reads.
            resourceMap["GeneralBorderColor"] = themeColor.GeneralBorder.Color;
            resourceMap["BackStageBackground"] = themeColor.BackStageBackground;

            resourceMap["BackStageBackgroundColor"] = themeColor.BackStageBackground.Color;
            resourceMap["BackStageHover"] = themeColor.BackStageHover;

            resourceMap["BackStageHoverColor"] = themeColor.BackStageHover.Color;
            resourceMap["BackStageSelectedBackgroundColor"] = themeColor.BackStageSelectedBackground.Color;

            resourceMap["BackStageSelectedBackground"] = themeColor.BackStageSelectedBackground;
            resourceMap["GridHeaderBackground"] = themeColor.GridHeaderBackground;

            resourceMap["GridAlternateRowBackground"] = themeColor.GridAlternateRowBackground;
            resourceMap["GridDefaultCellBackground"] = themeColor.GridDefaultCellBackground;

            resourceMap["GridDefaultRowBackgroundColor"] = themeColor.GridDefaultRowBackground.Color;
            resourceMap["GridFocusedCellBackgroundColor"] = themeColor.GridFocusedCellBackgroundColor;

            resourceMap["GridExpandedSelectedItemBackgroundColor"] = themeColor.GridExpandedSelectedItemBackground.Color;
            resourceMap["GridExpandedSelectedItemBackground"] = themeColor.GridExpandedSelectedItemBackground;

            resourceMap["GridBlockedCellBackground"] = themeColor.GridBlockedCellBackground;
            resourceMap["GridCalculatedCellBackground"] = themeColor.GridCalculatedCellBackground;

            resourceMap["GridBorder"] = themeColor.GridBorder;
            resourceMap["TabItemSelectedBackground"] = themeColor.TabItemSelectedBackground;

            resourceMap["TabItemSelectedBorderTop"] = themeColor.TabItemSelectedBorderTop;
            resourceMap["TabItemSelectedBorderSide"] = themeColor.TabItemSelectedBorderSide;
        }

        private static Theme PrepareTheme(string themeStyle)
        {
            // The White SE name maps straight to the built-in DevExpress theme; every other style
            // gets a LightOrangeNvmMain theme built on the NavigationBar theme assembly.
            if (themeStyle == Theme.Office2016WhiteSEName)
            {
                return Theme.Office2016WhiteSE;
            }

            Theme theme = new Theme(
                "LightOrangeNvmMain",
                "DevExpress.Xpf.Themes.NavigationBar.v22.2",
                "DevExpress.Xpf.Themes.NavigationBar.v22.2",
                null,
                null,
                null);
            theme.AssemblyName = "DevExpress.Xpf.Themes.NavigationBar.v22.2";
            // Registering before returning lets Load assign this theme by name right afterwards.
            Theme.RegisterTheme(theme);
            return theme;
        }

        public static object Get(string key)
        {
            return resourceMap.TryGetValue(key, out var result) ? result : null;
        }
        #endregion

        public string Key { get; set; }

        public override object ProvideValue(System.IServiceProvider serviceProvider)
        {
            return Get(this.Key);
        }

        /// <summary>
        /// The palette as a resource dictionary: one brush per palette property, keyed by its name.
        /// </summary>
        private static System.Windows.ResourceDictionary ThemeResource(INvmThemeColor themeColor)
        {
            var resources = new System.Windows.ResourceDictionary();
            // Reflection over the interface type picks up only properties declared on
            // INvmThemeColor, so this dictionary follows that interface rather than the individual
            // keys Load writes.
            foreach (var property in typeof(INvmThemeColor).GetProperties())
            {
                resources[property.Name] = property.GetValue(themeColor);
            }
            return resources;
        }
    }
}
