/*
 * Wraps a CompactForms check box view as a WinForms-style control. Each constructor hands a new
 * native check box to Control and hooks its CheckChanged and OnMotion events. The private handlers
 * then re-raise those events on this wrapper, with the wrapper as sender. Dispose unhooks them
 * before the base class releases the view.
 */
using Alnotor.CompactForms;
using Android.Widget;
using Android.Views;
using Alnotor.Drawing;

namespace System.Windows.Forms
{
	public class CheckBox : Control
	{
		public CheckBox()
			: base(new Alnotor.CompactForms.CheckBox(Alnotor.Common.Context), false)
		{
			_connectEvents();
		}

		public CheckBox(bool ownview)
			: base(new Alnotor.CompactForms.CheckBox(Alnotor.Common.Context), ownview)
		{
			_connectEvents();
		}

		public CheckBox(Android.Content.Context context)
			: base(new Alnotor.CompactForms.CheckBox(context), false)
		{
			_connectEvents();
		}

		public event Alnotor.CompactForms.CheckChangedEventHandler CheckChanged;
		public event Alnotor.CompactForms.MotionEventHandler OnMotion;

		public override void Dispose()
		{
			_disconnectEvents();
			base.Dispose();
		}

		public Alnotor.CompactForms.CheckBox CheckBoxCtrl
		{
			get { return View as Alnotor.CompactForms.CheckBox; }
		}

		public bool Checked
		{
			get { return CheckBoxCtrl.Checked; }
			set { CheckBoxCtrl.Checked = value; }
		}

		public void ClickToChange()
		{
			CheckBoxCtrl.ClickToChange();
		}

		private void _connectEvents()
		{
			// Unsubscribing first stops a repeated call from attaching the same handler twice, so
			// each native event is forwarded once.
			_disconnectEvents();

			CheckBoxCtrl.CheckChanged += CheckBoxCtrl_CheckChanged;
			CheckBoxCtrl.OnMotion += CheckBoxCtrl_OnMotion;
		}

		private void _disconnectEvents()
		{
			CheckBoxCtrl.CheckChanged -= CheckBoxCtrl_CheckChanged;
			CheckBoxCtrl.OnMotion -= CheckBoxCtrl_OnMotion;
		}

		private void CheckBoxCtrl_CheckChanged(object sender, bool isChecked)
		{
			// Copying the delegate to a local means a subscriber removed between the null check
			// and the call cannot cause a null invocation.
			var h = CheckChanged;
			if (h != null)
			{
				h(this, isChecked);
			}
		}

		private void CheckBoxCtrl_OnMotion(object sender, Android.Views.MotionEvent e)
		{
			var h = OnMotion;
			if (h != null)
			{
				h(this, e);
			}
		}

	}
}
