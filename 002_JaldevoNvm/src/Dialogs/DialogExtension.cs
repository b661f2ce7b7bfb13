/*
 * Wraps the Message dialogs in extension methods that take a resource key, resolve it through
 * GetString (formatting any args), and choose the dialog type: Ok for messages, Warning for
 * errors, or an ask or custom-answer prompt. The UserControl overloads resolve the parent window
 * and forward to the Window overloads. Two helpers are also included: one brings a window to the
 * foreground, and one runs work while a LoadingDecorator shows its splash screen.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Xpf.Core;
using Jaldevo.App.Dialogs;
using Jaldevo.App.Windows;

namespace Jaldevo.Nvm.Dialogs
{
    public static class DialogExtension
    {
        /// <summary>
        /// keyMessage is a resource key, not display text; the control overloads show it on the
        /// window from GetParentWindow.
        /// </summary>
        public static void ShowMessageBox(this UserControl control, string keyMessage)
        {
            control.GetParentWindow().ShowMessageBox(keyMessage);
        }

        public static void ShowMessageBox(this Window window, string keyMessage)
        {
            Message.Show(keyMessage.GetString(), window, MessageDialogType.Ok);
        }

        /// <summary>
        /// An exception goes through ShowErrorBox, so it appears as an error dialog rather than an
        /// Ok message.
        /// </summary>
        public static void ShowMessageBox(this UserControl control, Exception exception)
        {
            control.ShowErrorBox(exception);
        }

        public static void ShowMessageBox(this Window window, string keyMessage, params object[] args)
        {
            Message.Show(keyMessage.GetString(args), window, MessageDialogType.Ok);
        }

        public static void ShowMessageBox(this UserControl control, string keyMessage, params object[] args)
        {
            control.GetParentWindow().ShowMessageBox(keyMessage, args);
        }
        
        public static bool ShowAskBox(this Window window, string keyMessage)
        {
            return Message.ShowAsk(keyMessage.GetString(), window);
        }

        public static bool ShowAskBox(this UserControl control, string keyMessage)
        {
            return control.GetParentWindow().ShowAskBox(keyMessage);
        }

        public static bool ShowAskBox(this UserControl control, string keyMessage, params object[] args)
        {
            return control.GetParentWindow().ShowAskBox(keyMessage, args);
        }

        public static bool ShowAskBox(this Window window, string keyMessage, params object[] args)
        {
            return Message.ShowAsk(keyMessage.GetString(args), window);
        }

        /// <summary>
        /// Only keyMessage is localized; buttonContens is passed through unchanged, and the chosen
        /// answer string is returned.
        /// </summary>
        public static string ShowCustomAskBox(this Window window, string keyMessage, string buttonContens)
        {
            return Message.ShowCustomAsk(keyMessage.GetString(), window, MessageDialogType.Answer, buttonContens);
        }

        public static void ShowErrorBox(this Window window, string keyMessage)
        {
            Message.Show(keyMessage.GetString(), window, MessageDialogType.Warning);
        }

        public static void ShowErrorBox(this UserControl control, Exception exception)
        {
            Message.ShowError(control.GetParentWindow(), exception);
        }

        public static void ShowErrorDetailBox(this UserControl control, List<(string name, string description)> detailList, string message)
        {
            control.GetParentWindow().ShowErrorDetailBox(detailList, message);
        }

        public static void ShowErrorDetailBox(this Window window, List<(string name, string description)> detailList, string message)
        {
            Message.ShowErrorDetailBox(detailList, message, window, MessageDialogType.Warning);
        }

        public static bool ShowDoNotShowAgainBox(this Window window, string keyMessage, params object[] args)
        {
            var result = Message.ShowDoNotShowAgain(keyMessage.GetString(args), window, MessageDialogType.Ok);
            return result;
        }

        /// <summary>
        /// Restores a minimized window first, then calls Activate only when the window is not
        /// already active. The method returns early if Activate succeeded or isForce is false.
        /// Setting Topmost to true and back to its old value raises the window above others without
        /// leaving it pinned on top. Any failure in that step is ignored.
        /// </summary>
        public static void ActivateAndForeground(this Window window, bool isForce = false)
        {
            if (window.WindowState == System.Windows.WindowState.Minimized)
            {
                window.WindowState = System.Windows.WindowState.Normal;
            }

            var isActivated = !window.IsActive && window.Activate();
            if (isActivated || !isForce) return;

            try
            {
                var topmost = window.Topmost;
                window.Topmost = true;
                window.Topmost = topmost;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Setting IsSplashScreenShown directly replaces any binding on it, so the binding is saved
        /// first. The action runs synchronously, and the finally block hides the splash and
        /// re-applies the saved binding. If the action throws, the splash is still hidden, the
        /// binding is restored, and the exception propagates.
        /// </summary>
        public static T ShowWaiting<T>(
            this LoadingDecorator loadingDecorator,
            Func<T> action)
        {
            var loadingDecoratorVisibleBinding = BindingOperations.GetBindingBase(loadingDecorator, LoadingDecorator.IsSplashScreenShownProperty);
            loadingDecorator.IsSplashScreenShown = true;
            try
            {
                return action.Invoke();
            }
            finally
            {
                loadingDecorator.IsSplashScreenShown = false;
                if (loadingDecoratorVisibleBinding != null)
                {
                    loadingDecorator.SetBinding(LoadingDecorator.IsSplashScreenShownProperty, loadingDecoratorVisibleBinding);
                }
            }
        }
    }
}
