/*
 * Plain holder that pairs a data type with the WPF Style meant for it; neither property is
 * checked.
 */
using System;
using System.Windows;

namespace Alnotor.Windows.Controls
{
	public class StyleBinding
	{
		private Type type;
		private Style style;

		public StyleBinding()
		{
		}

		public Type DataType
		{
			get { return type; }
			set { type = value; }
		}

		public Style Style
		{
			get { return style; }
			set { style = value; }
		}
	}
}
