/*
 * Ties a checkbox to a template value stored through the base context. The checkbox's Checked
 * state is saved with SetTemplateValue and read back by converting the stored value to bool. The
 * Value setter pushes a new value into the checkbox only when this context owns the control that
 * InplaceContextStorage marks as active. UI changes go through Invoke when called off the
 * control's thread.
 */
using System;
using System.Windows.Forms;
using Alnotor.DataCollection;
using System.Threading;

namespace Alnotor.CompactForms
{
    public class InplaceCheckBoxContext : InplaceControlContextBase
    {
        public InplaceCheckBoxContext(InplaceContextStorage storage) : base(storage) { }

        public override System.Windows.Forms.Control CreateControlWithContext()
        {
            return null;
        }

        public override void SaveControlContext(System.Windows.Forms.Control ctrl)
        {  
            // Any control that is not a CheckBox is ignored without error.
            CheckBox cb = ctrl as CheckBox;
            if (cb == null) return;

            SetTemplateValue(ctrl, cb.Checked);

        }

        public bool GetChecked()
        {
            object value = GetTemplateValue();
            if (value == null) return false;
            // A null value and any conversion exception both yield false, so callers always get a
            // bool.
            try
            {
                return (bool)Convertion.Convert(value, typeof(bool));
            }
            catch (Exception) { }

            return false;
        }


        public override object Value
        {
            get { return GetTemplateValue(); }
            set
            {
                // The setter does nothing unless an active context and an active CheckBox exist
                // and the ids match.
                var ctx = InplaceContextStorage.ActiveControlContext;
                var activecontrol = InplaceContextStorage.ActiveControl as CheckBox;


                if (ctx == null || activecontrol == null)
                    return;

                if (ctx.ControlId != this.ControlId) return;

                // The value is stored first and then re-read through GetChecked, so the box shows
                // the converted bool rather than the raw value.
                SetTemplateValue(activecontrol, value);
                if (activecontrol.InvokeRequired)
                {
                    // Invoke runs the delegate on the control's thread and waits for it.
                    activecontrol.Invoke(new ThreadStart(delegate
                    {
                        activecontrol.Checked = GetChecked();
                    }));
                }
                else
                {
                    activecontrol.Checked = GetChecked();
                }
            }
        }


        /// <summary>
        /// Flips Checked, marshalling to the control's thread when needed.
        /// </summary>
        void StartChanging(CheckBox cb)
        {
            if (cb.InvokeRequired)
            {
                cb.Invoke(new ThreadStart(delegate
                {
                    cb.Checked = !cb.Checked;
                }));
            }
            else
            {
                cb.Checked = !cb.Checked;
            }
        }

        void _leaveControl(object ctrl)
        {
            // Deactivation happens only when the argument is a CheckBox.
            if (!(ctrl is CheckBox))
            {
                return;
            }

            InplaceContextStorage.DeactivateActiveControlContext();
        }

        public override bool ActivateOnDown
        {
            get
            {
                return true;
            }
        }

        void _connectEvents(CheckBox cb)
        {
            _disconnectEvents(cb);
        }

        void _disconnectEvents(CheckBox cb)
        {
        }

        void Cb_CheckedChanged(object sender, EventArgs e)
        {
            // Saving comes first, so the stored value is already updated when GoToDirection runs.
            SaveControlContext(sender as CheckBox);

            if (CheckBoxTextBlock != null && !string.IsNullOrEmpty(CheckBoxTextBlock.AttributeOnCheckChanged))
            {
                TextMarkup.CoreUtils.GoToDirection(CheckBoxTextBlock.AttributeOnCheckChanged);
            }
        }

        protected InplaceCheckBoxTextBlock CheckBoxTextBlock
        {
            get
            {
                // Null when the text block is not an InplaceCheckBoxTextBlock.
                return TextBlock as InplaceCheckBoxTextBlock;
            }
        }
    }

}
