/*
 * Turns a tab selection change into a SpeedType, using the new tab index as the enum's underlying
 * value, so tab order must follow the enum.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Core;
using Jaldevo.Nvm.Types;
using Jaldevo.Types;
using System;

namespace Jaldevo.Nvm.Converters.VoyageManager
{
    public class SpeedTypeChangeEventArgsConverter : EventArgsConverterBase<TabControlSelectionChangingEventArgs>
    {
        protected override object Convert(object sender, TabControlSelectionChangingEventArgs args)
        {
            return (SpeedType)args.NewSelectedIndex;
        }
    }
}
