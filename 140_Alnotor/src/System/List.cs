using System.Collections;

namespace System
{
	/// <summary>
	/// Helpers over the client's lists, written from CollectionBase.Sum (in no part): the sum of one property path
	/// (ObjectManager's "A.B" form) over the items, numbers read by Convertion.
	/// </summary>
	public static class List
	{
		public static object Sum(IEnumerable items, string template)
		{
			decimal sum = 0;
			foreach (object item in items)
				sum += Alnotor.DataCollection.Convertion.ToDecimal(Alnotor.ObjectManager.GetObjectProperty(item, template));
			return sum;
		}
	}
}
