/*
 * Edits an EANUCCEncodingScheme held by the IEncodingSchemeEditor passed to the constructor, using
 * a checkbox for the EncodeFromEAN128 flag and a multiline text box that holds one parse template
 * per line. UpdateControlValues copies the scheme into the controls, and Apply copies the controls
 * back into the same scheme object. Both calls need the editor, so only the constructor that takes
 * one makes them usable.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using MelleVia.Printing.EncodingSchemes;

namespace MelleVia.Printing.Management
{
    public class EANUCCEncodingSchemeEditControl : UserControl
    {
        private IEncodingSchemeEditor _editor;
        private IContainer components;
        private CheckBox ean128CheckBox;
        private GroupBox groupBox1;
        private Label label1;
        private TextBox templatesTextBox;

        public EANUCCEncodingSchemeEditControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// InitializeComponent has to run before UpdateControlValues, because the check box and
        /// text box it fills are created there.
        /// </summary>
        public EANUCCEncodingSchemeEditControl(IEncodingSchemeEditor editor)
        {
            _editor = editor;
            InitializeComponent();
            UpdateControlValues();
        }

        public Control GetControl()
        {
            return this;
        }

        /// <summary>
        /// Left empty; the editor still calls it after creating the control and on every Init.
        /// </summary>
        public void Init()
        {
        }

        public void Apply()
        {
            var currentScheme = _editor.GetScheme() as EANUCCEncodingScheme;
            if (currentScheme != null)
            {
                currentScheme.EncodeFromEAN128 = ean128CheckBox.Checked;
                // Clearing before AddRange replaces the template list instead of appending to it;
                // each text line becomes one entry, and blank lines stay as empty strings.
                currentScheme.BarcodeTemplatesForParse.Clear();
                currentScheme.BarcodeTemplatesForParse.AddRange(templatesTextBox.Lines);
            }
        }

        public void UpdateControlValues()
        {
            var currentScheme = _editor.GetScheme() as EANUCCEncodingScheme;

            // The text is cleared first, so for a scheme of another type the box shows nothing,
            // while the check box keeps its previous state.
            templatesTextBox.Text = "";
            if (currentScheme != null)
            {
                ean128CheckBox.Checked = currentScheme.EncodeFromEAN128;
                templatesTextBox.Lines = currentScheme.BarcodeTemplatesForParse.ToArray();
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

        private void InitializeComponent()
        {
            ean128CheckBox = new CheckBox();
            groupBox1 = new GroupBox();
            templatesTextBox = new TextBox();
            label1 = new Label();
            groupBox1.SuspendLayout();
            SuspendLayout();
            ean128CheckBox.AutoSize = true;
            ean128CheckBox.Location = new System.Drawing.Point(4, 13);
            ean128CheckBox.Name = "ean128CheckBox";
            ean128CheckBox.Size = new System.Drawing.Size(188, 17);
            ean128CheckBox.TabIndex = 0;
            ean128CheckBox.Text = "Кодировать EAN128 штрихкоды";
            ean128CheckBox.UseVisualStyleBackColor = true;
            groupBox1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                               | AnchorStyles.Left)
                              | AnchorStyles.Right;
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(templatesTextBox);
            groupBox1.Location = new System.Drawing.Point(4, 36);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(411, 111);
            groupBox1.TabIndex = 1;
            groupBox1.TabStop = false;
            groupBox1.Text = "Другие штрихкоды";
            templatesTextBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                                      | AnchorStyles.Left)
                                     | AnchorStyles.Right;
            templatesTextBox.Location = new System.Drawing.Point(6, 36);
            templatesTextBox.Multiline = true;
            templatesTextBox.Name = "templatesTextBox";
            templatesTextBox.Size = new System.Drawing.Size(399, 69);
            templatesTextBox.TabIndex = 0;
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(7, 20);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(227, 13);
            label1.TabIndex = 1;
            label1.Text = "Шаблоны для распознавания групп данных";
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupBox1);
            Controls.Add(ean128CheckBox);
            Name = "EANUCCEncodingSchemeEditControl";
            Size = new System.Drawing.Size(418, 150);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
