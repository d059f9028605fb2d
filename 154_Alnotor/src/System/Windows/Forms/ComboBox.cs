/*
 * Supplies two combo box controls. CustomComboBox is a TextBox with no added behavior.
 * FixedComboBox wraps a CompactForms.ComboBox view, hooks its ItemSelected event on construction,
 * re-raises it with itself as sender, and unhooks it in Dispose before the base class frees the
 * view.
 */
using System;

using Alnotor.CompactForms;
using Android.Widget;
using Alnotor.Drawing;
using Android.Views;

namespace System.Windows.Forms
{
	public class CustomComboBox : TextBox
	{
		public CustomComboBox()
		{

		}

		public CustomComboBox(bool ownview)
			: base(ownview)
		{

		}

	}

	public class FixedComboBox : Control
	{
		public FixedComboBox()
			: base(new Alnotor.CompactForms.ComboBox(Alnotor.Common.Context), false)
		{
			_connectEvents();
		}

		public FixedComboBox(bool ownview)
			: base(new Alnotor.CompactForms.ComboBox(Alnotor.Common.Context), ownview)
		{
			_connectEvents();
		}

		public FixedComboBox(Android.Content.Context context)
			: base(new Alnotor.CompactForms.ComboBox(context), false)
		{
			_connectEvents();
		}

		private void _connectEvents()
		{
			// Removing the handler first stops repeated connects from forwarding one selection
			// twice.
			_disconnectEvents();
			ComboBoxCtrl.ItemSelected += ComboBoxCtrl_ItemSelected;
		}

		private void _disconnectEvents()
		{
			ComboBoxCtrl.ItemSelected -= ComboBoxCtrl_ItemSelected;
		}

		public override void Dispose()
		{
			_disconnectEvents();
			base.Dispose();
		}

		private void ComboBoxCtrl_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{
			var h = ItemSelected;
			if (h != null)
			{
				h(this, e);
			}
		}

		public Alnotor.CompactForms.ComboBox ComboBoxCtrl
		{
			// Yields null if View holds something other than a CompactForms.ComboBox, for example
			// after Dispose has cleared an owned view.
			get { return View as Alnotor.CompactForms.ComboBox; }
		}

		public event EventHandler<AdapterView.ItemSelectedEventArgs> ItemSelected;
	}
}
