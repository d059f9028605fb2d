using System.Collections.Generic;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The undo history's stack: a stack that holds at most its capacity, a push onto a full one drops the
	/// oldest entry. Written from its callers (UndoRedo).
	/// </summary>
	public class ItsAlmostAStack<T>
	{
		private readonly LinkedList<T> items = new LinkedList<T>();
		private readonly int capacity;

		public ItsAlmostAStack(int capacity)
		{
			this.capacity = capacity;
		}

		public int Count
		{
			get { return items.Count; }
		}

		public void Push(T item)
		{
			items.AddLast(item);
			if (items.Count > capacity)
				items.RemoveFirst();
		}

		public T Pop()
		{
			T item = items.Last.Value;
			items.RemoveLast();
			return item;
		}

		public T Peek()
		{
			return items.Last.Value;
		}

		public void Clear()
		{
			items.Clear();
		}
	}
}
