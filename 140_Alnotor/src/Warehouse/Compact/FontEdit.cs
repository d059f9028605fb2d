/*
 * Builds a font-size picker for reports. FontEdit stacks a bold caption, an UpDown counter limited
 * to 4–20, and a sample sentence in the given font. UpDown holds the number and builds its minus,
 * value and plus children whenever Orientation is set. It accepts a new value only inside its
 * bounds and raises OnValueChanged before storing it. FontEdit resizes the sample label's Font
 * from that event, so the preview follows each press.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Widget;
using Android.Views;
using Alnotor.CompactForms;


namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// This control is used in order to adjust size of reports.
	/// MIN_VALUE - 4,
	/// MAV_VALUE 20
	/// </summary>
	public class FontEdit : LinearLayout
	{
		/// <summary>
		/// Sample sentence shown in the chosen font so the size can be judged.
		/// </summary>
		private const string _strSample = "Съешь ещё этих мягких французских булок, да выпей чаю.";
		private const int MIN_VALUE = 4;
		private const int MAX_VALUE = 20;

		private Label _lblSample;
		private Label _label;
		private UpDown _upDown;

		public int Value
		{
			get
			{
				return _upDown.Value;
			}
			set
			{
				// Skips the UpDown setter when nothing changes, because that setter raises
				// OnValueChanged even for an equal value.
				if (_upDown.Value != value)
				{
					_upDown.Value = value;
				}
			}
		}

		public FontEdit(Context context, string strLabel, int nValue, Font font)
			: base(context)
		{
			Orientation = Android.Widget.Orientation.Vertical;

			var lparams = new LinearLayout.LayoutParams(
				LayoutParams.FillParent,
				 LayoutParams.WrapContent);

			lparams = new LinearLayout.LayoutParams(
				LayoutParams.FillParent,
				LayoutParams.WrapContent);

			lparams.Gravity = GravityFlags.CenterHorizontal;

			_label = new Label(context);
			_label.Id = Alnotor.Common.GetNextId();
			_label.Font = new Font(FormStyle.CurrentStyle.NormalFont.Name, 12, TypefaceStyle.Bold);
			_label.ForeColor = Color.DarkSlateBlue; ;
			_label.Text = strLabel;

			AddView(_label, lparams);

			lparams = new LinearLayout.LayoutParams(
					LayoutParams.WrapContent,
					 LayoutParams.WrapContent);

			lparams.Gravity = GravityFlags.CenterHorizontal;

			_upDown = new UpDown(base.Context);
			_upDown.Id = Alnotor.Common.GetNextId();
			// Bounds must be set before Value. With the default 0 and 0, an initial value such as
			// 12 is above the maximum and would be dropped, leaving 0.
			_upDown.MinValue = MIN_VALUE;
			_upDown.MaxValue = MAX_VALUE;
			_upDown.Value = nValue;
			// The handler is subscribed after the initial value, so that assignment fires no
			// event. This matters because _lblSample is not created until further down.
			_upDown.OnValueChanged += new UpDown.OnValueChangedCallback(_upDown_OnValueChanged);

			AddView(_upDown, lparams);

			lparams = new LinearLayout.LayoutParams(
					LayoutParams.FillParent,
					 LayoutParams.WrapContent);

			lparams.SetMargins(0, 0, 0, 5);

			_lblSample = new Label(context);
			_lblSample.Id = Alnotor.Common.GetNextId();
			_lblSample.Font = font;
			_lblSample.Text = _strSample;

			AddView(_lblSample, lparams);
		}

		private void _upDown_OnValueChanged(UpDown sender, int nOldValue, int nNewValue)
		{ 
			// Writes the new size into the Font object held by the sample label, then refreshes
			// the label to show it.
			_lblSample.Font.Size = nNewValue;
			_lblSample.UpdateTemplatedText();
		}
	}

	/// <summary>
	/// Up/Down controll implementation.
	/// </summary>
	public class UpDown : LinearLayout
	{
		public delegate void OnValueChangedCallback(UpDown sender, int nOldValue, int nNewValue);

		public event OnValueChangedCallback OnValueChanged;

		private int _nMinValue = 0;
		private int _nMaxValue = 0;
		private int _nValue = 0;

		private Button _btnPlus;
		private TextView _tvValue;
		private Button _btnMinus;

		public UpDown(Context context)
			: base(context)
		{
			// Setting Orientation here runs OnOrientationChanged, which creates _tvValue before
			// OnValueChange can write to it.
			Orientation = Android.Widget.Orientation.Horizontal;
		}

		override public Android.Widget.Orientation Orientation
		{
			get
			{
				return base.Orientation;
			}
			set
			{
				base.Orientation = value;
				OnOrientationChanged();
			}
		}

		private void OnOrientationChanged()
		{
			// Each orientation change discards and recreates all three children, taking the
			// displayed text from the stored _nValue.
			RemoveAllViews();

			var lparams = new LinearLayout.LayoutParams(
				LayoutParams.WrapContent,
				 LayoutParams.WrapContent);

			_btnPlus = new Button(base.Context);
			_btnPlus.Id = Alnotor.Common.GetNextId();
			_btnPlus.SetBackgroundResource(Android.Resource.Drawable.BtnPlus);
			_btnPlus.Click += new EventHandler(_btnPlus_Click);

			_tvValue = new TextView(base.Context);
			_tvValue.Id = Alnotor.Common.GetNextId();
			_tvValue.Text = _nValue.ToString();

			_btnMinus = new Button(base.Context);
			_btnMinus.Id = Alnotor.Common.GetNextId();
			_btnMinus.SetBackgroundResource(Android.Resource.Drawable.BtnMinus);
			_btnMinus.Click += new EventHandler(_btnMinus_Click);

			switch (base.Orientation)
			{
				// Horizontal order is minus, value, plus from the left; vertical order is plus,
				// value, minus from the top.
				case Android.Widget.Orientation.Horizontal:
					AddView(_btnMinus, lparams);
					AddView(_tvValue, lparams);
					AddView(_btnPlus, lparams);
					break;

				case Android.Widget.Orientation.Vertical:
					AddView(_btnPlus, lparams);
					AddView(_tvValue, lparams);
					AddView(_btnMinus, lparams);
					break;
			}
		}

		private void _btnPlus_Click(object sender, EventArgs e)
		{
			// Goes through Value so the bounds apply: at 20, a press does nothing.
			this.Value++;
		}

		private void _btnMinus_Click(object sender, EventArgs e)
		{
			this.Value--;
		}

		public int MinValue
		{
			get
			{
				return _nMinValue;
			}
			set
			{
				_nMinValue = value;
			}
		}

		public int MaxValue
		{
			get
			{
				return _nMaxValue;
			}
			set
			{
				_nMaxValue = value;
			}
		}

		public int Value
		{
			get
			{
				return _nValue;
			}

			set
			{
				OnValueChange(value);
			}
		}

		private void OnValueChange(int nValue)
		{
			// Out-of-range values are ignored rather than clamped, leaving the current value and
			// text unchanged; for example, 21 with a maximum of 20 returns here.
			if (nValue > _nMaxValue)
			{
				return;
			}

			if (nValue < MinValue)
			{
				return;
			}

			// Handlers get the previous value as nOldValue because _nValue is updated only after
			// the event.
			if (OnValueChanged != null)
			{
				OnValueChanged(this, _nValue, nValue);
			}

			_tvValue.Text = nValue.ToString();
			_nValue = nValue;
		}
	}
}
