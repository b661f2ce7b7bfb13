/*
 * Holds one piece of vessel gear as text fields, built either by parsing a bracketed description
 * string or from explicit values. The parsing constructor sets the operator to "D" and the value
 * constructors set it to "x". The Unit* properties read and write the same backing values, and the
 * last five methods return them for display with nulls turned into empty strings.
 */
using System;
using System.Linq;

namespace Jaldevo.Nvm.Types
{
    public class VesselGearDesc
    {
        public string GearType { get; set; }
        public string GearWeight { get; set; }
        public string Operator { get; set; }
        public string GearQuantity { get; set; }
        public string GearPosition { get; set; }

        /// <summary>
        /// Worked example: "[Crane][25][D][4][Fwd]" splits into empty and filled pieces, and blank
        /// pieces are dropped, leaving Crane, 25, D, 4, Fwd. It needs at least four pieces, and the
        /// third must start with D (case-insensitive); otherwise every property stays null. Kept
        /// pieces are not trimmed, and a null string throws at Split.
        /// </summary>
        public VesselGearDesc(string gearDescString)
        {
            string[] vesselGears = gearDescString.Split(new char[] { '[', ']' });
            string[] vesselGear = vesselGears.Where(str => str.Trim().Length != 0).ToArray();
            if (vesselGear.Count() <= 3)
                return;
            if (!vesselGear[2].StartsWith("D", StringComparison.CurrentCultureIgnoreCase))
                return;
            GearType = vesselGear[0];
            GearWeight = vesselGear[1];
            Operator = "D";
            GearQuantity = vesselGear[3];
            GearPosition = vesselGear.Count() > 4 ? vesselGear[4] : null;
            return;
        }

        public VesselGearDesc(string gearType, string gearWeight, string gearQuantity, string gearPosition )
        {
            GearType = gearType;
            GearWeight = gearWeight;
            Operator = "x";
            GearQuantity = gearQuantity;
            GearPosition = gearPosition;
        }

        /// <summary>
        /// InvariantCulture makes 2.5 and 4 format as "2.5" and "4" whatever the user's locale is.
        /// </summary>
        public VesselGearDesc(string gearType, double gearWeight, int gearQuantity, string gearPosition)
            : this(gearType, gearWeight.ToString(System.Globalization.CultureInfo.InvariantCulture), gearQuantity.ToString(System.Globalization.CultureInfo.InvariantCulture), gearPosition)
        {
        }

        /// <summary>
        /// Unit* are the names the vessel dialog's gear grid uses for the same values.
        /// </summary>
        public string UnitType
        {
            get => GearType;
            set => GearType = value;
        }

        public string UnitWeight
        {
            get => GearWeight;
            set => GearWeight = value;
        }

        public string UnitQty
        {
            get => GearQuantity;
            set => GearQuantity = value;
        }

        public string UnitDesc
        {
            get => GearPosition;
            set => GearPosition = value;
        }

        // The vessel report's gear row: type / weight / quantity, the operator with the quantity, and the position.
        public string BottomPairName() => GearType ?? string.Empty;

        public string BottomPairCode() => GearWeight ?? string.Empty;

        public string BottomPairSize() => GearQuantity ?? string.Empty;

        /// <summary>
        /// Gives "D4" or "x4". If parsing left both fields null, the concatenation yields an empty
        /// string.
        /// </summary>
        public string PelagicPairText() => Operator + GearQuantity;

        public string TrapText() => GearPosition ?? string.Empty;
    }
}
