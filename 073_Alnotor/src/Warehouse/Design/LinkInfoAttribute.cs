/*
 * Attribute carrying the text and color of a link. The color is resolved once from a color name,
 * with Navy as the fallback.
 */
using System;
using System.Drawing;

namespace Alnotor.Warehouse.Design
{
	internal class LinkInfoAttribute : Attribute
	{
		public LinkInfoAttribute(string linkText, string linkColorName)
		{
			this.linkText = linkText;
			try
			{
				// If FromName throws, the catch below sets Navy instead.
				this.linkColor = Color.FromName(linkColorName);
			}
			catch
			{
				this.linkColor = Color.Navy;
			}
		}

		/// <summary>
		/// Uses Navy as the color name.
		/// </summary>
		public LinkInfoAttribute(string linkText) : this(linkText, "Navy")
		{ }

		public string LinkText
		{
			get { return this.linkText; }
		}

		public Color LinkColor
		{
			get { return this.linkColor; }
		}

		#region private
		private string  linkText;
		private Color   linkColor;
		#endregion

	}
}
