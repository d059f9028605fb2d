/*
 * Adapts a HexStringEncodingScheme to the IEncodingSchemeEditor contract: Init stores the scheme,
 * GetControl builds one edit control on first call, and Apply and UpdateControlValues are
 * forwarded to it.
 */
using MelleVia.Printing.EncodingSchemes;
using System.Windows.Forms;

namespace MelleVia.Printing.Management
{
    public class HEXStringEncodingSchemeEditor : IEncodingSchemeEditor
    {
        private HexStringEncodingScheme _scheme;
        HEXStringEncodingSchemeEditControl _ctrl;

        public Control GetControl()
        {
            if (_ctrl == null)
            {
                // The control gets this editor so it can call back into GetScheme.
                _ctrl = new HEXStringEncodingSchemeEditControl(this);
                _ctrl.Init();
            }
            return _ctrl;
        }

        public void Init(EncodingScheme scheme)
        {
            // For another scheme type the cast gives null, and the control's Apply and
            // UpdateControlValues then fail when they use the scheme.
            _scheme = scheme as HexStringEncodingScheme;
            if (_ctrl != null)
                _ctrl.Init();
        }

        public void Apply()
        {
            HEXStringEncodingSchemeEditControl ctrl = GetControl() as HEXStringEncodingSchemeEditControl;
            ctrl.Apply();
        }

        public EncodingScheme GetScheme()
        {
            return _scheme;
        }

        public void UpdateControlValues()
        {
            HEXStringEncodingSchemeEditControl ctrl = GetControl() as HEXStringEncodingSchemeEditControl;

            ctrl.UpdateControlValues();
        }
    }
}
