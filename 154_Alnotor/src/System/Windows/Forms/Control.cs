/*
 * Adapts an Android View to a WinForms-like control surface: position, size, padding, border,
 * parent, focus, invalidation and thread marshalling all act on the wrapped View. When no View is
 * attached, bounds and paddings are kept in private rectangles, so values set without a view can
 * still be read back through the same properties. The ownview flag decides whether Dispose
 * detaches and disposes the View. Subclasses hand their native view in through the constructor and
 * add event forwarding on top.
 */
using System;
using System.Drawing;
using Alnotor.CompactForms;
using Alnotor.Drawing;
using Android.Content.Res;
using Android.Widget;
using Android.Views;
using Android.Graphics;

namespace System.Windows.Forms
{
    // InvalidateRecursive is in Control.InvalidateRecursive.cs (built alone in the Android list's assembly)
    public partial class Control : IDisposable
    {

		/// <summary>
		/// Shared by all controls and created on first use. It is the source of the platform's
		/// default EditText background, which BorderStyle copies onto boxes whose border is turned
		/// back on.
		/// </summary>
		static EditText _editTextDrawable;
		
		#region Constructor

		/// <summary>
		/// Starts as a copy of the current style's LargeFont; a subclass can override Font to also
		/// apply it to its view.
		/// </summary>
		Alnotor.CompactForms.Font _fnt = new Alnotor.CompactForms.Font(FormStyle.CurrentStyle.LargeFont.Name, FormStyle.CurrentStyle.LargeFont.Size, FormStyle.CurrentStyle.LargeFont.Style);
		BorderStyle _border = BorderStyle.FixedSingle;

		/// <summary>
		/// When true, Dispose detaches and disposes the View; when false, the View is left
		/// untouched.
		/// </summary>
		bool _ownview;
		bool _isDisposed;

		/// <summary>
                ///     Sets containing view
                /// </summary>
                public Control(View view, bool ownview)
		{
			_isDisposed = false;
			View = view;
			_ownview = ownview;
		}

        /// <summary>
        /// For global.axml.cs correct working. Generally it should not be used in custom form logic.
        /// Sets containing android control.
        /// </summary>
        /// <param name="view">Containing view</param>
        public void UpdateContainingView(View view, bool ownview)
        {
	            // A different view causes the current one to be released through Dispose, which is
	            // virtual, so subclasses unhook their events first. The flags are then reset so
	            // the control can be disposed again later.
	            if (View != view) Dispose();
	            View = view;
	            _ownview = ownview;
	            _isDisposed = false;
        }

		/// <summary>
		///     Free resources that this control's been used.
		/// </summary>
		public virtual void Dispose()
		{
			// Repeated calls return here; the IsDisposed setter can clear the flag again.
			if (_isDisposed)
				return;

			if (View != null && _ownview)
			{
				// The view is removed from its parent ViewGroup before it is disposed. Any
				// exception in these steps is discarded, and the control is still marked disposed.
				try
				{
					Parent = null;
					View.Dispose();
					View = null;
				}
				catch (Exception)
				{
				}
			}
			_isDisposed = true;
		}

		#endregion

		#region Instance Methods

		public System.Drawing.Rectangle RectangleToClient(Rectangle  rect)
		{
			if (View == null)
				return System.Drawing.Rectangle.Empty;

			return View.RectangleToClient(rect);
		}

		/// <summary>
		///     Changes android view object that is used by this control.
		/// </summary>
		/// <param name="view">new android view object</param>
		public void UpdateAndroidView(View view)
		{
		      // A control that owns its view keeps it, and the new view is ignored.
		      if (_ownview) return;
		      View = view;
		}

		#endregion Instance Methods

		#region Properties

		public BorderStyle BorderStyle
		{
			get { return _border; }
			set
			{
				// Without a view, the new style is dropped and _border keeps its old value. Only
				// EditText views change appearance; other views just record the value.
				if (View != null)
				{
					if (_border != value)
					{
						_border = value;
						var vGroup = View as EditText;
						if (_border == BorderStyle.None)
						{
							if (vGroup != null)
							{
								// None paints a flat white background in place of the framed one.
								vGroup.SetBackgroundColor(Android.Graphics.Color.White);
							}
						}
						else
						{
							if (_editTextDrawable == null)
								_editTextDrawable = new EditText(Alnotor.Common.Context);
							// Each box gets a new drawable built from the template's constant
							// state rather than the template's own instance.
							if (vGroup != null)
								vGroup.Background = _editTextDrawable.Background.GetConstantState().NewDrawable();
						}
					}
				}
			}
		}

