/*
 * Drives a single-line edit that is created for a markup input after layout: a date picker for
 * DateTime values, otherwise a masked edit. UpdateControlWithContext applies alignment, font,
 * color, hint, mask, keyboard type and the current text from the text block's attributes. Event
 * handlers save the trimmed text back into the template value when focus is lost or Enter is
 * pressed. After that, either the onblur direction runs or focus passes to the next control
 * through InplaceAfterLayoutControlCollector. The soft keyboard is shown on focus that did not
 * come from touch, and hidden again when the control is detached.
 */
using System;
using System.Windows.Forms;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Alnotor.CompactForms.Baloons;
using Alnotor.CompactForms.DatePicker;
using Alnotor.CompactForms.MaskedEditText;
using InputTypes = Android.Text.InputTypes;

namespace Alnotor.CompactForms
{
    public class InplaceAfterLayoutEditContext : InplaceEditContext
    {
        /// <summary>
        /// Records whether this context last asked to show the soft keyboard, so that detaching
        /// hides it only in that case.
        /// </summary>
        private bool _keyboardHasShowed = false;

        public InplaceAfterLayoutEditContext(InplaceContextStorage storage)
            : base(storage)
        { }

        /// <summary>
        /// Expects the control's view to be a TextBox; the keyboard is hidden only if the edit has
        /// focus and was shown by this context.
        /// </summary>
        public override void DetachControlFromContext(Control ctrl)
        {
            TextBox edit = ctrl.View as TextBox;
            if (edit.Focused && _keyboardHasShowed)
                ShowSoftKeyboard(edit.EditText, false);
            DisconnectEvents(edit);
        }

        /// <summary>
        /// The DateTime check picks NewDatePicker; any other type gets a plain MaskedEditText, and
        /// both are configured the same way below.
        /// </summary>
        public override Control CreateControlWithContext()
        {
            _keyboardHasShowed = false;
            MaskedEditText.MaskedEditText edit = null;
            if (GetDataType() == TypeCode.DateTime)
                edit = new NewDatePicker(Common.Context);
            else
                edit = new MaskedEditText.MaskedEditText(Common.Context);

            edit.Id = Common.GetNextId();
            edit.ImeSubmitActivityIfNotHandled = true;

            // The NoExtractUi flag is cast into the ImeAction set so the keyboard shows a Done key
            // without a full-screen extract editor.
            edit.EditText.ImeOptions = ImeAction.Done | (ImeAction)ImeFlags.NoExtractUi;

            Control ctrl = new Control(edit, false);
            UpdateControlWithContext(ctrl);
            ConnectEvents(edit);
            return ctrl;
        }

        /// <summary>
        /// Views that are not MaskedEditText are ignored. Hint, mask and text are each set in their
        /// own try block, so a failure in one is logged and the rest still applies.
        /// </summary>
        public override void UpdateControlWithContext(Control control)
        {
            MaskedEditText.MaskedEditText edit = control.View as MaskedEditText.MaskedEditText;
            if (edit == null)
                return;
            SetTextAlignInt(edit);
            SetFontInt(edit);

            edit.EditText.SetSingleLine(true);

            // Only the RGB parts of TextColor are passed, so the edit's color is fully opaque.
            edit.ForeColor = new Android.Graphics.Color(TextColor.R, TextColor.G, TextColor.B);

            try
            {
                edit.Hint = TextBlock.AttributePlaceholder;
            }
            catch (Exception ex)
            {
                Log.Write("InplaceAfterLayoutEditContext.UpdateControlWithContext. Set hint", ex);
            }

            try
            {
                edit.ValueType = GetDataType();

                // For DateTime a pattern is converted into a mask; without a pattern the mask
                // attribute is used as the picker's format. For other types the mask is applied
                // directly.
                if (GetDataType() == TypeCode.DateTime)
                {
                    if (!string.IsNullOrEmpty(TextBlock.AttributePattern))
                        edit.Mask = TextBox.ConvertMaskDateTimeFormat(TextBlock.AttributePattern);
                    else if (!string.IsNullOrEmpty(TextBlock.AttributeMask))
                        (edit as NewDatePicker).SetFormat(TextBlock.AttributeMask);
                }
                else if (!string.IsNullOrEmpty(TextBlock.AttributeMask))
                    edit.Mask = TextBlock.AttributeMask;
            }
            catch (Exception ex)
            {
                Log.Write("InplaceAfterLayoutEditContext.UpdateControlWithContext. Set mask", ex);
            }
            SetInputKeyboardType(edit);

            try
            {
                edit.Text = GetCurrentEditText();
            }
            catch (Exception ex)
            {
                Log.Write("InplaceAfterLayoutEditContext.UpdateControlWithContext. Set Text", ex);
            }
            edit.Enabled = TextBlock.Enabled;
        }

