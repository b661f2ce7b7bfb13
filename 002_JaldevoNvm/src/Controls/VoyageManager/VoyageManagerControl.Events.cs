using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Jaldevo.Nvm.ViewModels;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Bars;
using System.Dynamic;
using System.Windows.Input;
using Jaldevo.Nvm.Windows.Vessel;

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
            // Nothing in this control raises LadenSpeedChanged; listeners are only stored.
            add { ladenSpeedHandler += value; }
            remove { ladenSpeedHandler -= value; }
        }

        /// <summary>
        /// 속력 타입 변경 알림
        /// </summary>



        public event EventHandler SpeedTypeChanged
        {
            // Nothing in this control raises SpeedTypeChanged; listeners are only stored.
            add { speedTypeHandler += value; }
            remove { speedTypeHandler -= value; }
        }
        public event EventHandler AddVesselClick
        {
            add { addVesselHandler += value; }
            remove { addVesselHandler -= value; }
        }
        public event EventHandler GetVesselSpecClick
        {
            // Raised by BtnGetVesselSpec_Click.
            add { getVesselSpecHandler += value; }
            remove { getVesselSpecHandler -= value; }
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
            // Listeners receive the key event data rather than a plain EventArgs.
            add { focusChangedHandler += value; }
            remove { focusChangedHandler -= value; }
        }




    }
}
