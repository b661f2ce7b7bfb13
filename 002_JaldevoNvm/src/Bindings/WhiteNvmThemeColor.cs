/*
 * Supplies the palette that NvmThemeExtension.Load picks when the style is the Office 2016 White
 * SE name, with the same properties as GrayNvmThemeColor. Getters given as hex text build a new
 * SolidColorBrush on each read, and more of the others than in the Gray palette return the
 * matching UnitChart member. Load copies these values into its map once, so edits here take effect
 * only on the next Load.
 */
using System.Windows.Media;

namespace Jaldevo.Nvm.Bindings
{
    internal class WhiteNvmThemeColor : INvmThemeColor
    {
        private SolidColorBrush CreateSolidColorBrush(string colorText) => new SolidColorBrush(CreateColor(colorText));
        /// <summary>
        /// The hex text is parsed on each read, not once, so a bad string fails only when Load
        /// reads the property.
        /// </summary>
        private Color CreateColor(string colorText) => (Color)ColorConverter.ConvertFromString(colorText);

        public SolidColorBrush HyperLinkForeground => CreateSolidColorBrush("#2871C3");
        public SolidColorBrush SignInButtonBackground => CreateSolidColorBrush("#CC910E");
        public SolidColorBrush SignInButtonBackgroundHighlight => CreateSolidColorBrush("#CF7F12");
        public SolidColorBrush GeneralTextForeground => UnitChart.TextColor;
        public SolidColorBrush GeneralPanelBackground => UnitChart.BackgroundColor;
        public SolidColorBrush GeneralBorder => UnitChart.BorderColor;
        public SolidColorBrush BackStageBackground => CreateSolidColorBrush("#FF6200");
        public SolidColorBrush BackStageHover => CreateSolidColorBrush("#F66000");
        public SolidColorBrush BackStageSelectedBackground => CreateSolidColorBrush("#CC4B00");
        public SolidColorBrush GridHeaderBackground => UnitChart.HighlightColor;
        public SolidColorBrush GridAlternateRowBackground => UnitChart.HighlightColor;
        public SolidColorBrush GridDefaultCellBackground => UnitChart.BackgroundColor;
        public SolidColorBrush GridDefaultRowBackground => UnitChart.BackgroundColor;
        public SolidColorBrush GridFocusedCellBackgroundColor => CreateSolidColorBrush("#CFA745");
        public SolidColorBrush GridExpandedSelectedItemBackground => CreateSolidColorBrush("#F5E6FF");
        public SolidColorBrush GridBlockedCellBackground => CreateSolidColorBrush("#BFBFBF");
        /// <summary>
        /// Unlike the Gray palette, calculated cells here reuse UnitChart.AlertColor, the same
        /// member that TabItemSelectedBorderTop returns.
        /// </summary>
        public SolidColorBrush GridCalculatedCellBackground => UnitChart.AlertColor;
        public SolidColorBrush GridBorder => CreateSolidColorBrush("#B2A695");
        public SolidColorBrush TabItemSelectedBackground => UnitChart.BackgroundColor;
        public SolidColorBrush TabItemSelectedBorderTop => UnitChart.AlertColor;
        public SolidColorBrush TabItemSelectedBorderSide => UnitChart.BorderColor;
        public SolidColorBrush InformationBarBackground => UnitChart.SecondaryBackgroundColor;
    }
}
