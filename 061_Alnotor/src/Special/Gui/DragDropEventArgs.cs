using System;
using System.Collections;
using System.Windows.Forms;

namespace Special.Gui
{
	public delegate void DragDropEventHandler(object sender, DragDropEventArgs e);

	/// <summary>
	/// What is dragged over or dropped on a glyph: the dragged objects, the effects the source allows and the one
	/// the glyph takes, and the point in the glyph's coordinates. Written from its callers.
	/// </summary>
	public class DragDropEventArgs : EventArgs
	{
		public DragDropEventArgs(DragDropData data, DragDropEffects allowedEffect, System.Drawing.Point point)
		{
			Data = data;
			AllowedEffect = allowedEffect;
			Point = point;
		}

		public DragDropData Data { get; private set; }

		public DragDropEffects AllowedEffect { get; private set; }

		public DragDropEffects Effect { get; set; }

		public System.Drawing.Point Point { get; private set; }
	}

	/// <summary>
	/// The dragged objects, found by a type they are.
	/// </summary>
	public class DragDropData
	{
		private readonly ArrayList items = new ArrayList();

		public DragDropData(params object[] items)
		{
			this.items.AddRange(items);
		}

		public bool Contains(Type type)
		{
			return GetData(type) != null;
		}

		public object GetData(Type type)
		{
			foreach (object item in items)
				if (type.IsInstanceOfType(item))
					return item;
			return null;
		}
	}
}
