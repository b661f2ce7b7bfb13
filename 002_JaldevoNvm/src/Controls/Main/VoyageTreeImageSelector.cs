/*
 * Picks the icon for each node of a DevExpress tree list: Voyage rows get the standard or simple
 * image by their type, and any other row gets the folder image.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;

using System.Windows.Media;

namespace Jaldevo.Nvm.Controls.Main
{
    internal class VoyageTreeImageSelector : TreeListNodeImageSelector
    {
        public ImageSource FolderImage { get; set; }
        public ImageSource StandardImage { get; set; }
        public ImageSource SimpleImage { get; set; }

        public override ImageSource Select(TreeListRowData rowData)
        {
            // Rows that are not Voyage objects give null here.
            var row = rowData.Row as Types.Voyage;

            if (row != null)
            {
                if (row.Type == Nvm.Types.VoyageType.Standard)
                {
                    return StandardImage;
                }

                if (row.Type == Nvm.Types.VoyageType.Simple)
                {
                    return SimpleImage;
                }
            }

            // Reached by non-Voyage rows and by voyages whose type is neither Standard nor Simple.
            return FolderImage;
        }
    }
}