        public override bool InplaceAfterLayout
        {
            get { return true; }
        }

        /// <summary>
        /// Errors are swallowed here; only LeaveControl asks for exceptions to be rethrown.
        /// </summary>
        public override void SaveControlContext(Control ctrl)
        {
            SaveControlValue(ctrl.View, false);
        }

        /// <summary>
        /// The handler is attached to edit.EditText, so the sender is normally the inner EditText;
        /// the TextBox branch covers a sender that is the outer box.
        /// </summary>
        private void Edit_FocusChange(object sender, Android.Views.View.FocusChangeEventArgs e)
        {
            EditText edit;
            TextBox textBox = sender as TextBox;
            if (textBox != null)
                edit = textBox.EditText;
            else
                edit = sender as EditText;
            // On blur the touch flag is reset, the value is saved and any onblur direction runs.
            if (!e.HasFocus)
            {
                if (textBox != null)
                    textBox.GetWasTocuhedAndReset();
                SaveControlContext(new Control(sender as Android.Views.View, false));
                string actionFocusNext = TextBlock.AttributeOnBlur;

                if (!(string.IsNullOrEmpty(actionFocusNext)))
                    TextMarkup.CoreUtils.GoToDirection(actionFocusNext);
            }
            else
            {
                InplaceAfterLayoutControlCollector.Instance.SetProcessingActionFlag(true);
                // Defaults to true, so an EditText that is neither TextBox nor InnerTextBox gets
                // no selection or keyboard.
                var wasTouched = true;

                if (textBox != null)
                    wasTouched = textBox.GetWasTocuhedAndReset();
                else if (sender is InnerTextBox)
                    wasTouched = (sender as InnerTextBox).GetWasTocuhedAndReset();
                // Focus that did not come from a touch (for example from Enter or ForceNextFocus)
                // selects all the text and shows the keyboard.
                if (!wasTouched)
                {
                    SetSelection(edit);
                    ShowSoftKeyboard(edit, true);
                }
            }
        }

        private void Edit_ViewDetachedFromWindow(object sender, Android.Views.View.ViewDetachedFromWindowEventArgs e)
        {
            DisconnectEvents(sender as TextBox);
            try
            {
                ShowSoftKeyboard((sender as TextBox)?.EditText, false);
            }
            catch (Exception ex)
            {
                Log.Write("Edit_ViewDetachedFromWindow.ShowSoftKeyboard", ex);
            }
        }

        private void SetInputKeyboardType(TextBox edit)
        {
            var type = GetDataType();

            TextBox.SetAndroidKeyboardForEdit(edit, type);

            // Only the exact attribute value "true" adds the password variation to the input type
            // chosen for the data type.
            if (TextBlock.GetAttribute("password") == "true")
                edit.InputType = edit.InputType | InputTypes.TextVariationPassword;
        }

        private void DisconnectEvents(TextBox edit)
        {
            edit.KeyDown -= Edit_KeyDown;
            edit.EditText.FocusChange -= Edit_FocusChange;
            edit.ViewDetachedFromWindow -= Edit_ViewDetachedFromWindow;
        }

        private void Edit_KeyDown(object sender, KeyEventArgsEx e)
        {
            // Enter is always consumed; RealActionHandled reports whether focus actually moved.
            if ((e.Event != null) && (e.Event.KeyCode == Keycode.Enter))
            {
                e.Handled = true;
                e.RealActionHandled = GoNextFocusableControl(sender as TextBox);
            }
        }

        private void ConnectEvents(TextBox edit)
        {
            // Removing the handlers first keeps exactly one of each when ConnectEvents is called
            // more than once for the same edit.
            DisconnectEvents(edit);
            edit.KeyDown += Edit_KeyDown;
            edit.EditText.FocusChange += Edit_FocusChange;
            edit.ViewDetachedFromWindow += Edit_ViewDetachedFromWindow;
        }

        /// <summary>
        /// With no onblur action, the value is saved leniently and focus goes to the next control.
        /// With an action, LeaveControl saves strictly and runs it, and focus moves on only when
        /// the action text starts with "{".
        /// </summary>
        private bool GoNextFocusableControl(TextBox edit)
        {
            string actionFocusNext = TextBlock.AttributeOnBlur;

            if (string.IsNullOrEmpty(actionFocusNext))
            {
                SaveControlContext(new Control(edit, false));

                return InvokeNextFocus(edit);
            }

            LeaveControl(edit);

            return (actionFocusNext.StartsWith("{")) && (InvokeNextFocus(edit));
        }

