/*
 * Carries an integer index given at construction and an object value that is null until set.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	public class NotFoundArgs
	{
		#region Публичные члены класса

		public NotFoundArgs(Int32 index)
		{
			Index = index;
		}

		public Int32 Index { get; set; }
		public Object Value { get; set; }

		#endregion Публичные члены класса
	}
}
