// Stands in for the web map renderer's overview (small) maps. None is drawn, so there is no layout to redo.
namespace Jaldevo.WebMap
{
    public static partial class SmallMap
    {
        /// <summary>Lays out every overview map again after the main map moved.</summary>
        public static void RecalculateAllLayout()
        {
        }
    }
}
