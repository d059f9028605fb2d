/*
 * Runs a drop-down with a fixed item list taken from the block's source variable.
 * CreateControlWithContext builds a CustomFixedComboBox styled from the block's CSS class and
 * style. It fills the box with display-template text for each source item and subscribes to
 * ItemSelected. A selection saves the chosen source item into the selected-value expression and
 * its value-template result into the block's value template. It then removes the handler,
 * deactivates the active context and follows the onselected direction if the value changed.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using Alnotor.Parsing;
using TheArtOfDev.HtmlRenderer.Compact;

using Alnotor.CompactForms;


namespace Alnotor.CompactForms
{
    public class InplaceFixedComboBoxContext:InplaceControlContextBase
    {
        public InplaceFixedComboBoxContext(InplaceContextStorage storage)
            : base(storage)
        {
        }
        public override System.Windows.Forms.Control CreateControlWithContext()
        {
            CustomFixedComboBox control = new CustomFixedComboBox();

            control.BorderStyle = System.Windows.Forms.BorderStyle.None;

            // Places the control exactly over the context's visible bounds.
            control.Bounds = new Rectangle(Bounds.Left, Bounds.Top, Bounds.Width, Bounds.Height);

            using (Font FontFromCSSClass = CreateFont())
                control.Font = FontFromCSSClass;
            CommonCssBlockProperties CssProp;
            CommonCssBlockProperties CssDisabledProp;

            // The properties in CssProp give the paddings and text color, and the lookup assigned
            // to CssDisabledProp gives the disabled text color. Each padding is applied only when
            // the stylesheet sets it.
            CssProp = TextMarkup.GetCssEditProperties(ComboTextBlock.ClassName, ComboTextBlock.GetAttribute("style"), true, false, false);
            if (CssProp.PaddingTop != null)
            {
                control.TopParentPadding = (int)CssProp.PaddingTop.Value;
            }
            if (CssProp.PaddingLeft != null)
            {
                control.LeftParentPadding = (int)CssProp.PaddingLeft.Value;
            }
            if (CssProp.PaddingRight != null)
            {
                control.RightParentPadding = (int)CssProp.PaddingRight.Value;
            }
            if (CssProp.PaddingBottom != null)
            {
                control.BottomParentPadding = (int)CssProp.PaddingBottom.Value;
            }

            CssDisabledProp = TextMarkup.GetCssEditProperties(ComboTextBlock.ClassName, ComboTextBlock.GetAttribute("style"), false, false, false);
            // Colors are handed to the control as Win32 COLORREF integers via
            // ColorTranslator.ToWin32.
            if (CssProp.HasColor)
            {
                control.TextColor = ColorTranslator.ToWin32(CssProp.Color);
            }
            if (CssDisabledProp.HasColor)
            {
                control.DisabledTextColor = ColorTranslator.ToWin32(CssDisabledProp.Color);
            }

            control.SelectedString = GetSelectedValueString();

            // The list is built without an empty item so list positions match source indices.
            // SaveControlContext relies on this when it indexes the source list with
            // SelectedIndex.
            UpdateList(control, false, "");

            _connectEvents(control);

            return control;
        }
        protected InplaceComboBoxTextBlock ComboTextBlock
        {
            get
            {
                return TextBlock as InplaceComboBoxTextBlock;
            }
        }

        /// <summary>
        /// Returns without touching the list when the source variable is not an IList. The variable
        /// is resolved with a null scope, not a list-item scope.
        /// </summary>
        protected void UpdateList(CustomFixedComboBox cmbBox, bool withEmptyItem, string emptyItemText)
        {
            ILocalScope CallerScope = null;
            IList collection = TextMarkup.SessionUtils.GetVariable(ComboTextBlock.AttributeSource, CallerScope) as IList;
            if (collection == null)
                return;
            ListBox.ListItemCollection items = TextMarkup.CoreUtils.CreateComboBoxListItemCollection(cmbBox.DropListBoxControl, collection, ComboTextBlock.AttribureListItemDisplayTemplate, withEmptyItem, emptyItemText);
            cmbBox.ListItems = items;
        }
        /// <summary>
        /// Evaluates the value template on the object bound by the base template. With no value
        /// template, the bound object comes back unchanged.
        /// </summary>
        public override object GetTemplateValue()
        {
            return GetTemplatedObjectValue(base.GetTemplateValue(), ComboTextBlock.AttribureListItemValueTemplate);
        }
        public string GetTemplateDisplayValueString()
        {
            object value = GetTemplatedObjectValue(base.GetTemplateValue(), ComboTextBlock.AttribureListItemDisplayTemplate);
            if (value == null)
                return null;
            return value.ToString();
        }
        /// <summary>
        /// Returns the input when it is null or the template is empty, and returns null when
        /// template evaluation throws.
        /// </summary>
        protected object GetTemplatedObjectValue(object objValue, string template)
        {
            if (objValue == null || string.IsNullOrEmpty(template))
                return objValue;
            TextBlock tplTextBlock = null;
            int tplTextBlockIndex = -1;
            try
            {
                return TextMarkup.SessionUtils.GetTemplateValueCached(template, "Item", objValue, ref tplTextBlock, ref tplTextBlockIndex);
            }
            catch
            {
                return null;
            }

        }
        /// <summary>
        /// Returns -1 for a null bound value, and for lists longer than 20 items without scanning
        /// them. Otherwise it returns the index of the first item whose value-template result
        /// equals the bound value.
        /// </summary>
        protected virtual int GetCurrentSelectedIndex(IList list)
        {
            object val = GetTemplateValue();
            if (val == null)
                return -1;
            if (list.Count > 20)
                return -1;
            string tpl = ComboTextBlock.AttribureListItemValueTemplate;
            int i = -1;
            foreach (object itm in list)
            {
                i++;
                object itmVal = GetTemplatedObjectValue(itm, tpl);
                // This is a value comparison, so boxed numbers or separate but equal strings
                // match.
                if (object.Equals(val, itmVal))
                    return i;
            }
            return -1;

        }

        /// <summary>
        /// A negative SelectedIndex clears both the selected-value expression and the bound value.
        /// Otherwise the item at that index in the source list is stored whole as the selected
        /// value. It is then mapped through the value template before being written as the bound
        /// value.
        /// </summary>
        public override void SaveControlContext(System.Windows.Forms.Control ctrl)
        {
            CustomFixedComboBox control = ctrl as CustomFixedComboBox;
            if (control == null)
            {
                return;
            }
            int selIndex = control.SelectedIndex;
            if (selIndex < 0)
            {
                SetSelectedValue(null);
                SetTemplateValue(ctrl, null);
                return;
            }

            ILocalScope CallerScope = null;
            IList collection = TextMarkup.SessionUtils.GetVariable(ComboTextBlock.AttributeSource, CallerScope) as IList;
            if (collection == null)
                return;

            if (collection != null)
            {
                object val = collection[selIndex];
                SetSelectedValue(val);
                val = GetValueToSave(val);
                SetTemplateValue(ctrl, val);
            }
        }
        /// <summary>
        /// Falls back to the item itself when there is no value template or no SessionUtils, or
        /// when evaluation throws (the exception is logged).
        /// </summary>
        private object GetValueToSave(object value)
        {
            if (value == null)
                return null;

            try
            {
                string template = (TextBlock as InplaceComboBoxTextBlock).AttribureListItemValueTemplate;
                if (string.IsNullOrEmpty(template))
                    return value;
                if (TextMarkup.SessionUtils == null || TextBlock == null)
                    return value;

                TextBlock tplTextBlock = null;
                int tplTextBlockIndex = -1;
                return TextMarkup.SessionUtils.GetTemplateValueCached(template, "Item", value, ref tplTextBlock, ref tplTextBlockIndex);
            }
            catch (Exception Excpt)
            {
                Log.Write("SetTemplateValue", Excpt);
                return value;
            }
        }


        /// <summary>
        /// Unlike GetTemplateValue, the getter returns the base binding without the value template
        /// applied. The setter writes with no control, which IsNeedSetTemplateValue always lets
        /// through.
        /// </summary>
        public override object Value
        {
            get
            {
                return base.GetTemplateValue();
            }
            set
            {
                SetTemplateValue(null, value);
            }
        }

        /// <summary>
        /// Removes the ItemSelected handler before deactivating, so the control stops reporting
        /// selections to this context.
        /// </summary>
        private void _leaveControl(object ctrl)
        {
            CustomFixedComboBox control = ctrl as CustomFixedComboBox;
            if (control == null)
            {
                return;
            }
            _disconnectEvents(control);

            InplaceContextStorage.DeactivateActiveControlContext();
        }
        public override bool ActivateOnDown
        {
            get { return false; }
        }
        /// <summary>
        /// Shows the selected-value expression's object through the display template, or its
        /// ToString when there is no display template. Returns "" when there is no combo block or
        /// nothing is selected.
        /// </summary>
        public string GetSelectedValueString()
        {
            InplaceComboBoxTextBlock comboBlock = TextBlock as InplaceComboBoxTextBlock;
            if (comboBlock == null)
                return "";
            object selectedValue = GetSelectedValue();
            if (selectedValue == null)
                return "";
            if (string.IsNullOrEmpty(comboBlock.AttribureListItemDisplayTemplate))
                return selectedValue.ToString();
            TextBlock tplTextBlock = null;
            int tplTextBlockIndex = -1;
            return TextMarkup.SessionUtils.GetTemplateValueCached(comboBlock.AttribureListItemDisplayTemplate, "Item", selectedValue, ref tplTextBlock, ref tplTextBlockIndex);
        }
        private object GetSelectedValue()
        {
            InplaceComboBoxTextBlock comboBlock = TextBlock as InplaceComboBoxTextBlock;
            if (comboBlock == null)
                return null;
            if (string.IsNullOrEmpty(comboBlock.AttributeSelectedValue))
                return null;
            ILocalScope CallerScope = null;
            return TextMarkup.SessionUtils.ExtractTemplate(comboBlock.AttributeSelectedValue, CallerScope);
        }
        private void SetSelectedValue(object value)
        {
            InplaceComboBoxTextBlock comboBlock = TextBlock as InplaceComboBoxTextBlock;
            if (comboBlock == null)
                return;
            if (string.IsNullOrEmpty(comboBlock.AttributeSelectedValue))
                return;

            TextMarkup.SessionUtils.SetTemplateValue(comboBlock.AttributeSelectedValue, value);
        }
        /// <summary>
        /// Removing the handler first keeps repeated calls from stacking handlers. The -= with a
        /// new delegate to the same method and instance removes the earlier one, because delegates
        /// compare by target and method.
        /// </summary>
        private void _connectEvents(CustomFixedComboBox cmbBox)
        {
            _disconnectEvents(cmbBox);
            cmbBox.ItemSelected += new EventHandler(cmbBox_ItemSelected);
        }

        /// <summary>
        /// The bound value is read before and after saving. The onselected direction runs only when
        /// the attribute is set and the two results differ under the object != operator. Leaving
        /// the control happens before the direction runs.
        /// </summary>
        void cmbBox_ItemSelected(object sender, EventArgs e)
        {
            CustomFixedComboBox control = sender as CustomFixedComboBox;
            object prevValue = GetTemplateValue();
            SaveControlContext(control);
            object curValue = GetTemplateValue();
            _leaveControl(control);
            if (!string.IsNullOrEmpty(ComboTextBlock.AttributeOnSelected) && (prevValue != curValue))
            {
                TextMarkup.CoreUtils.GoToDirection(ComboTextBlock.AttributeOnSelected);
            }
        }

        private void _disconnectEvents(CustomFixedComboBox cmbBox)
        {
            cmbBox.ItemSelected -= new EventHandler(cmbBox_ItemSelected);
        }
    }
}
