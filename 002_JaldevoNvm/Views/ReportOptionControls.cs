using System.Windows.Controls;

namespace Jaldevo.Nvm.Controls.Option
{
    // Display choices of the printed reports. Each control's choice is kept in the user's
    // registry key under the control's RegKeyName.

    public partial class ShowFuelConsumptionTypeOptionControl : UserControl
    {
        public const string RegKeyName = nameof(ShowFuelConsumptionTypeOptionControl);
    }

    public partial class ShowCommercialFuelConsumptionTypeOptionControl : UserControl
    {
        public const string RegKeyName = nameof(ShowCommercialFuelConsumptionTypeOptionControl);
    }

    public partial class ShowMapTypeOptionControl : UserControl
    {
        public const string RegKeyName = nameof(ShowMapTypeOptionControl);
    }

    public partial class TimeUnitOptionControl : UserControl
    {
        public const string RegKeyName = nameof(TimeUnitOptionControl);
    }
}
