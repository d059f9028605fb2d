/*
 * Two-step builder contract: Build assembles something, and GetProduct returns the resulting
 * Result.
 */
namespace Alnotor.Warehouse.Compact.CDCommon.CDCommonModel.CDDirectors
{
	public interface ICDDirector<Result>
	{
		void Build();
		Result GetProduct();
	}
}
