/*
 * Adapts an EANUCCEncodingScheme to the IEncodingSchemeEditor contract: it keeps the scheme given
 * to Init, builds its edit control lazily on first use, and forwards Apply and UpdateControlValues
 * to that single control.
 */
using MelleVia.Printing.EncodingSchemes;
using System.Windows.Forms;

namespace MelleVia.Printing.Management
{
    public class EANUCCEncodingSchemeEditor : IEncodingSchemeEditor
    {
        private EANUCCEncodingScheme _scheme;
        EANUCCEncodingSchemeEditControl _ctrl;

        public Control GetControl()
        {
            // The control is created once and reused, so later schemes given to Init are shown in
            // the same control.
            if (_ctrl == null)
            {
                _ctrl = new EANUCCEncodingSchemeEditControl(this);
                _ctrl.Init();
            }
            return _ctrl;
        }

        public void Init(EncodingScheme scheme)
        {
            // A scheme of any other type makes the cast return null, and the control then leaves
            // it untouched.
            _scheme = scheme as EANUCCEncodingScheme;
            if (_ctrl != null)
                _ctrl.Init();
        }

        public void Apply()
        {
            EANUCCEncodingSchemeEditControl ctrl = GetControl() as EANUCCEncodingSchemeEditControl;
            ctrl.Apply();
        }

        public EncodingScheme GetScheme()
        {
            return _scheme;
        }

        public void UpdateControlValues()
        {
            EANUCCEncodingSchemeEditControl ctrl = GetControl() as EANUCCEncodingSchemeEditControl;

            ctrl.UpdateControlValues();
        }
    }
}
