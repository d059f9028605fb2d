// Moved out of CompactEnums.cs (the handheld client's enums), unchanged: ReflectionCache, built in the model, uses it.
namespace Alnotor.Warehouse.Compact
{
	public enum ReflectionCacheType
	{
		Property = 0,
		Method = 1,
		Field = 2,
		NotFound = 3,
		Unknown = 4
	}
}
