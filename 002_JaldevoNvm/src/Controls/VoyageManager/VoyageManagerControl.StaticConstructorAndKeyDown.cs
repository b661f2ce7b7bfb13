/*
 * Registers the control's dependency properties once for the type and moves keyboard focus between
 * the vessel info, speed, main consumption and sub consumption grids. Each key handler first
 * checks the grid's current column. On the edge column it marks the key event handled and calls
 * SelectAndFocus with a target view, row handle and column index. The bool-returning handlers
 * report whether they took the key. In some synced-consumption cases the key is passed to
 * focusChangedHandler listeners instead. Two helpers map an edited cell's row and column to a
 * consumption area and item.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.Controls.VoyageManager
{
    public partial class VoyageManagerControl : UserControl
    {
        /// <summary>
        /// Runs once before the type is first used, so every property field is assigned before any
        /// instance can read it.
        /// </summary>
        static VoyageManagerControl()
        {
            // Metadata gives IsChangingData an explicit default of false.
            IsChangingDataProperty = DependencyProperty.Register(
                nameof(IsChangingData),
                typeof(bool),
                typeof(VoyageManagerControl),
                new PropertyMetadata(false)
            );

            // With no metadata, the property takes bool's default value, false.
            AllowSpeedConsumptionNameEditingProperty = DependencyProperty.Register(
                nameof(AllowSpeedConsumptionNameEditing),
                typeof(bool),
                typeof(VoyageManagerControl)
            );

            // Registered by string literal rather than nameof. It starts as null, and
            // EcaDurationPropertyChanged runs on each change of value.
            EcaDurationProperty = DependencyProperty.Register(
                "EcaDuration",
                typeof(PortDuration),
                typeof(VoyageManagerControl),
                new PropertyMetadata(null, new PropertyChangedCallback(EcaDurationPropertyChanged))
                );

            IsReadOnlyProperty = DependencyProperty.Register(
                nameof(IsReadOnly),
                typeof(bool),
                typeof(VoyageManagerControl)
            );
        }

        /// <summary>
        /// Returns true only when it takes the key. From the last info column it jumps to the speed
        /// grid's first row and first column.
        /// </summary>
        private bool HandleVesselInfoKeyDown(ref InfoKeyDownContext context)
        {
            if (!gVesselInfo.CurrentColumn.IsLast)
            {
                return false;
            }

            context.KeyArgs.Handled = true;

            SelectAndFocus(tvVesselSpeed, 0, 0);

            return true;
        }

        /// <summary>
        /// From the ballast column, focus goes back to the info grid's first row at the Type
        /// column. Unlike the laden handler, it reports nothing to the caller.
        /// </summary>
        private void HandleSpeedBallastKeyDown(ref SpeedKeyDownContext context)
        {
            if (gVesselSpeed.CurrentColumn == gcSpeedBallast)
            {
                context.KeyArgs.Handled = true;

                // The Type column's VisibleIndex is read at call time, so the target follows that
                // column wherever it currently sits.
                SelectAndFocus(tvVesselInfo, 0, gcType.VisibleIndex);
            }
        }

        /// <summary>
        /// From the laden column, focus goes to the main grid at row 0, column 1, and the method
        /// returns true; any other column returns false.
        /// </summary>
        private bool HandleSpeedLadenKeyDown(ref SpeedKeyDownContext context)
        {
            if (gVesselSpeed.CurrentColumn == gcSpeedLaden)
            {
                context.KeyArgs.Handled = true;

                SelectAndFocus(tvVesselMain, 0, 1);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Only row handle 0 counts as main consumption; every other handle, negative ones
        /// included, counts as sub consumption.
        /// </summary>
        private VesselConsumptionAreaType GetConsumptionArea(ref CellChangeState state)
        {
            return state.CellArgs.RowHandle != 0 ? VesselConsumptionAreaType.SubConsumption : VesselConsumptionAreaType.MainConsumption;
        }

        private VesselConsumptionItemType GetConsumptionItem(ref CellChangeState state)
        {
            var e = state.CellArgs;

            // Main-grid columns map to ME items and sub-grid columns to DG items. A column outside
            // these nine throws, so callers must pass only edits from them.
            return e.Column == gcMainType ? VesselConsumptionItemType.ME
                : e.Column == gcMainBallast ? VesselConsumptionItemType.ME_Ballast
                : e.Column == gcMainLaden ? VesselConsumptionItemType.ME_Laden
                : e.Column == gcMainIdle ? VesselConsumptionItemType.ME_IDLE
                : e.Column == gcMainWork ? VesselConsumptionItemType.ME_WORK
                : e.Column == gcSubType ? VesselConsumptionItemType.DG
                : e.Column == gcSubSea ? VesselConsumptionItemType.DG_Sea
                : e.Column == gcSubIdle ? VesselConsumptionItemType.DG_IDLE
                : e.Column == gcSubWork ? VesselConsumptionItemType.DG_Work
                : throw new Exception("Undefined Item: " + e.Column);
        }

        /// <summary>
        /// On the main Type column, row 0 goes to the speed grid at row 0, column 1. Any other row
        /// goes to the sub grid at row 0, column 4.
        /// </summary>
        private void HandleMainTypeKeyDown(ref MainKeyDownState state)
        {
            if (gVesselMain.CurrentColumn == gcMainType)
            {
                state.KeyArgs.Handled = true;

                if (tvVesselMain.FocusedRowHandle != 0)
                {
                    SelectAndFocus(tvVesselSub, 0, 4);
                }
                else
                {
                    SelectAndFocus(tvVesselSpeed, 0, 1);
                }
            }
        }

        private bool HandleMainGridKeyDown(ref MainKeyDownState state)
        {
            if (gVesselMain.CurrentColumn != GetLastColumn(tvVesselMain))
            {
                return false;
            }

            state.KeyArgs.Handled = true;

            // With sub consumption synced, the second main row passes the key to FocusChanged listeners
            // instead of moving into the sub grid.
            if (state.isSyncSubConsumption && tvVesselMain.FocusedRowHandle == 1)
            {
                focusChangedHandler?.Invoke(this, state.KeyArgs);
            }
            else
            {
                // Keeps the same row handle. For example, leaving main row 0 lands on sub row 0,
                // column 1.
                SelectAndFocus(tvVesselSub, tvVesselMain.FocusedRowHandle, 1);
            }

            return true;
        }

        /// <summary>
        /// On the sub Type column, the focused row is normally kept and focus moves to the main
        /// grid at column 5. For example, sub row 1 goes to main row 1. If main consumption is
        /// synced, row 1 instead stays in the sub grid at row 0, column 4.
        /// </summary>
        private void HandleSubTypeKeyDown(ref SubKeyDownState state)
        {
            if (gVesselSub.CurrentColumn == gcSubType)
            {
                state.KeyArgs.Handled = true;

                if (state.isSyncMainConsumption && tvVesselSub.FocusedRowHandle == 1)
                {
                    SelectAndFocus(tvVesselSub, 0, 4);
                }
                else
                {
                    SelectAndFocus(tvVesselMain, tvVesselSub.FocusedRowHandle, 5);
                }
            }
        }

        /// <summary>
        /// Trace for row 0: without main sync it goes to main row 1, column 1. With both syncs it
        /// goes to the listeners. With main sync only it goes to sub row 1, column 1.
        /// </summary>
        private bool HandleSubGridKeyDown(ref SubKeyDownState state)
        {
            if (gVesselSub.CurrentColumn != GetLastColumn(tvVesselSub))
            {
                return false;
            }

            state.KeyArgs.Handled = true;

            // Only the sub grid's first row moves focus itself. Later rows hand the key to
            // FocusChanged listeners.
            if (tvVesselSub.FocusedRowHandle != 0)
            {
                focusChangedHandler?.Invoke(this, state.KeyArgs);
            }
            else if (!state.isSyncMainConsumption)
            {
                SelectAndFocus(tvVesselMain, 1, 1);
            }
            else if (state.isSyncSubConsumption)
            {
                focusChangedHandler?.Invoke(this, state.KeyArgs);
            }
            else
            {
                SelectAndFocus(tvVesselSub, 1, 1);
            }

            return true;
        }

        internal struct SpeedKeyDownContext
        {
            public VoyageManagerControl Owner;
            public KeyEventArgs KeyArgs;
        }

        internal struct CellChangeState
        {
            public CellValueChangedEventArgs CellArgs;
            public VoyageManagerControl Owner;
        }

        internal struct MainKeyDownState
        {
            public VoyageManagerControl Owner;
            public KeyEventArgs KeyArgs;
            /// <summary>
            /// Only the sub-sync flag is carried here, because the main-grid handlers read no other
            /// flag.
            /// </summary>
            public bool isSyncSubConsumption;
        }

        internal struct SubKeyDownState
        {
            public VoyageManagerControl Owner;
            public KeyEventArgs KeyArgs;
            /// <summary>
            /// HandleSubGridKeyDown reads both flags; HandleSubTypeKeyDown reads only
            /// isSyncMainConsumption.
            /// </summary>
            public bool isSyncMainConsumption;
            public bool isSyncSubConsumption;
        }

        internal struct InfoKeyDownContext
        {
            public VoyageManagerControl Owner;
            public KeyEventArgs KeyArgs;
        }
    }
}
