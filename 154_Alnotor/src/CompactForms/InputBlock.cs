/*
 * Represents an <input> markup element with a name and an optional width and height, and writes it
 * back as markup. InputBlockInfo builds the view for it: a single-line TextBox with large text.
 * Every text change is reported through TextBlock.ValueChanged under the block's Name, and the
 * soft input is hidden when the box loses focus.
 */
using System.Collections.Generic;
using System.Text;
using Android.Text;
using Android.Views.InputMethods;
using Alnotor.CompactForms.MaskedEditText;
using Alnotor.Drawing;

namespace Alnotor.CompactForms
{
    public class InputBlock : TextBlock
    {
        public string Name;

        public Length Width;
        public Length Height;

        public InputBlock()
            : base(TextBlockType.Input)
        {
            
        }

        public override void GetInfo(ref Stack<TextBlockInfo> stackInfos)
        {
            var info = new InputBlockInfo(this);
            stackInfos.Push(info);
        }

        public override string TemplatedText
        {
            get
            {
                var builder = new System.Text.StringBuilder();
                ToFormattedString(builder, true);
                return builder.ToString();
            }
        }

        /// <summary>
        /// The templated flag is not used. Attributes appear only when set: a Name of "age" with
        /// zero width and height gives &lt;input name="age"/&gt;.
        /// </summary>
        public override void ToFormattedString(StringBuilder sb, bool templated)
        {
            sb.Append("<input");

            if (!string.IsNullOrEmpty(Name))
                sb.Append(" name=\"" + Name + "\"");
            if (Width.Value != 0)
                sb.Append(" width=\"").Append(Width.ToString()).Append("\"");
            if (Height.Value != 0)
                sb.Append(" height=\"").Append(Height.ToString()).Append("\"");

            sb.Append("/>");
        }
    }

    public class InputBlockInfo : TextBlockInfo
    {

        public InputBlockInfo(InputBlock ib) : base(ib)
        {
        }

        /// <summary>
        /// Leaves an existing view unchanged; a new TextBox comes only from GetView.
        /// </summary>
        public override void ConvertView(Android.Views.View viewConvert, 
                                         Common.ContentAlignment alignment, 
                                         int minHeight)
        {
        }

        /// <summary>
        /// Text is 28 sp and limited to one line; the handlers are attached to each new view this
        /// creates.
        /// </summary>
        public override Android.Views.View GetView(Common.ContentAlignment alignment, int minHeight)
        {
            TextBox et = new TextBox(Common.Context);

            et.SetTextSize(Android.Util.ComplexUnitType.Sp, 28);
            et.EditText.SetSingleLine();
            et.EditText.SetMaxLines(1);

            et.EditText.TextChanged += this.et_TextChanged;
            et.EditText.FocusChange += et_FocusChange;

            return et;
        }

        void et_FocusChange(object sender, Android.Views.View.FocusChangeEventArgs e)
        {
            if (!e.HasFocus)
            {
                var mainApp = FormStack.OwnerForm;
                if (mainApp != null)
                    mainApp.HideSoftInput(HideSoftInputFlags.None);
            }
        }

        private void et_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            // This handler is attached to et.EditText, so the sender is the inner edit view.
            var textBox = sender as Android.Widget.TextView;

            // Reports the full current text each time it changes, keyed by the owning InputBlock's
            // Name.
            TextBlock.ValueChanged(((InputBlock)(this.Block)).Name, textBox.Text);
        }
    }
}
