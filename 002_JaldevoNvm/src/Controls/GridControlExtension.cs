namespace Jaldevo.Nvm.Controls
{
    using System.IO;
    using System.Linq;
    using DevExpress.Xpf.Grid;
    using Microsoft.Win32;

    /// <summary>
    /// Extension methods for <see cref="GridControl"/>.
    /// </summary>
    public static class GridControlExtension
    {
        /// <summary>
        /// Gets first focusable column of <see cref="TableView"/>.
        /// </summary>
        /// <param name="tableView">View of <see cref="GridControl"/>.</param>
        /// <returns>Column.</returns>
        public static GridColumn GetFirstFocusableColumn(this TableView tableView)
        {
            // Only visible columns are searched, in VisibleColumns order. Returns null when no
            // visible column allows focus.
            var columns = tableView.VisibleColumns;
            return columns.FirstOrDefault(column => column.AllowFocus);
        }

        /// <summary>
        /// Gets last focusable column of <see cref="TableView"/>.
        /// </summary>
        /// <param name="tableView">View of <see cref="GridControl"/>.</param>
        /// <returns>Column.</returns>
        public static GridColumn GetLastFocusableColumn(this TableView tableView)
        {
            var columns = tableView.VisibleColumns;
            // Returns the last visible column that allows focus, or null when there is none.
            return columns.LastOrDefault(column => column.AllowFocus);
        }

        /// <summary>
        /// Saves grid layout on Windows Registry.
        /// </summary>
        /// <param name="gridControl">GridControl.</param>
        /// <param name="registryName">Name of registry.</param>
        public static void SaveLayout(this GridControl gridControl, string registryName)
        {
            // CreateSubKey opens the key, or creates it if it is missing, so saving also works
            // when nothing has been stored yet. Saving again under the same registryName
            // overwrites the earlier layout.
            using (var key = Registry.CurrentUser.CreateSubKey(AppConsts.AppCurrentOptionsPath))
            {
                using (var stream = new MemoryStream())
                {
                    // The layout is written to memory first and then stored as one binary value.
                    gridControl.SaveLayoutToStream(stream);

                    key.SetValue(registryName, stream.ToArray(), RegistryValueKind.Binary);
                }
            }
        }

        /// <summary>
        /// Loads grid layout from Windows Registry.
        /// </summary>
        /// <param name="gridControl">GridControl.</param>
        /// <param name="registryName">Name of registry.</param>
        public static void LoadLayout(this GridControl gridControl, string registryName)
        {
            // CreateSubKey is used here too, so a missing options key does not leave key null.
            using (var key = Registry.CurrentUser.CreateSubKey(AppConsts.AppCurrentOptionsPath))
            {
                // If the value is absent or not binary, the grid keeps its current layout.
                if (key.GetValue(registryName) is byte[] bytes)
                {
                    using (var stream = new MemoryStream(bytes))
                    {
                        gridControl.RestoreLayoutFromStream(stream);
                    }
                }
            }
        }
    }
}
