extern alias client;
using System.Drawing;
using Xunit;
using BrTextBlock = client::Alnotor.CompactForms.BrTextBlock;
using HtmlTextBlock = client::Alnotor.CompactForms.HtmlTextBlock;
using HtmlTextBlockType = client::Alnotor.CompactForms.HtmlTextBlockType;
using TextBlock = client::Alnotor.CompactForms.TextBlock;
using TextMarkup = client::Alnotor.CompactForms.TextMarkup;

namespace Enterprise.Tests
{
	/// <summary>
	/// The handheld client's text markup (154): a message's markup is parsed by the client's parser into its tags and
	/// laid out by the markup the forms measure and draw with.
	/// </summary>
	public class ClientMarkupTests
	{
		[Fact]
		public void MessageMarkup_ParsesToItsTags_WrapsToTheWidth_AndDrawsItsColours() { ClientDomain.Get<Runner>().MessageMarkup_ParsesToItsTags_WrapsToTheWidth_AndDrawsItsColours(); }

		[Fact]
		public void SystemFormat_ShowsTheValuePaddedToItsWidth() { ClientDomain.Get<Runner>().SystemFormat_ShowsTheValuePaddedToItsWidth(); }

		[Fact]
		public void NegativeSection_OfTwoTextParts_ShowsTheNumberWithoutMinus() { ClientDomain.Get<Runner>().NegativeSection_OfTwoTextParts_ShowsTheNumberWithoutMinus(); }

		[Fact]
		public void MiddleFormat_UnderFiveCharacters_CutsTheValueToItsLength() { ClientDomain.Get<Runner>().MiddleFormat_UnderFiveCharacters_CutsTheValueToItsLength(); }

		[Fact]
		public void CentsFormat_CarriesARoundedUpFraction_AndShowsTheCentsOfANegativeAmount() { ClientDomain.Get<Runner>().CentsFormat_CarriesARoundedUpFraction_AndShowsTheCentsOfANegativeAmount(); }

		[Fact]
		public void SimpleLabelLine_WithAFilledPartAsWideAsTheLine_IsThatPart() { ClientDomain.Get<Runner>().SimpleLabelLine_WithAFilledPartAsWideAsTheLine_IsThatPart(); }

		[Fact]
		public void DateInput_BackspaceOverASelection_RemovesTheSelectedDigits() { ClientDomain.Get<Runner>().DateInput_BackspaceOverASelection_RemovesTheSelectedDigits(); }

		[Fact]
		public void InputMask_WithAlternatives_TakesOnlyTextOneOfThemMatchesWhole() { ClientDomain.Get<Runner>().InputMask_WithAlternatives_TakesOnlyTextOneOfThemMatchesWhole(); }

		[Fact]
		public void NumberInput_LeftWithText_IsNotValid() { ClientDomain.Get<Runner>().NumberInput_LeftWithText_IsNotValid(); }

		[Fact]
		public void DoubledClosingBrace_InText_ShowsAsOneBrace() { ClientDomain.Get<Runner>().DoubledClosingBrace_InText_ShowsAsOneBrace(); }

		/// <summary>Runs in the client's domain (ClientDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			public void MessageMarkup_ParsesToItsTags_WrapsToTheWidth_AndDrawsItsColours()
			{
				TextBlock tb = TextBlock.Parse("The current version of the application <b>1.0</b> is too low to work correctly with the server version <b>2.0</b>.<br/><red>Update</red> the client.");

				var root = Assert.IsType<HtmlTextBlock>(tb);
				Assert.Equal(HtmlTextBlockType.Bold, ((HtmlTextBlock)root.GetChildAt(1)).HtmlType);
				Assert.Equal("1.0", root.GetChildAt(1).DisplayedText);
				Assert.IsType<BrTextBlock>(root.GetChildAt(5));
				Assert.Equal(Color.Red.ToArgb(), ((HtmlTextBlock)root.GetChildAt(6)).Color.Value.ToArgb());

				using (var font = new Font(FontFamily.GenericSansSerif, 10))
				using (var bmp = new Bitmap(200, 200))
				using (var g = Graphics.FromImage(bmp))
				{
					var markup = TextMarkup.Markup(tb, font, null, null, true);
					SizeF wide = markup.MeasureText(5000);
					SizeF narrow = markup.MeasureText(200);
					Assert.True(wide.Width > 200);
					Assert.True(narrow.Width <= 200);
					Assert.True(narrow.Height > wide.Height);

					g.Clear(Color.White);
					markup.DrawText(g, Color.Black, new RectangleF(0, 0, 200, 200), ContentAlignment.TopLeft);
					int red = 0;
					for (int x = 0; x < 200; x++)
						for (int y = 0; y < 200; y++)
						{
							Color c = bmp.GetPixel(x, y);
							if (c.R > 150 && c.G < 80 && c.B < 80) red++;
						}
					Assert.True(red > 0);
				}
			}

			/// <summary>
			/// A value format's system-format block ("(0:...)") shows the value padded to its width when the format is refreshed.
			/// </summary>
			public void SystemFormat_ShowsTheValuePaddedToItsWidth()
			{
				var format = new HtmlTextBlock();
				format.TextBlocks.Add(new client::Alnotor.CompactForms.SysFormatTextBlock(5, "0", null));
				var result = new client::Alnotor.CompactForms.ComplexFormat(format).Refresh(null, 42, null, null, null);
				Assert.Equal("00042", result.FormattedBlock.DisplayedText);
			}

