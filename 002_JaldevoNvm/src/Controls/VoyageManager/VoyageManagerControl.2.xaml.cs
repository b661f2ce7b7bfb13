using Jaldevo.Component.Service;
using Jaldevo.Nvm.Attribute;
using Jaldevo.Nvm.Attributes;
using Jaldevo.Nvm.Common;
using Jaldevo.Nvm.Common.Enum;
using Jaldevo.Nvm.Context;
using Jaldevo.Nvm.Models.Enum;
using Jaldevo.Nvm.Models.VO;
using Jaldevo.Seal;
using Jaldevo.Seal.Core;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Jaldevo.MicrositeEx;
using Jaldevo.Nvm.ViewModels.Controls.VoyageManager;
using Jaldevo.Nvm.ViewModels;
using Jaldevo.Nvm.Models;
using Jaldevo.Nvm.Common.Interface;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using Jaldevo.Nvm.Models.VM;
using Jaldevo.Nvm.Windows.ECA;
using DevExpress.Xpf.Grid.Native;
using Jaldevo.Windows;
using DevExpress.Xpf.Bars;
using Jaldevo.Nvm.Windows.Voyage;
using Jaldevo.Nvm.Windows.Option;
using Jaldevo.Nvm.Windows.Common;
using Jaldevo.Nvm.Models.VM.VoyageManager;
using DevExpress.Drawing.Native;
using System.Dynamic;
using Jaldevo.Nvm.Models.DTO;
using DevExpress.Xpf.Ribbon.Customization;
using System.Windows.Input;
using Jaldevo.Nvm.Windows.Vessel;
using Jaldevo.Nvm.Windows.Fuel;

namespace Jaldevo.Nvm.Controls.VoyageManager
{
    /// <summary>
    /// VoyageManagerControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class VoyageManagerControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Ballast 입력 속력 변경 알림
        /// </summary>
        public event EventHandler BallastSpeedChanged
        {
            // Adding the same handler twice makes it run twice, and removing one that was never
            // added leaves the list unchanged.
            add { ballastSpeedHandler += value; }
            remove { ballastSpeedHandler -= value; }
        }

        /// <summary>
        /// Laden 입력 속력 변경 알림
        /// </summary>
        public event EventHandler LadenSpeedChanged
        {
            // Subscribers are stored in callSignChangedHandler, so only code that invokes that
            // field reaches LadenSpeedChanged listeners.
            add { callSignChangedHandler += value; }
            remove { callSignChangedHandler -= value; }
        }

        /// <summary>
        /// 속력 타입 변경 알림
        /// </summary>



        public event EventHandler SpeedTypeChanged
        {
            // SpeedTypeChanged listeners are kept in mmsiChangedHandler and hear whatever invokes
            // that field.
            add { mmsiChangedHandler += value; }
            remove { mmsiChangedHandler -= value; }
        }
        public event EventHandler AddVesselClick
        {
            add { addVesselHandler += value; }
            remove { addVesselHandler -= value; }
        }
        public event EventHandler GetVesselSpecClick
        {
            // GetVesselSpecClick listeners share storage with alertChangedHandler, so invoking
            // that field notifies them.
            add { alertChangedHandler += value; }
            remove { alertChangedHandler -= value; }
        }


        public event EventHandler IsFixPortConsumptionChanged
        {
            add { fixPortConsumptionHandler += value; }
            remove { fixPortConsumptionHandler -= value; }
        }

        /// <summary>
        /// Focus 변경 알림
        /// </summary>
        public event KeyEventHandler FocusChanged
        {
            // Listeners receive key event data from keyDownHandler rather than a plain EventArgs.
            add { keyDownHandler += value; }
            remove { keyDownHandler -= value; }
        }




    }
}
