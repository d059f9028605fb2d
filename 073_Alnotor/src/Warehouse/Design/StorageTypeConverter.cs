/*
 * Binds the shared StringEnumConverter behaviour to the StorageType enum.
 */
namespace Alnotor.Warehouse.Design
{
	internal class StorageTypeConverter : StringEnumConverter
	{
		public StorageTypeConverter() : base(typeof(StorageType))
		{
		}
	}
}