			/// <summary>
			/// A value format of two sections ("0.0;0.0 owed"): a negative value takes the second section, whose text parts
			/// are formatted as that section, so the number shows without its minus sign.
			/// </summary>
			public void NegativeSection_OfTwoTextParts_ShowsTheNumberWithoutMinus()
			{
				var format = new HtmlTextBlock();
				foreach (string part in new[] { "0.0", ";", "0.0", " owed" })
					format.TextBlocks.Add(new client::Alnotor.CompactForms.TextTextBlock(part));
				var result = new client::Alnotor.CompactForms.ComplexFormat(format).Refresh(null, -5, null, null, null);
				Assert.Equal("5.0 owed", result.FormattedString);
			}

			/// <summary>
			/// "M3"/"M4" leave no room for "...": the value is cut to that length, and one of that length is kept.
			/// </summary>
			public void MiddleFormat_UnderFiveCharacters_CutsTheValueToItsLength()
			{
				Assert.Equal("abc", client::Alnotor.CompactForms.Formatter.FormatString("M3", "abc", null));
				Assert.Equal("abcd", client::Alnotor.CompactForms.Formatter.FormatString("M4", "abcdefgh", null));
			}

			/// <summary>
			/// "RURc"/"USDc" give the cents: 2.999 rounds to 3.00 (cents 0), -12.35 has 35 cents.
			/// </summary>
			public void CentsFormat_CarriesARoundedUpFraction_AndShowsTheCentsOfANegativeAmount()
			{
				var invariant = System.Globalization.CultureInfo.InvariantCulture;
				Assert.Equal("0", client::Alnotor.CompactForms.Formatter.FormatPrimitive("RURc", 2.999, invariant));
				Assert.Equal("35", client::Alnotor.CompactForms.Formatter.FormatPrimitive("USDc", -12.35, invariant));
			}

			/// <summary>
			/// A filled right or centre part as wide as the line leaves nothing to fill: the line is that part.
			/// </summary>
			public void SimpleLabelLine_WithAFilledPartAsWideAsTheLine_IsThatPart()
			{
				foreach (var align in new[] { ContentAlignment.TopRight, ContentAlignment.TopCenter })
				{
					var line = new client::Alnotor.CompactForms.LabelTemplateSimpleFormatString();
					line.Add(new client::Alnotor.CompactForms.LabelTemplateSimpleFormatNode { Data = "Total: 100", Align = align, FillString = true });
					line.Initialize(10);
					Assert.Equal("Total: 100", line.ResultString);
				}
			}

			/// <summary>
			/// A date input (the inplace date editor's masked box): the month selected and erased with Backspace, the digits
			/// typed take its place.
			/// </summary>
			public void DateInput_BackspaceOverASelection_RemovesTheSelectedDigits()
			{
				using (var box = new DateBox { ValueType = System.TypeCode.DateTime, Mask = "dd.MM.yyyy" })
				{
					box.Text = "12.05.2024";
					box.Select(3, 2);
					box.Press(System.Windows.Forms.Keys.Back);
					box.Type("06");
					Assert.Equal("12.06.2024", box.Text);
				}
			}

			/// <summary>
			/// An inplace input's mask of two alternatives takes a key only when the text it makes matches one of them whole.
			/// </summary>
			public void InputMask_WithAlternatives_TakesOnlyTextOneOfThemMatchesWhole()
			{
				using (var box = new PatternBox { Regexp = @"\d+|[A-Z]+" })
				{
					box.Text = "12";
					box.Select(2, 0);
					Assert.True(box.Takes('3'));
					Assert.False(box.Takes('A'));
				}
			}

			/// <summary>
			/// Text that is no number, left in a numeric inplace input when focus leaves it, is reported as not valid.
			/// </summary>
			public void NumberInput_LeftWithText_IsNotValid()
			{
				var block = new client::Alnotor.CompactForms.InplaceEditTextBlock();
				block.SetAttribute("datatype", "Int32");
				var edit = new LeavingEdit { TextBlock = block };
				using (var box = new client::Alnotor.CompactForms.RegexpTextBox { Text = "abc" })
				{
					edit.Leave(box);
					Assert.False(edit.LastValueValid);
				}
			}

			/// <summary>
			/// A doubled closing brace in a message's text stands for one brace: "Sum }} total" shows as "Sum } total".
			/// </summary>
			public void DoubledClosingBrace_InText_ShowsAsOneBrace()
			{
				Assert.Equal("Sum } total", TextBlock.Parse("Sum }} total").DisplayedText);
			}

			class LeavingEdit : client::Alnotor.CompactForms.InplaceEditContext
			{
				public LeavingEdit() : base(null) { }
				public void Leave(client::Alnotor.CompactForms.RegexpTextBox box) { _leaveControl(box); }
			}

			class DateBox : client::Alnotor.CompactForms.MaskedTextBox
			{
				public void Press(System.Windows.Forms.Keys key) { OnKeyDown(new System.Windows.Forms.KeyEventArgs(key)); }
				public void Type(string text) { foreach (char c in text) OnKeyPress(new System.Windows.Forms.KeyPressEventArgs(c)); }
			}

			class PatternBox : client::Alnotor.CompactForms.RegexpTextBox
			{
				public bool Takes(char c)
				{
					var e = new System.Windows.Forms.KeyPressEventArgs(c);
					OnKeyPress(e);
					return !e.Handled;
				}
			}
		}
	}
}
