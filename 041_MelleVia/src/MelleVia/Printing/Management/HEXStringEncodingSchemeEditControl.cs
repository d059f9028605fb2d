/*
 * Edits a HexStringEncodingScheme through three docked rows: which barcode to encode, the padding
 * type, and the padding word count, limited to 1–63 by the designer. The constructor fills both
 * combo lists, Init enables the rows, shrinks the height and aligns the inputs, and
 * UpdateControlValues and Apply copy values between the scheme and the controls. Both copy methods
 * cast the editor's scheme to HexStringEncodingScheme and use it without a null check, so they
 * need a scheme of that type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MelleVia.Printing.EncodingSchemes;

namespace MelleVia.Printing.Management
{
    public partial class HEXStringEncodingSchemeEditControl : UserControl
    {
        private IEncodingSchemeEditor _editor;

        public HEXStringEncodingSchemeEditControl(IEncodingSchemeEditor editor)
        {
            _editor = editor;
            InitializeComponent();

            FillBarcodeNumbers();
        }

        private void FillBarcodeNumbers()
        {
            var defaultNames = NumberToString.GetDefaultNominativeArray();
            cbxBarcodeNumber.Items.AddRange(defaultNames);
            // The first name is dropped, so combo index i shows array entry i+1; BarcodeNumber
            // stores the combo index, not the array index.
            cbxBarcodeNumber.Items.RemoveAt(0);

            var paddingTypes = Enum.GetValues(typeof(EncodePaddingType));
            foreach (var paddingType in paddingTypes)
            {
                // Each enum value is paired with its description; IntComboNode.ToString makes the
                // list show the text while Apply reads the number.
                cbxPaddingWordType.Items.Add(new IntComboNode((int)paddingType,
                    HexStringEncodingScheme.GetPaddingTypeDescription((EncodePaddingType)paddingType)));
            }
        }

        private void UpdateHorizontalPositions()
        {
            Control[] labels = { lblBarcodeNumber, lblPaddingType, lblPadingWordCount };
            Control[] checkboxs = { cbxBarcodeNumber, cbxPaddingWordType, edtPaddingWordCount };
            // Only rows whose panel is visible count, and Max throws if none are. For example, a
            // widest label ending at Right 157 with an input margin of 3 puts every input at Left
            // 160.
            int maxLabelWidth = (from lbl in labels where lbl.Parent.Visible select lbl.Right).Max();
            foreach (var ctrl in checkboxs)
            {
                ctrl.Left = maxLabelWidth + ctrl.Margin.Left;
            }
        }

        private void AdjustSize()
        {
            Control[] panels =
            {
                pnlBarcode,
                pnlPadType,
                pnlPadCharCount,
            };

            // The height becomes the bottom of the last visible panel plus 1 (three 25-pixel rows
            // give 76). If no panel is visible, it stays as it was.
            int res = Height;
            for (int i = 0; i < panels.Length; i++)
            {
                if (panels[i].Visible)
                {
                    res = panels[i].Bottom + 1;
                }
            }
            Height = res;
        }

        public Control GetControl()
        {
            return this;
        }

        public void Init()
        {
            var curScheme = _editor.GetScheme();

            pnlBarcode.Enabled = true;
            pnlPadCharCount.Enabled = true;
            pnlPadType.Enabled = true;
            AdjustSize();
            UpdateHorizontalPositions();
        }

        public void Apply()
        {
            var current = _editor.GetScheme() as HexStringEncodingScheme;

            current.BarcodeNumber = cbxBarcodeNumber.SelectedIndex;
            // The padding type is read from the selected node's Value, not from the index, so a
            // selection is required here.
            current.PaddingType = (EncodePaddingType)(cbxPaddingWordType.Items[cbxPaddingWordType.SelectedIndex] as IntComboNode).Value;
            current.PaddingWordCount = (int)edtPaddingWordCount.Value;
        }

        public void UpdateControlValues()
        {
            var current = _editor.GetScheme() as HexStringEncodingScheme;

            cbxBarcodeNumber.SelectedIndex = current.BarcodeNumber;
            // This selects by the enum's numeric value, which matches the list position only when
            // the values run from zero without gaps.
            cbxPaddingWordType.SelectedIndex = (int)current.PaddingType;
            // NumericUpDown throws if the stored count lies outside 1–63.
            edtPaddingWordCount.Value = current.PaddingWordCount;
        }
    }
}
