/*
 * Picks the label used to display a port from the global GeneralOptions: UN/LOCODE when the naming
 * option is UNLOCODE, otherwise Name for display style 0 and Port2 for any other style; a null
 * port gives null.
 */
using Jaldevo.Nvm.Types.Option;
using Jaldevo.Types;

namespace Jaldevo.Nvm.Types
{
    public static class PortExtension
    {
        public static string GetDisplayPortName(this IPort port)
        {
            GeneralOptions generalOptions =  GeneralOptions.Current;
            if (port == null) return null;
            if (generalOptions.NamingOption == GlobalSettingType.UNLOCODE)
                return port.UnLocode;
            else if (generalOptions.PortNameDisplayStyle == 0)
                return port.Name;
            else
                return port.Port2;
        }
    }
}
