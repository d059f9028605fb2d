/*
 * Renders a sample sentence at whatever font size a discrete slider selects, within the range 4 to
 * 20. InitLayout stacks the slider above a sample label and registers this control as the slider's
 * listener. Each slider change comes back through OnProgressChanged, which writes the new size
 * into the label's font, redraws the label and then raises ValueChanged. Value reads and writes
 * the slider position directly, so the label is resized only through that callback. The
 * constructor taking a value and a font chains to the plain base constructor and then calls
 * InitLayout with its own arguments.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Alnotor.CompactForms;
using System;

namespace Alnotor.Warehouse.Compact.Preferences
{
	/// <summary>
	/// Control includes seekBar and sample label with selected font size (from seekBar)
	/// </summary>
	public class FontSizeControl2 : LinearLayout, Alnotor.CompactForms.MaterialSlider.IOnProgressChangeListener
	{
		/// <summary>
		/// Passed through LR.Get before being shown, so the label shows that call's result rather
		/// than this literal.
		/// </summary>
		private const string StrSample = "Съешь ещё этих мягких французских булок, да выпей чаю.";

		//Min and max values for Material Slider
		private const int MIN_VALUE = 4;
		private const int MAX_VALUE = 20;

		private Label _lblSample;
		private Alnotor.CompactForms.MaterialSlider.DiscreteSlider _seekBar;

		public FontSizeControl2(Context context) : base(context)
		{
		}

		public FontSizeControl2(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			InitLayout((int)Alnotor.CompactForms.FormStyle.CurrentStyle.NormalFont.Size, Alnotor.CompactForms.FormStyle.CurrentStyle.NormalFont);
		}

		public FontSizeControl2(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			InitLayout((int)Alnotor.CompactForms.FormStyle.CurrentStyle.NormalFont.Size, Alnotor.CompactForms.FormStyle.CurrentStyle.NormalFont);
		}

		public FontSizeControl2(Context context, int value, Font font) : this(context)
		{
			InitLayout(value, font);
		}

		public void InitLayout(int value, Font font)
		{
			Orientation = Orientation.Vertical;

			LayoutParams par;

            par = new LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent) { Gravity = GravityFlags.CenterHorizontal};

			_seekBar = new Alnotor.CompactForms.MaterialSlider.DiscreteSlider(Context);
            _seekBar.Id = Common.GetNextId();
            _seekBar.Max = MAX_VALUE;
            _seekBar.Min = MIN_VALUE;
            // Both bounds are assigned before SetProgress so the initial value is applied against
            // the final 4 to 20 range.
            _seekBar.SetProgress( value );
            _seekBar.SetOnProgressChangeListener( this );
            _seekBar.ShowDiscretePointAlways = true;

			AddView(_seekBar, par);

			par = new LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);

			par.SetMargins(50, 5, 50, 5);

            _lblSample = new Label(Context);
			_lblSample.Id = Common.GetNextId();
			_lblSample.Font = font;
			_lblSample.Text = LR.Get(StrSample);
			_lblSample.SetBackgroundColor(Color.Transparent);

            AddView(_lblSample, par);
		}

		public int Value
		{
			get
			{
				return _seekBar.GetProgress();
			}
			set
			{
				// Assigning the value the slider already holds does nothing here; any label update
				// comes from OnProgressChanged.
				if ( _seekBar.GetProgress() != value )
				{
                    _seekBar.SetProgress( value );
				}
			}
		}

		public event EventHandler ValueChanged;

		private void OnValueChanged()
		{
			// Copying the delegate to a local keeps the null check and the call on the same
			// instance even if a handler unsubscribes in between.
			EventHandler handler = ValueChanged;
			if ( handler != null )
				handler( this, EventArgs.Empty );
		}

		public void OnProgressChanged( Alnotor.CompactForms.MaterialSlider.DiscreteSlider seekBar, int value, bool fromUser )
		{
			// The slider value becomes the point size directly, so moving it to 12 sets the label
			// font size to 12.
			_lblSample.Font.Size = value;
			// The font cache is reset before the text is laid out again so the new size is picked
			// up.
			_lblSample.ResetFontCache();
			_lblSample.UpdateTemplatedText( true );
			OnValueChanged();
		}

		/// <summary>
		/// Touch start and stop are ignored; only progress changes update the sample.
		/// </summary>
		public void OnStartTrackingTouch( Alnotor.CompactForms.MaterialSlider.DiscreteSlider seekBar )
		{
			
		}

		public void OnStopTrackingTouch( Alnotor.CompactForms.MaterialSlider.DiscreteSlider seekBar )
		{
			
		}
	}
}
