/*
 * Factory contract that creates a Type instance from one Parameter value.
 */
namespace Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDInterfaces
{
    public interface ISimpleFactory<Type, Parameter>
	{
		Type Create(Parameter param);
	}
}
