/*
 * Wraps a Material text input field so it can be driven through a WinForms-like surface: Font,
 * ForeColor, TextAlign, selection, focus and mouse events. Geometry, visibility, focus, paint and
 * the Resize/GotFocus/LostFocus events are passed to a ViewWrapper created in the constructor, so
 * that wrapper must exist before any of those members are used. Android callbacks for text,
 * selection, keys, editor actions and touch are overridden to raise the control's own events
 * first. Handlers can stop or replace the base behavior through flags on the event arguments. The
 * IME actions Search, Next and Done are sent down the same Enter key-down path as a hardware
 * Enter.
 */
using System;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// Расширеная версия TextView
	/// </summary>
	/// <example>
	/// EditText:
	/// https://android.googlesource.com/platform/frameworks/base/+/master/core/java/android/widget/EditText.java
	/// 
	/// TextView:
	/// https://android.googlesource.com/platform/frameworks/base/+/master/core/java/android/widget/TextView.java
	/// 
	/// Intercepting Input Methods (IME)
	/// https://android.googlesource.com/platform/frameworks/base/+/master/core/java/android/widget/inputmethod/InputMethodManager.java
	/// </example>
	public class InnerTextBox : Google.Android.Material.TextField.TextInputEditText, IBaseControl
	{
		/// <summary>
		/// Created in Initialize and used by every geometry, paint, visibility and focus member
		/// below.
		/// </summary>
		protected internal ViewWrapper _viewWrapper;

		/// <summary>
		/// Устанавливается в true при отпускании касания, иначе сбрасывается в false
		/// </summary>
		protected internal bool _wasToched;

		public event MouseEventHandler MouseDown;
		public event MouseEventHandler MouseUp;
		public event MouseEventHandler MouseMove;

		/// <summary>
		/// Assigning this field does not call OnFontChanged, so the view keeps its own typeface
		/// until Font is set to a different instance.
		/// </summary>
		protected internal Font _font = FormStyle.CurrentStyle.NormalFont;

		public event SelectionChangedEventHandler SelectionChanged;

		/// <summary>
		/// Нажатие клавиатуры
		/// </summary>
		public event EventHandler<KeyEventArgsEx> KeyDown;

		/// <summary>
		/// Passes editTextStyle as the default style attribute, then builds the ViewWrapper.
		/// </summary>
		public InnerTextBox(Android.Content.Context context) : base(context, null, Resource.Attribute.editTextStyle)
		{
			Initialize();
		}

		
		private void Initialize()
		{
			_viewWrapper = new ViewWrapper(this);
		}

		public event TextChangedEventHandler OnTextChangedEvent;

		public bool DontRaiseTextChanged { get; set; }

		/// <summary>
		/// Переопределено для перехвата изменения текста
		/// </summary>
		protected override void OnTextChanged(Java.Lang.ICharSequence text, int start, int lengthBefore, int lengthAfter)
		{
			// Subscribers are always notified, even when DontRaiseTextChanged is true; that flag
			// only skips the base TextView processing.
			OnTextChangedEvent?.Invoke(this, new TextChangedEventExArgs(text, start, lengthBefore, lengthAfter));

			if(!DontRaiseTextChanged)
			{
				base.OnTextChanged(text, start, lengthBefore, lengthAfter);
			}
		}

		public object TagObj { get; set; }

		/// <summary>
		/// Если внутри InnerTextBox.OnKeyDown нажали enter и событие не было обработано, то засылать в активности диспатч клавишь 
		/// (инициация дефолтных действий)
		/// </summary>
		public bool ImeSubmitActivityIfNotHandled { get; set; } = false;

		public bool IsDisposed { get; private set;  } = false;
		protected override void Dispose(bool disposing)
		{
			IsDisposed = true;
			base.Dispose(disposing);
		}

		protected override void OnSelectionChanged(int selStart, int selEnd)
		{
			// The length passed matches SelectionLength, so a range from 2 to 5 gives 3.
			var args1 = new SelectionChangedEventArgs(selStart, selEnd - selStart);

			if (SelectionChanged != null)
			{
				SelectionChanged(this, args1);
			}
			// A SelectionChanged handler can clear NeedBase to keep the base class from seeing the
			// change.
			if (args1.NeedBase)
			{
				base.OnSelectionChanged(selStart, selEnd);
			}
		}

		public override void OnEditorAction(Android.Views.InputMethods.ImeAction actionCode)
		{
			bool handled = false;


			// Only Search, Next and Done are translated; any other action goes straight to the
			// base class.
			switch (actionCode)
			{
				case Android.Views.InputMethods.ImeAction.Search:
				case Android.Views.InputMethods.ImeAction.Next:
				case Android.Views.InputMethods.ImeAction.Done:
					const int KEYCODE_ENTER = 66;
					var enterTapEvent = new Android.Views.KeyEvent(Android.Views.KeyEventActions.Down, (Android.Views.Keycode)KEYCODE_ENTER);
					// Routed through this control's own OnKeyDown, so KeyDown subscribers and the
					// EnterKey remapping see IME submits like a physical Enter.
					handled = OnKeyDown((Android.Views.Keycode)KEYCODE_ENTER, enterTapEvent);

					if (!handled && ImeSubmitActivityIfNotHandled)
					{
						// Falls back to the owner form's activity so its default Enter handling
						// can run; the cast requires OwnerForm to be an Activity.
						handled = ((Android.App.Activity)FormStack.OwnerForm).DispatchKeyEvent(enterTapEvent);
					}
					break;
			}

			// Once the action has been handled, base is skipped so the keyboard's default action
			// (such as moving focus) does not also run.
			if(!handled)
				base.OnEditorAction(actionCode);
		}

		public Font Font
		{
			get
			{
				return _font;
			}
			set
			{
				// Compared by reference, so reassigning the same Font instance does not reapply
				// the typeface or size.
				if (!ReferenceEquals(_font, value))
				{
					_font = value;
					OnFontChanged();
				}
			}
		}

		Android.Graphics.Paint IBaseControl.Paint
		{
			get { return _viewWrapper.Paint; }
		}

		public Android.Graphics.Canvas CreateGraphics()
		{
			return _viewWrapper.CreateGraphics();
		}

		public Android.Graphics.Color ForeColor
		{
			get
			{
				return _viewWrapper.ForeColor;
			}

			set
			{
				_viewWrapper.ForeColor = value;
				// Stored in the wrapper for painting and applied to the text drawing as well.
				SetTextColor(value);
			}
		}

		public System.Drawing.Rectangle ClientRectangle
		{
			get
			{
				return _viewWrapper.ClientRectangle;
			}
		}

		public bool Visible
		{
			get
			{
				return _viewWrapper.Visible;
			}
			set
			{
				_viewWrapper.Visible = value;
			}
		}

		public void Focus()
		{
			_viewWrapper.Focus();
		}

		public System.Drawing.Point Location
		{
			get
			{
				return _viewWrapper.Location;
			}
		}

		public System.Drawing.Size Size
		{
			get
			{
				return _viewWrapper.Size;
			}
		}

		public System.Drawing.Size ClientSize
		{
			get
			{
				return _viewWrapper.ClientSize;
			}
		}

		public System.Drawing.Rectangle Bounds
		{
			get
			{
				// Rebuilt from Location and Size on each read.
				return new System.Drawing.Rectangle(Location, Size);
			}
		}


		public event EventHandler Resize
		{
			add { _viewWrapper.Resize += value; }
			remove { _viewWrapper.Resize -= value; }
		}


		public event EventHandler GotFocus
		{
			add { _viewWrapper.GotFocus += value; }
			remove { _viewWrapper.GotFocus -= value; }
		}


		protected virtual void OnFontChanged()
		{
			if (Font != null)
			{
				// Font.Style is passed both to Typeface.Create and to SetTypeface, so the style
				// can also be faked on families that lack it.
				SetTypeface(Android.Graphics.Typeface.Create(Font.Name, Font.Style), Font.Style);
				SetTextSize(Android.Util.ComplexUnitType.Px, Font.SizeInPx);
			}
		}

		public virtual int SelectionStart
		{
			get
			{
				return base.SelectionStart;
			}
			set
			{
				// SetSelection with one index collapses the selection to a caret at that position.
				SetSelection(value);
			}
		}

		public int SelectionLength
		{
			get
			{
				// Uses the virtual SelectionStart, so an override of it changes this result too.
				return SelectionEnd - SelectionStart;
			}
		}

		public override bool OnKeyDown(Android.Views.Keycode keyCode, Android.Views.KeyEvent e)
		{
			if (keyCode == FormOptions.EnterKey)
			{
				// Remaps the configured FormOptions.EnterKey to Enter, copying every other field
				// of the original event so the rest of the pipeline treats it as Enter.
				e = new Android.Views.KeyEvent(e.DownTime, e.EventTime, e.Action, Android.Views.Keycode.Enter, e.RepeatCount, e.MetaState, e.DeviceId, e.ScanCode, e.Flags, e.Source);
				keyCode = Android.Views.Keycode.Enter;
			}
			KeyEventArgsEx e2 = new KeyEventArgsEx(false, keyCode, e);
			KeyDown?.Invoke(this, e2);

			// A KeyDown handler may have disposed the control; the event is reported as consumed
			// and base is not touched.
			if (IsDisposed)
				return true;

			if (!e2.Handled)
				return base.OnKeyDown(keyCode, e);

			// A handler that marks the event handled without setting RealActionHandled is treated
			// as having consumed it.
			if(e2.RealActionHandled is null)
				return true;

			return (bool)e2.RealActionHandled;
		}

		public override bool OnKeyUp(Android.Views.Keycode keyCode, Android.Views.KeyEvent e)
		{
			if (keyCode == Android.Views.Keycode.Enter)
			{
				// Enter releases are always swallowed, so the base class never acts on the key-up
				// that follows a handled key-down.
				return true;
			}
			return base.OnKeyUp(keyCode, e);
		}


		public System.Windows.Forms.HorizontalAlignment TextAlign
		{
			get
			{
				// Any horizontal gravity other than center or right, including start/end, reads as
				// Left.
				var horizontal = Gravity & Android.Views.GravityFlags.HorizontalGravityMask;
				if (horizontal == Android.Views.GravityFlags.CenterHorizontal)
					return System.Windows.Forms.HorizontalAlignment.Center;
				if (horizontal == Android.Views.GravityFlags.Right)
					return System.Windows.Forms.HorizontalAlignment.Right;
				return System.Windows.Forms.HorizontalAlignment.Left;
			}
			set
			{
				switch (value)
				{
					case System.Windows.Forms.HorizontalAlignment.Center:
						// Each case also forces vertical centering, replacing any vertical gravity
						// set before; an undefined enum value leaves Gravity unchanged.
						Gravity = Android.Views.GravityFlags.CenterHorizontal | Android.Views.GravityFlags.CenterVertical;
						break;
					case System.Windows.Forms.HorizontalAlignment.Left:
						Gravity = Android.Views.GravityFlags.Left | Android.Views.GravityFlags.CenterVertical;
						break;
					case System.Windows.Forms.HorizontalAlignment.Right:
						Gravity = Android.Views.GravityFlags.Right | Android.Views.GravityFlags.CenterVertical;
						break;
				}
			}
		}


		public bool Focused
		{
			get
			{
				return IsFocused;
			}
		}

		public event EventHandler LostFocus
		{
			add { _viewWrapper.LostFocus += value; }
			remove { _viewWrapper.LostFocus -= value; }
		}

		public virtual new string Text
		{
			set
			{
#pragma warning disable 0618
				FormStack.InvokeIfNeeded(() => { base.Text = value; });
#pragma warning restore 0618
			}
			get
			{
				return base.Text;
			}
		}

		/// <summary>
		/// Фактический метод, который определяет режимы mousedown
		/// Пользовательские события - в этот метод
		/// </summary>
		public override bool OnTouchEvent(Android.Views.MotionEvent e)
		{
			var args = new System.Windows.Forms.MouseEventArgs();

			// Coordinates are truncated to whole pixels, so 12.9 becomes 12.
			args.X = (int)e.GetX();
			args.Y = (int)e.GetY();

			switch (e.Action)
			{
				case Android.Views.MotionEventActions.Down:
				{
					MouseDown?.Invoke(args);
					break;
				}
				case Android.Views.MotionEventActions.Up:
				{
					// MouseUp
					MouseUp?.Invoke(args);
					break;
				}
				case Android.Views.MotionEventActions.Move:
				{
					MouseMove?.Invoke(args);
					break;
				}
			}

			// A handler that sets Handled decides the return value alone; base does not run and
			// _wasToched keeps its previous value.
			if (args.Handled)
			{
				return args.TouchEventResult;
			}
			// Only an unhandled Up leaves the flag set; any later Down, Move or other action
			// clears it.
			if (e.Action == Android.Views.MotionEventActions.Up)
			{
				_wasToched = true;
			}
			else
			{
				_wasToched = false;
			}

			return base.OnTouchEvent(e);
		}
		/// <summary>
		/// Возвращает значение был ли маус, а потом сбрасывает значение в false
		/// </summary>
		public bool GetWasTocuhedAndReset()
		{
			// Read and clear together, so a second call without a new touch-up returns false.
			bool wasMouse = _wasToched;
			_wasToched = false;
			return wasMouse;
		}
	}

	public class KeyEventArgsEx : Android.Views.View.KeyEventArgs
	{
		public KeyEventArgsEx(bool handled, Android.Views.Keycode keyCode, Android.Views.KeyEvent e)
		  : base(handled, keyCode, e)
		{
		}

		/// <summary>
		/// Результат обработки нажатия, если событие помечено как обработанное; null означает true
		/// </summary>
		public bool? RealActionHandled { get; set; }
		
	}


}