		/// <summary>
		/// Font to write texts
		/// </summary>
		public virtual Alnotor.CompactForms.Font Font
		{
			get { return _fnt; }
			set { _fnt = value; }
		}

		
		public void SetBounds(int x, int y, int width, int height)
		{
			// Without a view, the bounds go to _virtualRectangle, where Left, Top, Width and
			// Height read them back.
			if (View == null)
			{
				_virtualRectangle.X = x;
				_virtualRectangle.Y = y;
				_virtualRectangle.Width = width;
				_virtualRectangle.Height = height;
				return;
			}

			// Position is stored as margins, which the parent layout uses on its next pass;
			// View.Left and Top are also set so the view moves at once. Example: SetBounds(10, 20,
			// 100, 30) gives margins 10/20 and size 100x30.
			var sizeParams = View.LayoutParameters as ViewGroup.MarginLayoutParams;

			if (sizeParams == null)
			{
				sizeParams = new ViewGroup.MarginLayoutParams(width, height);
				View.LayoutParameters = sizeParams;
			}
			else
			{
				sizeParams.Width = width;
				sizeParams.Height = height;
			}

			sizeParams.LeftMargin = x;
			sizeParams.TopMargin = y;

			View.Left = x;
			View.Top = y;
		}

		private System.Drawing.Rectangle _virtualRectangle;
		/// <summary>
		/// Reuses Rectangle fields as four paddings: X is left, Y is top, Width is right and Height
		/// is bottom.
		/// </summary>
		private System.Drawing.Rectangle _virtualPaddings;

		public void SetPaddings(int left, int top, int right, int bottom)
		{
			if (View == null)
			{
				_virtualPaddings.X = left;
				_virtualPaddings.Y = top;
				_virtualPaddings.Width = right;
				_virtualPaddings.Height = bottom;
				return;
			}
			View.SetPadding(left, top, right, bottom);
		}


		/// <summary>
	    /// Left margin of control
	    /// </summary>
	    public int Left
	    {
		    get
		    {
			    if(View == null)
				    return _virtualRectangle.Left;
			    // Margins take precedence when the layout params support them; otherwise the
			    // view's current left edge is returned.
			    var sizeParams = View.LayoutParameters as ViewGroup.MarginLayoutParams;
			    if(sizeParams == null)
				    return View.Left;
			    return sizeParams.LeftMargin;
		    }
		    set
		    {
			    if(View == null)
			    {
				    _virtualRectangle.X = value;
				    return;
			    }


			    var sizeParams = View.LayoutParameters as ViewGroup.MarginLayoutParams;
			    if(sizeParams != null)
				    sizeParams.LeftMargin = value;
			    View.Left = value;
		    }
	    }

	    /// <summary>
	    /// Top margin of control
	    /// </summary>
	    public int Top
	    {
		    get
		    {
			    if (View == null)
				    return _virtualRectangle.Top;
			    var sizeParams = View.LayoutParameters as ViewGroup.MarginLayoutParams;
			    if (sizeParams == null)
				    return View.Top;
			    return sizeParams.TopMargin;
		    }
		    set
		    {
			    if (View == null)
			    {
				    _virtualRectangle.Y = value;
				    return;
			    }

			    var sizeParams = View.LayoutParameters as ViewGroup.MarginLayoutParams;
			    if (sizeParams != null)
				    sizeParams.TopMargin = value;
			    View.Top = value;
			}
	    }


	    /// <summary>
	    /// Width
	    /// </summary>
	    public virtual int Width
	    {
		    get
		    {
			    if (View == null)
				    return _virtualRectangle.Width;
			    // A positive layout width is the requested size. MATCH_PARENT and WRAP_CONTENT are
			    // negative, so they fall back to the measured width, which is 0 before layout.
			    if (View.LayoutParameters != null && View.LayoutParameters.Width > 0)
				    return View.LayoutParameters.Width;
			    return View.Width;
		    }
		    set
		    {
			    if (View == null)
			    {
				    _virtualRectangle.Width = value;
				    return;
			    }
			    View.SetWidth(value);
		    }
	    }

	    /// <summary>
	    /// Height
	    /// </summary>
	    public virtual int Height
	    {
		    get
		    {
			    if (View == null)
				    return _virtualRectangle.Height;
			    if (View.LayoutParameters != null && View.LayoutParameters.Height > 0)
				    return View.LayoutParameters.Height;
			    return View.Height;
		    }
		    set
		    {
			    if (View == null)
			    {
				    _virtualRectangle.Height = value;
				    return;
			    }
			    View.SetHeight(value);
		    }
	    }


	    /// <summary>
        /// Container for controls
        /// </summary>
        public Android.Views.View View { get; protected set; }

		public bool InvokeRequired
		{
			get
			{
				if(View == null)
				       return false;

				// MyLooper returns the calling thread's looper, or null on a thread without one,
				// so any thread other than the main UI thread reports true.
				return Android.OS.Looper.MainLooper != Android.OS.Looper.MyLooper();
			}
		}

