/*
 * Keeps an ordered list of KeyToAction bindings that refuses to insert the same instance twice and
 * can look a binding up by its key.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	public class KeyToActionCollection : CollectionBase
	{
		public KeyToActionCollection()
		{
		}

		protected override void OnInsert(int index, object value)
		{
			// KeyToAction does not override Equals, so Contains compares references: the same
			// object cannot be inserted twice, but two objects with equal keys can.
			if (List.Contains(value))
				throw new ArgumentException(GetType().ToString() + MultiLang.TR.Translate("AZA0rg-4"," cannot contain dublicates."));

			base.OnInsert(index, value);
		}

		public int Add(KeyToAction keyToAction)
		{
			return List.Add(keyToAction);
		}

		public int IndexOf(KeyToAction keyToAction)
		{
			return List.IndexOf(keyToAction);
		}

		public bool Contains(KeyToAction keyToAction)
		{
			return List.Contains(keyToAction);
		}

		public void Remove(KeyToAction keyToAction)
		{
			List.Remove(keyToAction);
		}

		public KeyToAction this[int index]
		{
			get
			{
				return (KeyToAction)(List[index]);
			}
		}

		/// <summary>
		/// Ищем в массиве событие с заданной клавишей 
		/// </summary>
		/// <param name="key">Клавиша, на которую нужно найти событие</param>
		public KeyToAction FindByKey(string key)
		{
			// Returns the first binding in list order whose Key matches exactly, using the
			// case-sensitive string ==, or null when none does.
			if (this.Count == 0) return null;
			foreach (KeyToAction keyToAction in this)
				if (keyToAction.Key == key) return keyToAction;

			return null;
		}

	}
}
