using System;
using System.Collections;

namespace Special.Collections
{
	/// <summary>
	/// A list that holds only items of its ItemType (DesignPageCollection, TransformGroupCollection). Written from
	/// its callers.
	/// </summary>
	public abstract class TypedCollection : CollectionBase
	{
		protected abstract Type ItemType { get; }

		protected override void OnValidate(object value)
		{
			if (!ItemType.IsInstanceOfType(value))
				throw new Special.CommonClasses.ArgumentTypeException(ItemType, "value");
		}
	}
}
