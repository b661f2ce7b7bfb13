/*
 * Defines an internal, getter-only contract that supplies one WPF SolidColorBrush for each themed
 * UI role, grouped by area: hyperlinks, the sign-in button, general text, panels and borders,
 * backstage, grid cells and rows, tabs, and the information bar. Because it is internal, only code
 * in the same assembly can implement or consume it, and consumers can read brushes but never
 * replace them.
 */
using System.Windows.Media;

namespace Jaldevo.Nvm.Bindings
{
  internal interface INvmThemeColor
  {
    SolidColorBrush HyperLinkForeground { get; }

    SolidColorBrush SignInButtonBackground { get; }

    /// <summary>
    /// A separate brush from the normal button background, so the highlight color is set on its
    /// own.
    /// </summary>
    SolidColorBrush SignInButtonBackgroundHighlight { get; }

    SolidColorBrush GeneralTextForeground { get; }

    SolidColorBrush GeneralPanelBackground { get; }

    SolidColorBrush GeneralBorder { get; }

    SolidColorBrush BackStageBackground { get; }

    SolidColorBrush BackStageHover { get; }

    SolidColorBrush BackStageSelectedBackground { get; }

    SolidColorBrush GridHeaderBackground { get; }

    SolidColorBrush GridAlternateRowBackground { get; }

    SolidColorBrush GridDefaultCellBackground { get; }

    SolidColorBrush GridDefaultRowBackground { get; }

    SolidColorBrush GridFocusedCellBackgroundColor { get; }

    SolidColorBrush GridExpandedSelectedItemBackground { get; }

    SolidColorBrush GridBlockedCellBackground { get; }

    SolidColorBrush GridCalculatedCellBackground { get; }

    SolidColorBrush GridBorder { get; }

    SolidColorBrush TabItemSelectedBackground { get; }

    SolidColorBrush TabItemSelectedBorderTop { get; }

    SolidColorBrush TabItemSelectedBorderSide { get; }

    SolidColorBrush InformationBarBackground { get; }
  }
}
