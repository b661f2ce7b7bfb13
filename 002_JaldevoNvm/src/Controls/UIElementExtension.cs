/*
 * Provides keyboard focus navigation for editors, turning Enter, Tab, Shift+Tab and the arrow keys
 * into moves to a given next or previous control. When no control is given, the move becomes an
 * ordinary wrapped tab-order step from the focused element. HandleKeyEvent is the entry point: it
 * sends ComboBoxEdit instances to a handler that leaves arrow keys and an open popup's Enter to
 * the combo, and sends every other element to a general handler. Both handlers end in FocusToNext
 * or FocusToPrevious, which first place a TableView target on its first or last row and column.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;

namespace Jaldevo.Nvm.Controls
{
    public static class UIElementExtension
    {
        /// <summary>
        /// Wrapped lets navigation continue from the last element to the first, and back, instead
        /// of stopping at either end.
        /// </summary>
        static readonly TraversalRequest nextDirection = new(FocusNavigationDirection.Next) { Wrapped = true };
        static readonly TraversalRequest prevDirection = new(FocusNavigationDirection.Previous) { Wrapped = true };

        // キー操作でフォーカスを移動する
        // prevControl - Shift + Tab で制御をもらう UIElement
        // nexteControl - Tab で制御を戻す UIElement
        // prevFocus - Shift + Tab で制御をもらう処理
        // nextFocus - Tab で制御を戻す処理
        public static void HandleKeyEvent(this UIElement element, KeyEventArgs e)
        {
            element.HandleKeyEvent(e, null, null, null, null);
        }
        /// <summary>
        /// Passing null for either control makes that direction fall back to normal tab-order
        /// movement.
        /// </summary>
        public static void HandleKeyEvent(this UIElement element, KeyEventArgs e, UIElement prevControl, UIElement nextControl)
        {
            element.HandleKeyEvent(e, prevControl, nextControl, null, null);
        }
        private static void HandleKeyEvent(this UIElement element, KeyEventArgs e, UIElement prevControl, UIElement nextControl, Action prevFocus, Action nextFocus)
        {
            if (element is ComboBoxEdit combo)
            {
                combo.HandleComboBoxKeyEvent(e, prevControl, nextControl, prevFocus, nextFocus);
            }
            else
            {
                element.HandleUIElementKeyEvent(e, prevControl, nextControl, prevFocus, nextFocus);
            }
        }

        private static void HandleComboBoxKeyEvent(this ComboBoxEdit element, KeyEventArgs e, UIElement prevControl, UIElement nextControl, Action prevFocus, Action nextFocus)
        {
            switch (e.Key)
            {
                case Key.Enter:
                    // While the popup is open, Enter is left unhandled so the combo processes it.
                    // Up and Down are never handled here, so the combo keeps its own arrow-key
                    // behaviour.
                    if (!element.IsPopupOpen)
                    {
                        e.Handled = true;
                        element.ShowPopup();
                    }
                    break;
                case Key.Tab:
                    e.Handled = true;
                    // Only Shift on its own goes backwards; Ctrl+Shift+Tab or any other modifier
                    // combination falls to default and moves forward.
                    switch (Keyboard.Modifiers)
                    {
                        case ModifierKeys.Shift:
                            element.FocusToPrevious(prevControl, prevFocus);
                            break;
                        default:
                            element.FocusToNext(nextControl, nextFocus);
                            break;
                    }
                    break;
            }
        }

        public static void FocusToNext(this UIElement element, UIElement nextControl = null, Action nextFocus = null)
        {
            // Entering a table view lands on its first row and first visible column, or a null
            // column if none is visible, before focus is set.
            if (nextControl is TableView view)
            {
                view.MoveFirstRow();
                view.DataControl.CurrentColumn = view.VisibleColumns.FirstOrDefault();
            }

            if (nextControl is not null)
            {
                nextControl.Focus();
            }
            if (nextFocus is not null)
            {
                nextFocus();
            }
            // When both nextControl and nextFocus are given, both run. Only when neither is given
            // does the move start from Keyboard.FocusedElement, which may be a different element
            // from element.
            if (nextControl is null && nextFocus is null)
            {
                if (Keyboard.FocusedElement is UIElement e)
                {
                    e.MoveFocus(nextDirection);
                }
            }
        }

        public static void FocusToPrevious(this UIElement element, UIElement prevControl = null, Action prevFocus = null)
        {
            // This mirrors FocusToNext, except that a table view target is placed on its last row
            // and last visible column.
            if (prevControl is TableView view)
            {
                view.MoveLastRow();
                view.DataControl.CurrentColumn = view.VisibleColumns.LastOrDefault();
            }
            if (prevControl is not null)
            {
                prevControl.Focus();
            }
            if (prevFocus is not null)
            {
                prevFocus();
            }
            if (prevControl is null && prevFocus is null)
            {
                if (Keyboard.FocusedElement is UIElement e)
                {
                    e.MoveFocus(prevDirection);
                }
            }
        }

        private static void HandleUIElementKeyEvent(this UIElement element, KeyEventArgs e, UIElement prevControl, UIElement nextControl, Action prevFocus, Action nextFocus)
        {
            switch (e.Key)
            {
                case Key.Enter:
                    // Enter is always handled and acts like Tab, so a plain element never receives
                    // it. Keys other than Enter, Tab, Up and Down pass through untouched.
                    e.Handled = true;
                    element.FocusToNext(nextControl, nextFocus);
                    break;
                case Key.Tab:
                    e.Handled = true;
                    switch (Keyboard.Modifiers)
                    {
                        case ModifierKeys.Shift:
                            element.FocusToPrevious(prevControl, prevFocus);
                            break;
                        default:
                            element.FocusToNext(nextControl, nextFocus);
                            break;
                    }
                    break;
                case Key.Up:
                    e.Handled = true;
                    element.FocusToPrevious(prevControl, prevFocus);
                    break;
                case Key.Down:
                    e.Handled = true;
                    element.FocusToNext(nextControl, nextFocus);
                    break;
            }
        }

    }
}
