namespace Jaldevo.Nvm.ViewModels.Report
{
    /// <summary>
    /// Position edits of the captain report controls.
    /// </summary>
    public static partial class EditPositionViewModel
    {
        /// <summary>The longitude of a position picked in the coordinate dialog.</summary>
        public static double FindPosition(GeoPosition position)
        {
            return position.Longitude;
        }
    }
}
