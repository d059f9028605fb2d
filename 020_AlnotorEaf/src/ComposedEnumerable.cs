using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Alnotor.Eaf
{
	/// <summary>
	/// Enumerable that serves as an aggregate of multiple enumerables.
	/// </summary>
	/// <typeparam name="T">The element type of this enumerable type.</typeparam>
	public class ComposedEnumerable<T> : IEnumerable<T>
	{
		/// <summary> An array containing the composed enumerables. </summary>
		private IEnumerable<T>[] enumerables;

		/// <summary>
		/// Initializes a new instance of the <see cref="Alnotor.Eaf.ComposedEnumerable{T}"/> class.
		/// </summary>
		/// <param name="enumerables">The array of enumerables to compose.</param>
		public ComposedEnumerable(params IEnumerable<T>[] enumerables)
		{
			// The caller's array is kept as is, so later changes to its slots affect enumerations
			// started afterwards.
			this.enumerables = enumerables;
		}

		/// <summary>
		/// Gets the <see cref="System.Collections.Generic.IEnumerator&lt;T>" /> for this instance.
		/// </summary>
		/// <returns>The enumerator</returns>
		public IEnumerator<T> GetEnumerator()
		{
			// The enumerables are read only here, so each call sees the array's contents at that
			// moment. A null array throws here rather than in the constructor.
			return new ComposedEnumerableEnumerator(enumerables.Cast<IEnumerable<T>>().Select(en => en.GetEnumerator()));
		}

		/// <summary>
		/// Gets the <see cref="System.Collections.IEnumerator" /> for this instance.
		/// </summary>
		/// <returns>The enumerator</returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Enumerator that serves as an aggregate of multiple composed enumerators.
		/// </summary>
		private class ComposedEnumerableEnumerator : IEnumerator<T>
		{
			/// <summary> An array containing the composed enumerators. </summary>
			private IEnumerable<IEnumerator<T>> enumerators;

			/// <summary> The current element. </summary>
			private T current;

			/// <summary>
			/// Initializes a new instance of the <see cref="Alnotor.Eaf.ComposedEnumerable{T}.ComposedEnumerableEnumerator" /> class.
			/// </summary>
			/// <param name="enumerators">The enumerators to compose.</param>
			public ComposedEnumerableEnumerator(IEnumerable<IEnumerator<T>> enumerators)
			{
				// Materialising here makes the Select run once, so each inner enumerator is
				// created exactly once per composed enumerator. A lazy sequence would yield fresh
				// enumerators on every pass, and MoveNext would never advance past the first
				// element.
				this.enumerators = enumerators.ToArray();
			}

			/// <summary>
			/// Gets the element in the collection at the current position of the enumerator.
			/// </summary>
			/// <returns>The element in the collection at the current position of the enumerator.</returns>
			public T Current
			{
				get { return this.current; }
			}

			/// <summary> Releases this instance. </summary>
			public void Dispose()
			{ }

			/// <summary>
			/// Gets the element in the collection at the current position of the enumerator.
			/// </summary>
			/// <returns>The element in the collection at the current position of the enumerator.</returns>
			object IEnumerator.Current
			{
				get { return this.current; }
			}

			/// <summary>
			/// Advances the enumerator to the next element of the collection.
			/// </summary>
			/// <exception cref="System.InvalidOperationException">
			/// The collection was modified after the enumerator was created.
			/// </exception>
			/// <returns>
			/// true if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.
			/// </returns>
			public bool MoveNext()
			{
				// Every call scans from the first enumerator, relying on exhausted enumerators to
				// keep returning false. Their order is therefore the output order. For example,
				// {1,2} then {3} yields 1, 2, 3.
				foreach (IEnumerator<T> e in enumerators)
				{
					if (e.MoveNext())
					{
						current = e.Current;
						return true;
					}
				}

				// Only reached once every enumerator is exhausted, or at once when no enumerables
				// were given.
				return false;
			}

			/// <summary>
			/// Sets the enumerator to its initial position, which is before the first element in the collection.
			/// </summary>
			public void Reset()
			{
				foreach (IEnumerator<T> e in enumerators)
					e.Reset();
			}
		}
	}
}
