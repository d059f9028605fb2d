/*
 * Chain link contract: SetNext attaches a following handler, and Handle processes Data and returns
 * it.
 */
namespace Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDInterfaces
{
    public interface IChainResponsibilityHandler<Data>
	{
		IChainResponsibilityHandler<Data> SetNext(IChainResponsibilityHandler<Data> chainResponsibility);

		Data Handle(Data data);
	}
}
