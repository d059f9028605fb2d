/*
 * Event data pairing a changed object with the name of its changed property; both are fixed at
 * construction and read-only.
 */
using System;

namespace Alnotor.Windows.Controls
{
	public class ObjectChangedEventArgs : EventArgs
	{
		private object obj;
		private string propertyName;

		public ObjectChangedEventArgs(object obj, string propertyName)
		{
			this.obj = obj;
			this.propertyName = propertyName;
		}

		public object Object
		{
			get
			{
				return this.obj;
			}
		}

		public string PropertyName
		{
			get
			{
				return this.propertyName;
			}
		}
	}
}
