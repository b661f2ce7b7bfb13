// Stand-in for DevExpress WPF grid views (DevExpress.Xpf.Grid): a member the framework's GeneralTableView users call.
namespace DevExpress.Xpf.Grid
{
	public partial class DataViewBase
	{
		/// <summary>Closes the cell editor without keeping its value.</summary>
		public void DestroyEditor()
		{
			ActiveEditor = null;
		}
	}
}
