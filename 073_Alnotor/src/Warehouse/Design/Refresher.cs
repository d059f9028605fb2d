using DevExpress.XtraGrid;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Shows a grid's rows again after their objects changed in place (the watch list's value of a re-evaluated
	/// expression). In no part; written from EvaluateControl's call.
	/// </summary>
	static class Refresher
	{
		public static void Refresh(GridControl grid)
		{
			grid.RefreshDataSource();
		}
	}
}
