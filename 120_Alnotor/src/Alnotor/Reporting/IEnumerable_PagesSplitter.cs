/*
 * Splits a single pass over a source sequence into consecutive pages. Enumerating the splitter
 * yields page objects, and each page pulls items from the shared source while it is enumerated. A
 * consumer that finds an item does not fit calls Pushback, which freezes the current page and
 * queues that item to start the next page. A frozen page only replays the items it kept.
 */
using System.Collections;
using System.Collections.Generic;

namespace Alnotor.Reporting
{
	internal class IEnumerable_PagesSplitter: IEnumerable, IEnumerator
	{
		IEnumerator source;
		public IEnumerable_PagesSplitter(IEnumerable source)
		{
			this.source = source.GetEnumerator();
		}

		public IEnumerator GetEnumerator()
		{
			return this;
		}


		public class IEnumerable_PagesSplitterPage : IEnumerable
		{
			private IEnumerable_PagesSplitter splitter;
			public IEnumerable_PagesSplitterPage(IEnumerable_PagesSplitter splitter)
			{
				this.splitter = splitter;
			}

			internal void Freeze()
			{
				freezed = true;
			}
			bool freezed;
			List<object> enumerated = new List<object>();

			public IEnumerator GetEnumerator()
			{
				if (freezed)
					return enumerated.GetEnumerator();
				else
					return new IEnumerable_PagesSplitterPage_Enumerator(this);
			}

			System.Collections.IEnumerator masterEnumerator;

			public void Pushback()
			{
				if (enumerated.Count > 0)
					enumerated.RemoveAt(enumerated.Count - 1);
				splitter.Pushback();
			}

			public class IEnumerable_PagesSplitterPage_Enumerator: IEnumerator
			{
				private IEnumerable_PagesSplitterPage page;
				private int index;
				public IEnumerable_PagesSplitterPage_Enumerator(IEnumerable_PagesSplitterPage page)
				{
					this.page = page;
				}

				object current;

				public object Current
				{
					get { return current; }
				}

				public bool MoveNext()
				{
					if (index < page.enumerated.Count)
					{
						current = page.enumerated[index++];
						return true;
					}
					else
						if (page.freezed)
					{
						current = null;
						return false;
					}
					else
						if (page.splitter.pushbacks.Count > 0)
					{
						// Pushed-back items are taken before new source items. Every item taken is
						// also recorded on the splitter so that a later Pushback can return it.
						current = page.splitter.pushbacks.Pop();
						page.enumerated.Add(current);
						page.splitter.enumerated.Push(current);
						++index;
						return true;
					}
					else
						if (page.splitter.source.MoveNext())
					{
						current = page.splitter.source.Current;
						page.enumerated.Add(current);
						page.splitter.enumerated.Push(current);
						++index;
						return true;
					}
					else
					{
						current = null;
						return false;
					}
				}

				public void Reset()
				{
					page.Freeze();
				}
			}
		}

		IEnumerable_PagesSplitterPage current;
		Stack<object> enumerated = new Stack<object>();
		Stack<object> pushbacks = new Stack<object>();
		public object Current
		{
			get { return current; }
		}

		/// <summary>
		/// Example with source a, b, c: MoveNext reads a into pushbacks and creates page 1, which
		/// yields a, b and c. A Pushback after c leaves page 1 as a, b, so the next MoveNext finds
		/// c pending and starts page 2 with it.
		/// </summary>
		public bool MoveNext()
		{
			if (pushbacks.Count > 0)
			{
				if (current != null)
					current.Freeze();
				current = new IEnumerable_PagesSplitterPage(this);
				return true;
			}
			if (source.MoveNext())
			{
				if (current != null)
					current.Freeze();
				current = new IEnumerable_PagesSplitterPage(this);
				pushbacks.Push(source.Current);
				return true;
			}
			current = null;
			return false;
		}

		public void Pushback()
		{
			if (enumerated.Count > 0)
			{
				// Both stacks are last-in first-out, so several Pushbacks in a row come out again
				// in their original order.
				pushbacks.Push(enumerated.Pop());
				if (current != null)
					current.Freeze();
			}
		}

		public void Reset()
		{
			source.Reset();
			enumerated.Clear();
			pushbacks.Clear();
			current = null;
		}
	}
}
