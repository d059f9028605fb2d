using System;
using System.Collections;

namespace Special.DataServices.Accessing
{
	/// <summary>
	/// A path written with dots: "Product.Unit.Name" walks Product, Unit, Name.
	/// </summary>
	public class DottedPathWalker : IPathWalker
	{
		readonly string[] names;

		public DottedPathWalker(string path)
		{
			names = (path ?? "").Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
		}

		public IEnumerator GetEnumerator()
		{
			return names.GetEnumerator();
		}
	}
}
