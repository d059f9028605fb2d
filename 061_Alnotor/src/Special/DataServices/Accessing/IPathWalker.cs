using System.Collections;

namespace Special.DataServices.Accessing
{
	/// <summary>
	/// The property names of a path to a value, from the outermost object in.
	/// </summary>
	public interface IPathWalker : IEnumerable
	{
	}
}
