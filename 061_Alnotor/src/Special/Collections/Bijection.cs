using System.Collections;

namespace Special.Collections
{
	/// <summary>
	/// A one-to-one map read both ways (NamingService: a component's name, a name's component); Remove and Contains
	/// take either side. Written from its callers.
	/// </summary>
	public class Bijection
	{
		private Hashtable forward = new Hashtable();
		private Hashtable backward = new Hashtable();

		public void Add(object first, object second)
		{
			forward.Add(first, second);
			backward.Add(second, first);
		}

		public void Remove(object item)
		{
			object other = this[item];
			forward.Remove(item);
			backward.Remove(item);
			if (other != null)
			{
				forward.Remove(other);
				backward.Remove(other);
			}
		}

		public bool Contains(object item)
		{
			return forward.Contains(item) || backward.Contains(item);
		}

		public object this[object item]
		{
			get { return forward.Contains(item) ? forward[item] : backward[item]; }
		}
	}
}