		public void Invoke(Delegate d)
		{
			if(View == null)
			{
				// The delegate is called by reflection with no arguments, so it must take no
				// parameters; without a view it runs at once on the calling thread.
				d.Method.Invoke(d.Target, new object[0]);
				return;
			}
			
			FormStack.InvokeIfNeeded(() => d.Method.Invoke(d.Target, new object[0]), false);
		}

		public System.Drawing.Point PointToScreen(System.Drawing.Point pt)
		{
			if (View == null)
				return pt;
			// GetLocationOnScreen fills in the x and y of the view's top-left corner. Example: a
			// view at (10, 50) with pt (3, 4) gives (13, 54).
			int[] location = new int[2];
			View.GetLocationOnScreen(location);

			return new System.Drawing.Point(location[0] + pt.X, location[1] + pt.Y);
		}

		public Android.Graphics.Point PointToScreen(Android.Graphics.Point pt)
		{
			if (View == null)
				return pt;
			int[] location = new int[2];
			View.GetLocationOnScreen(location);

			return new Android.Graphics.Point(location[0] + pt.X, location[1] + pt.Y);
		}

		/// <summary>
		/// Parent control containing this control
		/// </summary>
		public Control Parent
		{

			get
			{
				if(View == null)
				return null;
                var vg = View.Parent as ViewGroup;
				if(vg == null)
					return null;
				// Each call wraps the parent ViewGroup in a new Control with ownview false, so
				// disposing the wrapper never disposes the parent view.
				return new Control(vg, false);
			}
			set
			{
				if (View == null)
					return;

				// Assigning a control that wraps this same view would add the view to itself, so
				// the assignment is ignored.
				if(value != null && value.View == View)
                	return;

				// Android will not add a view that still has a parent, so the view is first
				// removed from its current ViewGroup; a null value therefore just detaches it.
				var parentView = View.Parent as ViewGroup;
				if(parentView != null)
				{
					parentView.RemoveView(View);
				}

				if(value == null) 
					return;
				
				var pView = value.View;

                // Climbs from the target's view to the nearest ViewGroup ancestor, so a leaf
                // control can act as parent; if none is found, the view stays detached.
                while(!(pView is ViewGroup))
				{
					pView = pView.Parent as View;
					if(pView == null)
						break;
				}

				if(!(pView is ViewGroup))
				return;

                (pView as ViewGroup).AddView(View);
			}
		}

		public void BringToFront()
		{

		}

		/// <summary>
		/// This method sets Focus and gains focus.
		/// </summary>
		public void Focus()
		{
			if(View != null) View.RequestFocus();
		}

		/// <summary>
		/// Create graphics to draw elements on it.
		/// </summary>
		public Alnotor.Drawing.Graphics CreateGraphics()
		{
			return new Alnotor.Drawing.Graphics(new Canvas(), true);
		}

		public void Invalidate(System.Drawing.Rectangle rect)
		{
			if(View == null)
				return;
			// Android's Rect takes left, top, right and bottom, so the rectangle's Right and
			// Bottom are passed; the Rect is disposed after use.
			using (var r = new Android.Graphics.Rect(rect.X, rect.Y, rect.Right, rect.Bottom))
			{
				View.Invalidate(r);
			}
	    }

		public void Invalidate()
		{
			if (View == null)
				return;
			View.Invalidate();
		}

		/// <summary>
		///     Gets control client area.
		/// </summary>
		public System.Drawing.Rectangle ClientRectangle
		{
			get
			{
				return ClientRect;
			}
		}

		public System.Drawing.Rectangle ClientRect
		{
            get
			{	
					if(View == null)
					{ 
						// With a left padding of 5, a right padding of 7 and Width 100, the client
						// area starts at x 5 and is 88 wide; heights work the same way.
						int widthFromPaddings = Width - _virtualPaddings.Left - _virtualPaddings.Width;
						int heightFromPaddings = Height - _virtualPaddings.Top - _virtualPaddings.Height;
						return new System.Drawing.Rectangle(_virtualPaddings.Left, _virtualPaddings.Top, widthFromPaddings, heightFromPaddings);
					}

					int width = Width - View.PaddingLeft - View.PaddingRight;
					int height = Height - View.PaddingTop - View.PaddingBottom;
					return new System.Drawing.Rectangle(View.PaddingLeft, View.PaddingTop, width, height);

			}
		}

		#endregion Properties	

		public bool IsHandleCreated
		{
			get
			{
				// Always true; no handle state is tracked.
				return true;
			}
		}

		public bool IsDisposed
		{
			get { return _isDisposed; }
			set { _isDisposed = value; }
		}
	}

	/// <summary>
	/// Carries the WinForms key mapped from an Android key code; subscribers can set Handled.
	/// </summary>
	public class KeyEventArgs : EventArgs
	{
		public bool Handled { get; set; }
		public Keys KeyCode { get; set; }
	}
}
