namespace Alnotor.ZalvaVik {

	/// <summary>
	/// Represents rows that were skipped by supplier's request, rwo formula
	/// </summary>
	public interface ISkippedRows {
		/// <summary>
		/// Represents skipped rows count
		/// </summary>
		int RowsCount { get; }
	}
}
