/*
 * Shows a modal dialog that asks for a single value, with the editor chosen from a CLR type passed
 * to the constructor. The constructor maps that type to a TypeInputBox kind and then does one of
 * three things: keeps the masked text box for strings, overlays a numeric box or check box in its
 * place, or shows a date picker kept in step with a date-masked text box. Value then reads the
 * result back from whichever control that kind uses. Enter and Escape typed in the masked box
 * close the dialog.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Text;
using System.Globalization;
using Alnotor.Warehouse.Design;

namespace Alnotor.Warehouse.Com.Design
{
    public class InputValueBox : Form
    {
        const string format = "dd.MM.yyyy";

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MaskedTextBox maskedTextBox1;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;

        /// <summary>
        /// Each letter or digit becomes '#' and every other character is copied, so "dd.MM.yyyy"
        /// gives "##.##.####". Null or empty input is returned unchanged.
        /// </summary>
        public static string ConvertMaskDateTimeFormat(string format)
        {
            if (string.IsNullOrEmpty(format)) return format;

            StringBuilder res = new StringBuilder();
            for (int i = 0; i < format.Length; i++)
            {
                if (Char.IsLetterOrDigit(format[i]))
                    res.Append('#');
                else
                    res.Append(format[i]);
            }

            return res.ToString();
        }

        static string ConvertDateTimeToText(DateTime value)
        {
            // In .NET custom formats "/" is replaced by the culture's date separator, so it is
            // swapped for a placeholder before formatting and restored afterwards, keeping a
            // literal slash.
            string formatReplace = format.Replace("/", "!=-");
            string res = value.ToString(formatReplace);
            return res.Replace("!=-", "/");
        }

        /// <summary>
        /// Set once in the constructor and decides which control Value reads.
        /// </summary>
        TypeInputBox typeInputBox = 0;
        NumericTextBox numericTextBox = null;
        /// <summary>
        /// The numeric box takes the hidden masked box's position and size, and gets focus. It is
        /// passed 2 as its first argument for decimals and 0 for integers.
        /// </summary>
        void CreateNumericBox()
        {
            Text = MultiLang.TR.Translate("BLI1VA-1920", "Enter a number");
            if (typeInputBox == TypeInputBox.DecimalBox)
                numericTextBox = new NumericTextBox(2, true);
            else
                numericTextBox = new NumericTextBox(0, true);

            numericTextBox.Location = maskedTextBox1.Location;
            numericTextBox.Size = maskedTextBox1.Size;

            maskedTextBox1.Visible = false;
            Controls.Add(numericTextBox);

            ActiveControl = numericTextBox;

        }
      
        CheckBox checkBox = null;
        /// <summary>
        /// Like the numeric box, the check box takes the masked box's place, but focus is not moved
        /// to it.
        /// </summary>
        void CreateCheckBox()
        {
            Text = MultiLang.TR.Translate("BLI1Uw-1919", "Enter Boolean");
            checkBox = new CheckBox();
            checkBox.Text = MultiLang.TR.Translate("BLI1VQ-1921", "Check or uncheck the box");

            checkBox.Location = maskedTextBox1.Location;
            checkBox.Size = maskedTextBox1.Size;

            maskedTextBox1.Visible = false;
            Controls.Add(checkBox);
        }

        /// <summary>
        /// Int and decimal results are parsed from the numeric box's text, so empty or unparsable
        /// text makes the catch return null. The date result is the picker's value with the time
        /// cut off.
        /// </summary>
        public object Value
        {
            get
            {
                try
                {
                    switch (typeInputBox)
                    {
                        case TypeInputBox.IntBox:
                            return int.Parse(numericTextBox.Text);
                        case TypeInputBox.DecimalBox:
                            return decimal.Parse(numericTextBox.Text);
                        case TypeInputBox.BooleanBox:
                            return checkBox.Checked;
                        case TypeInputBox.DateTimeBox:
                            return dateTimePicker1.Value.Date;
                        default:
                            return maskedTextBox1.Text;
                    }
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Double maps to DecimalBox, so Value returns a decimal for it. Any unlisted type falls
        /// back to a plain string box.
        /// </summary>
        TypeInputBox GetTypeInputBox(Type propType)
        {
            if (propType == typeof(string))
                return TypeInputBox.StringBox;
            if (propType == typeof(int))
                return TypeInputBox.IntBox;
            if (propType == typeof(decimal) || propType == typeof(double))
                return TypeInputBox.DecimalBox;
            if (propType == typeof(DateTime))
                return TypeInputBox.DateTimeBox;
            if (propType == typeof(Boolean))
                return TypeInputBox.BooleanBox;

            return TypeInputBox.StringBox;
        }

        /// <summary>
        /// Owner must be set for CenterParent to place the dialog over that form.
        /// </summary>
        public InputValueBox(Form owner, Type properType)
            : this(properType)
        {
            this.Owner = owner;
            StartPosition = FormStartPosition.CenterParent;
        }

        #region Constructor
        public InputValueBox(Type properType)
        {
            InitializeComponent();

            typeInputBox = GetTypeInputBox(properType);
            // For dates the masked box stays visible with the mask "##.##.####". The picker below
            // it starts at today.
            if (typeInputBox == TypeInputBox.DateTimeBox)
            {
                maskedTextBox1.Culture = CultureInfo.InvariantCulture;
                maskedTextBox1.Mask = ConvertMaskDateTimeFormat(format);

                Text = MultiLang.TR.Translate("BLI1UA-1918", "Enter the date");
                dateTimePicker1.Visible = true;
                dateTimePicker1.Value = DateTime.Today;
            }
            else if (typeInputBox == TypeInputBox.IntBox)
            {
                CreateNumericBox();
            }
            else if (typeInputBox == TypeInputBox.DecimalBox)
            {
                CreateNumericBox();
            }
            else if (typeInputBox == TypeInputBox.StringBox)
            {
                Text = MultiLang.TR.Translate("BLI1Tg-1917", "Enter the line");
                ActiveControl = maskedTextBox1;
            }
            else if (typeInputBox == TypeInputBox.BooleanBox)
            {
                CreateCheckBox();
            }

        }
        #endregion
        /// <summary>
        /// Guards against recursion: a picker change writes the text, which raises TextChanged,
        /// which would parse the text and set the picker again.
        /// </summary>
        bool valueChanged = false;
        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            if (valueChanged) return;
            valueChanged = true;
            maskedTextBox1.Text = ConvertDateTimeToText(dateTimePicker1.Value);
            valueChanged = false;
        }

        private void maskedTextBox1_TextChanged(object sender, EventArgs e)
        {
            if (valueChanged) return;
            valueChanged = true;
            try
            {
                if (typeInputBox == TypeInputBox.DateTimeBox)
                {
                    // Text that is incomplete or not a valid date throws and is ignored, so the
                    // picker only follows the text once a full date parses.
                    dateTimePicker1.Value = DateTime.ParseExact(maskedTextBox1.Text, format, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces);
                }
            }
            catch { } //Некорректная дата, не беда
            valueChanged = false;
        }

        public string TestProp { get; set; }

        /// <summary>
        /// Builds and compiles the expression o =&gt; o.field. Expression.PropertyOrField throws
        /// ArgumentException if T has no member with that name. Compilation is costly, so callers
        /// should keep the returned delegate rather than rebuild it.
        /// </summary>
        public static Func<T, TResult> CreatePropertyOrFieldReaderDelegate<T, TResult>(string field)
        {
            ParameterExpression prmArg = Expression.Parameter(typeof(T), "o");
            return Expression.Lambda<Func<T, TResult>>(Expression.PropertyOrField(prmArg, field), prmArg).Compile();
        }

        private void maskedTextBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting DialogResult on a modal form closes it. Enter confirms, and 27 is Escape,
            // which cancels.
            if (e.KeyChar == '\r')
            {
                DialogResult = DialogResult.OK;
            }
            else if (e.KeyChar == 27)
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the base controls the constructor relies on, so it must run before any
        /// replacement control copies maskedTextBox1's position. The buttons' DialogResult values
        /// close the dialog when clicked.
        /// </summary>
        private void InitializeComponent()
        {
            maskedTextBox1 = new System.Windows.Forms.MaskedTextBox();
            dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            btOK = new System.Windows.Forms.Button();
            btCancel = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // maskedTextBox1
            // 
            maskedTextBox1.Location = new System.Drawing.Point(12, 12);
            maskedTextBox1.Name = "maskedTextBox1";
            maskedTextBox1.Size = new System.Drawing.Size(246, 20);
            maskedTextBox1.TabIndex = 0;
            maskedTextBox1.TextChanged += new EventHandler(maskedTextBox1_TextChanged);
            maskedTextBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.maskedTextBox1_KeyPress);
            // 
            // dateTimePicker1
            // 
            dateTimePicker1.Location = new System.Drawing.Point(12, 38);
            dateTimePicker1.Name = "dateTimePicker1";
            dateTimePicker1.Size = new System.Drawing.Size(242, 20);
            dateTimePicker1.TabIndex = 1;
            dateTimePicker1.Visible = false;
            dateTimePicker1.ValueChanged += new System.EventHandler(this.dateTimePicker1_ValueChanged);
            // 
            // btOK
            // 
            btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            btOK.Location = new System.Drawing.Point(78, 64);
            btOK.Name = "btOK";
            btOK.Size = new System.Drawing.Size(75, 23);
            btOK.TabIndex = 2;
            btOK.Text = "ОК";
            btOK.UseVisualStyleBackColor = true;
            // 
            // btCancel
            // 
            btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btCancel.Location = new System.Drawing.Point(179, 64);
            btCancel.Name = "btCancel";
            btCancel.Size = new System.Drawing.Size(75, 23);
            btCancel.TabIndex = 3;
            btCancel.Text = MultiLang.TR.Translate("BLIKZA-1349", "Cancel");
            btCancel.UseVisualStyleBackColor = true;
            // 
            // InputValueBox
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(267, 100);
            Controls.Add(btCancel);
            Controls.Add(btOK);
            Controls.Add(dateTimePicker1);
            Controls.Add(maskedTextBox1);
            Name = "InputValueBox";
            Text = "InputBox";
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