        private void LeaveControl(TextBox edit)
        {
            try
            {
                SaveControlValue(edit, true);

                string actionFocusNext = TextBlock.AttributeOnBlur;
                if (!string.IsNullOrEmpty(actionFocusNext))
                {
                    // The edit is recorded as the parent's last focused control before the
                    // direction runs.
                    StartListenToFocusChange(edit);
                    TextMarkup.CoreUtils.GoToDirection(actionFocusNext);
                }
            }
            catch (FormatException)
            {
                Baloon.ShowError(GetOnInvalidText());
            }
            catch (Exception ex)
            {
                Log.Write("InplaceAfterLayoutEditContext.LeaveControl", ex);
            }
        }

        private void StartListenToFocusChange(TextBox edit)
        {
            Android.Views.View parent = null;
            if (edit != null)
                parent = edit.Parent as Android.Views.View;
            if (parent != null)
                TextMarkup.SetAfterLayoutLastFocusedControl(parent, edit);
        }

        private string GetOnInvalidText()
        {
            string text = TextBlock.GetAttribute("title");
            if (!string.IsNullOrEmpty(text))
                return text;
            return LR.Get("Wrong data format in the input field");
        }

        private bool InvokeNextFocus(TextBox edit)
        {
            Android.Views.View parent = null;
            if (edit != null)
                parent = edit.Parent as Android.Views.View;
            if (parent != null)
            {
                // The flag is set before ForceNextFocus so that the focus handlers triggered by
                // the move run while it is set.
                InplaceAfterLayoutControlCollector.Instance.SetProcessingActionFlag(true);
                return InplaceAfterLayoutControlCollector.Instance.ForceNextFocus(parent, edit);
            }
            return false;
        }

        /// <summary>
        /// Without a hardware keyboard the soft keyboard is always wanted. With one, numeric types
        /// from Int16 through Double and DateTime skip it, so Int32 returns false and String
        /// returns true; Decimal lies outside that TypeCode range.
        /// </summary>
        private bool NeedShowKeyboard(EditText edit)
        {
            if (!TextMarkup.CoreUtils.HasKeyboard)
                return true;
            TypeCode type = GetDataType();
            if (type >= TypeCode.Int16 && type <= TypeCode.Double || type == TypeCode.DateTime)
                return false;
            return true;
        }

        private void SetSelection(EditText edit)
        {
            edit.SelectAll();
        }

        /// <summary>
        /// _keyboardHasShowed changes only when a show or hide is actually requested.
        /// </summary>
        private void ShowSoftKeyboard(EditText edit, bool show)
        {            
            if (NeedShowKeyboard(edit))
            {
                TextBox.ShowHideSoftKeyboard(edit, show);
                _keyboardHasShowed = show;
            }
        }

        /// <summary>
        /// Accepts either the inner EditText or its TextBox. The text is trimmed (" 42 " becomes
        /// "42"), converted to the data type, passed through the post-edit action and stored as the
        /// template value.
        /// </summary>
        private void SaveControlValue(Android.Views.View edit, bool throwOnError)
        {
            try
            {
                EditText editText = edit as EditText;
                if( editText == null )
                    editText = (edit as TextBox)?.EditText;

                string text = editText.Text.Trim();
                object newValue = ConvertStringToValue(text);
                object filteredValue = CallPostEditAction(newValue);
                SetTemplateValue(null, filteredValue);
            }
            catch (Exception)
            {
                if (throwOnError)
                    throw;
            }
        }

        private void SetFontInt(TextBox edit)
        {
            // The size is applied in pixels, matching the pixel size used when the block is
            // measured.
            var fonti = CreateFont();
            var typeface = Android.Graphics.Typeface.Create(fonti.Name, fonti.Style);
            edit.EditText.SetTypeface(typeface, fonti.Style);
            edit.EditText.SetTextSize(Android.Util.ComplexUnitType.Px, fonti.SizeInPx);
        }

        /// <summary>
        /// A valid template value is formatted with the block's pattern; otherwise the block's own
        /// Text is used, and an empty string when that is empty too.
        /// </summary>
        private string GetCurrentEditText()
        {
            string text = string.Empty;
            if (HasValidTemplateValue)
            {
                text = TextBox.GetFormattedStringForObjectValue(GetTemplateValue(), GetDataType(), TextBlock.AttributePattern);
            }
            else if (!(string.IsNullOrEmpty(Text)))
            {
                text = Text;
            }
            return text;
        }

        private void SetTextAlignInt(TextBox edit)
        {
            var halign = GetTextAlign();

            // Center centers on both axes; Right and the default Left are also centered
            // vertically.
            if (halign == HorizontalAlignment.Center)
                edit.EditText.Gravity = GravityFlags.Center;
            else if (halign == HorizontalAlignment.Right)
                edit.EditText.Gravity = GravityFlags.Right | GravityFlags.CenterVertical;
            else
                edit.EditText.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;
        }

    }
}
