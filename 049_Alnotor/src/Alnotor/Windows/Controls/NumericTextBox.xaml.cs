/*
 * Text box for editing a decimal, shown in the format given by TextFormat under the WinForms
 * application culture. Changing Value rewrites Text. Each typed insertion is checked by parsing
 * the whole text: rejected input is rolled back, and accepted input is reformatted and cached in
 * unbindedValue. The cached number is pushed into Value only by UpdateValue, which runs on Enter
 * and on losing focus, so bindings see edits when they are committed, not on each keystroke.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Alnotor.Windows.Controls
{
	public class NumericTextBox : TextBox
	{
		public NumericTextBox()
		{

		}

		/// <summary>
		/// Строка формата
		/// </summary>
		public String TextFormat
		{
			get
			{
				return GetValue(NumericTextBox.TextFormatProperty) as String;
			}
			set
			{
				SetValue(NumericTextBox.TextFormatProperty, value);
			}
		}

		public static readonly DependencyProperty TextFormatProperty =
			DependencyProperty.Register(
				"TextFormat",
				typeof(String),
				typeof(NumericTextBox),
				new FrameworkPropertyMetadata("", new PropertyChangedCallback(OnTextFormatChanged)));

		private static void OnTextFormatChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			(obj as NumericTextBox).OnTextFormatChanged(e);
		}

		protected virtual void OnTextFormatChanged(DependencyPropertyChangedEventArgs e)
		{
			// Reformats the current Value with the new format; the existing text is not reparsed.
			this.Text = Decimal_ExternalMethods.ToString(this.Value, e.NewValue as String, System.Windows.Forms.Application.CurrentCulture, false);
		}



		/// <summary>
		/// числовое значение
		/// </summary>
		public decimal Value
		{
			get
			{
				return (decimal)GetValue(NumericTextBox.ValueProperty);
			}
			set
			{
				SetValue(NumericTextBox.ValueProperty, value);
			}
		}

		/// <summary>
		/// Defaults to 1 and binds two-way by default, so a plain binding on Value writes the
		/// committed number back to its source.
		/// </summary>
		public static readonly DependencyProperty ValueProperty =
			DependencyProperty.Register(
				"Value",
				typeof(decimal),
				typeof(NumericTextBox),
				new FrameworkPropertyMetadata(1M, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnValueChanged)));



		private static void OnValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			(obj as NumericTextBox).OnValueChanged(e);
		}

		/// <summary>
		/// Holds the last number that was set or parsed successfully. UpdateValue falls back to it
		/// when the current text does not parse.
		/// </summary>
		private decimal unbindedValue = 0;
		protected virtual void OnValueChanged(DependencyPropertyChangedEventArgs e)
		{
			unbindedValue = (decimal)e.NewValue;
			this.Text = Decimal_ExternalMethods.ToString(unbindedValue, this.TextFormat, System.Windows.Forms.Application.CurrentCulture, false);
		}

		/// <summary>
		/// Привязывает измененное значение (без потери ввода)
		/// </summary>
		public void UpdateValue()
		{
			decimal result = 0;

			// A failed parse keeps the previous unbindedValue, and SetValue runs either way. When
			// the number differs from Value, OnValueChanged also reformats Text.
			if (Decimal_ExternalMethods.ParseExact(Text, TextFormat, System.Windows.Forms.Application.CurrentCulture, ref result))
				unbindedValue = result;

			SetValue(NumericTextBox.ValueProperty, unbindedValue);
		}

		protected override void OnLostFocus(RoutedEventArgs e)
		{
			UpdateValue();

			base.OnLostFocus(e);
		}

		protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
		{
			if (e.Key == System.Windows.Input.Key.Decimal)
			{
				String sep = System.Windows.Forms.Application.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
				// The numpad decimal key never inserts a separator when one exists at or after the
				// caret. If that is the last separator, the caret jumps just past it: for "12.50"
				// with the caret at 0, nextPos is 2 and the caret moves to 3. A separator only
				// before the caret lets the key through.
				int nextPos = Text.IndexOf(sep, this.CaretIndex);
				if (nextPos != -1)
				{
					// Есть следующий разделитель - или в соседней позиции или через
					if (Text.IndexOf(sep, nextPos + sep.Length) == -1)
					{
						this.CaretIndex = nextPos + 1;
					}

					e.Handled = true;
				}
			}
			else
				if (e.Key == System.Windows.Input.Key.Enter)
				{
					UpdateValue();
				}

			if (!e.Handled)
				base.OnKeyDown(e);
		}

		/// <summary>
		/// Проверка корректности ввода
		/// </summary>
		protected override void OnTextInput(System.Windows.Input.TextCompositionEventArgs e)
		{
			// Text and caret are captured before the base insertion so they can be restored if the
			// new text does not parse.
			String txt = this.Text;
			int pos = this.CaretIndex;

			base.OnTextInput(e);

			decimal dtest = 0;
			if (!Decimal_ExternalMethods.ParseExact(this.Text, this.TextFormat, System.Windows.Forms.Application.CurrentCulture, ref dtest))
			{
				// Восстанавливаем старый текст
				this.Text = txt;
				this.CaretIndex = pos;
			}
			else
			{
				// Сдвигаем позицию вставки
				unbindedValue = dtest;
				// Rewriting Text with the formatted number can move characters, so the caret must
				// be recomputed.
				this.Text = Decimal_ExternalMethods.ToString(dtest, TextFormat, System.Windows.Forms.Application.CurrentCulture, false);

				// После корректировки позиция сдвигается на количество вставленных символов 
				int minPos = this.Text.IndexOf(e.Text) + 1;
				int maxPos = Math.Min(pos + e.Text.Length, this.Text.Length);
				this.CaretIndex = Math.Max(minPos, maxPos);
			}
		}
	}
}
