/*
 * Bubbles hardware key events from custom Android views up through ancestors that implement
 * IKeysDispatcher. Subscribers to KeyUp or KeyDown see an event first. If none of them sets
 * Handled, the parent dispatcher gets the event, and when that parent is another AdvBaseControl it
 * repeats the same handling one level up. An unhandled Tab key down moves focus to the next
 * enabled sibling of this type. Two properties support drawing over the background of the nearest
 * FormControl ancestor.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Java.Lang;
using Exception = System.Exception;
using KeyEventArgs = Android.Views.View.KeyEventArgs;

namespace Alnotor.CompactForms
{
	public class AdvBaseControl : BaseControl, IKeysDispatcher
	{
		public AdvBaseControl(Context context) : base(context)
		{
		}

		public AdvBaseControl(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public AdvBaseControl(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
		}

		public event KeyEventHandler KeyUp;

		public event KeyEventHandler KeyDown;

		public override bool OnKeyUp(Keycode keyCode, KeyEvent e)
		{
			KeyEventArgs args = new KeyEventArgs(false, e.KeyCode, e);
			if (KeyUp != null)
				KeyUp(this, args);

			if (!args.Handled)
			{
				IKeysDispatcher keysDispatcher = Parent as IKeysDispatcher;
				if (keysDispatcher != null)
					keysDispatcher.AcceptKeyUp(args);
			}

			// True is returned whether or not anything handled the key, so the platform does not
			// pass the key on by itself; bubbling goes only through the dispatchers.
			return true;
		}

		public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
		{
			return HandleKeyDown(new KeyEventArgs(false, e.KeyCode, e));
		}

		private bool HandleKeyDown(KeyEventArgs args)
		{
			KeyEvent e = args.Event;
			if (KeyDown != null)
				KeyDown(this, args);
			bool result;
			if (args.Handled)
				result = true;
			else
			{
				IKeysDispatcher keysDispatcher = Parent as IKeysDispatcher;
				if (keysDispatcher != null)
					keysDispatcher.AcceptKeyDown(args);
				if (args.Handled)
					result = true;
				else
				{
					if (Parent != null && e.KeyCode == Keycode.Tab)
					{
						ViewGroup viewGroup = Parent as ViewGroup;
						if (viewGroup != null)
						{
							// Steps through the siblings with wrap-around: at index 2 of 4
							// children it tries 3, 0, 1 and then 2, so when no other sibling
							// qualifies, focus stays on this control.
							int index = viewGroup.IndexOfChild(this);
							for (int i = 0; i <= viewGroup.ChildCount; i++)
							{
								index = (index + 1) % viewGroup.ChildCount;
								View nextView = viewGroup.GetChildAt(index);
								if (nextView is AdvBaseControl && nextView.Enabled)
								{
									nextView.RequestFocus();
									args.Handled = true;
									break;
								}
							}
						}
					}
					result = true;
				}
			}
			return result;
		}

		protected void OnKeyPress(KeyEventArgs e)
		{
			if (!e.Handled)
			{
				IKeysDispatcher keysDispatcher = Parent as IKeysDispatcher;
				if (keysDispatcher != null)
					keysDispatcher.AcceptKeyPress(e);
			}
		}

		void IKeysDispatcher.AcceptKeyDown(KeyEventArgs e)
		{
			HandleKeyDown(e);
		}

		void IKeysDispatcher.AcceptKeyUp(KeyEventArgs e)
		{
			// Fresh args are built from the key code and event, so a Handled flag set during this
			// call does not reach the caller's args.
			OnKeyUp(e.KeyCode, e.Event);
		}

		void IKeysDispatcher.AcceptKeyPress(KeyEventArgs e)
		{
			OnKeyPress(e);
		}

		public Bitmap ParentBackground
		{
			get
			{
				FormControl parentFormControl = null;
				IViewParent parent = Parent;
				while (parent != null)
				{
					if (parent is FormControl)
					{
						parentFormControl = parent as FormControl;
						break;
					}

					parent = parent.Parent;
				}

				if (null == parentFormControl)
					return null;

				// A new bitmap, sized to the background's bounds, is allocated on each read, and
				// the caller owns it.
				var b = Bitmap.CreateBitmap(parentFormControl.Background.Bounds.Width(), parentFormControl.Background.Bounds.Height(), Bitmap.Config.Argb8888);
				using (Canvas canvas = new Canvas(b))
				{
					parentFormControl.Background.Draw(canvas);
				}

				return b;
			}
		}

		public Point BackgroundPoint
		{
			get
			{
				ViewGroup group = Parent as ViewGroup;

				int newLeft = this.Left;
				int newTop = this.Top;

				// Adds each ViewGroup's offset until the FormControl is reached: Left 10 inside a
				// group at Left 30 gives 40.
				while (group != null && !(group is FormControl))
				{
					newLeft += group.Left;
					newTop += group.Top;
					group = group.Parent as ViewGroup;
				}

				return new Android.Graphics.Point(newLeft, newTop);
			}
		}
	}
}
