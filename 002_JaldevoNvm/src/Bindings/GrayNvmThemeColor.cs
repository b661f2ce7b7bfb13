/*
 * Supplies the palette used for every theme style other than the Office 2016 White SE one, as one
 * SolidColorBrush per property. Each getter runs again on every read. Properties given as hex text
 * build a fresh brush through CreateColor and CreateSolidColorBrush, so two reads return two
 * distinct brushes with equal colors. The other properties hand back whatever the matching
 * UnitChart member returns. NvmThemeExtension.Load reads these properties once per call and caches
 * the results, so edits here show up only after the next Load.
 */
using System.Windows.Media;

namespace Jaldevo.Nvm.Bindings
{
    internal class GrayNvmThemeColor : INvmThemeColor
    {
        private SolidColorBrush CreateSolidColorBrush(string colorText) => new SolidColorBrush(CreateColor(colorText));
        /// <summary>
        /// ColorConverter parses the text only when a property is read, so a malformed hex string
        /// here surfaces as an exception during Load, not when the palette object is created.
        /// </summary>
        private Color CreateColor(string colorText) => (Color)ColorConverter.ConvertFromString(colorText);

        public SolidColorBrush HyperLinkForeground => CreateSolidColorBrush("#550B8C");
        public SolidColorBrush SignInButtonBackground => CreateSolidColorBrush("#24273A");
        public SolidColorBrush SignInButtonBackgroundHighlight => CreateSolidColorBrush("#363B56");
        public SolidColorBrush GeneralTextForeground => UnitChart.TextColor;
        public SolidColorBrush GeneralPanelBackground => CreateSolidColorBrush("#FFFEFD");
        public SolidColorBrush GeneralBorder => CreateSolidColorBrush("#A5ACB2");
        public SolidColorBrush BackStageBackground => CreateSolidColorBrush("#24273A");
        public SolidColorBrush BackStageHover => CreateSolidColorBrush("#363B56");
        public SolidColorBrush BackStageSelectedBackground => CreateSolidColorBrush("#555571");
        public SolidColorBrush GridHeaderBackground => CreateSolidColorBrush("#EBEBF0");
        public SolidColorBrush GridAlternateRowBackground => CreateSolidColorBrush("#EBEBF0");
        public SolidColorBrush GridDefaultCellBackground => UnitChart.BackgroundColor;
        public SolidColorBrush GridDefaultRowBackground => UnitChart.BackgroundColor;
        public SolidColorBrush GridFocusedCellBackgroundColor => CreateSolidColorBrush("#BFBFCA");
        public SolidColorBrush GridExpandedSelectedItemBackground => CreateSolidColorBrush("#C1C0CB");
        public SolidColorBrush GridBlockedCellBackground => CreateSolidColorBrush("#C3C5C8");
        public SolidColorBrush GridCalculatedCellBackground => CreateSolidColorBrush("#C5C6D3");
        public SolidColorBrush GridBorder => CreateSolidColorBrush("#B8B7C2");
        public SolidColorBrush TabItemSelectedBackground => CreateSolidColorBrush("#E6E6EB");
        public SolidColorBrush TabItemSelectedBorderTop => UnitChart.AlertColor;
        public SolidColorBrush TabItemSelectedBorderSide => CreateSolidColorBrush("#C8C8D2");
        public SolidColorBrush InformationBarBackground => UnitChart.SecondaryBackgroundColor;
    }
}
