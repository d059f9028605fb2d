using System.Collections.ObjectModel;
using System.Windows;

namespace Alnotor.Eaf
{
	/// <summary>
	/// A collection of data scopes
	/// </summary>
	public class DataScopeCollection : KeyedCollection<FrameworkElement, DataScope>
	{
		protected override FrameworkElement GetKeyForItem(DataScope item)
		{
			return item.ScopeOwner;
		}

		/// <summary>
		/// Gets a scope for an UI element
		/// </summary>
		/// <param name="scope">An UI element to bind with a scope</param>
		/// <returns>A scope for given UI element</returns>
		public new DataScope this[FrameworkElement scope]
		{
			get
			{
				// Unlike the base indexer, an unknown element returns null instead of throwing.
				if (Contains(scope))
					return base[scope];
				else
					return null;
			}
		}

		public bool HaveUncommittedChanges
		{
			get
			{
				// True as soon as any scope has pending changes; false for an empty collection.
				foreach (DataScope scope in this)
					if (scope.HaveUncommittedChanges)
						return true;
				return false;
			}
		}
	}
}
