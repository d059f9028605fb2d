/*
 * Supplies the shared state and behavior of every in-place editing context derived from it. A
 * context keeps its storage, its owning text block, its screen bounds, optional clipping container
 * bounds and font settings; derived classes build and save the actual control. Values move through
 * the block's "value" attribute template: GetTemplateValue evaluates it through
 * TextMarkup.SessionUtils, and SetTemplateValue writes back through it. After a value is entered,
 * external handlers may claim the event. Otherwise focus moves to the next tab-order context in
 * the storage, or the active context is deactivated.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Alnotor.Parsing;
using TheArtOfDev.HtmlRenderer.Compact;

using Alnotor.CompactForms;

namespace Alnotor.CompactForms
{
    #region InplaceControlContextBase

    /// <summary>
    /// Context based on standart form control
    /// TextBlock should store created context and maintain it over updates
    /// </summary>
    public abstract class InplaceControlContextBase : IInplaceControlContext
    {
        private const int DEFAULT_TAB_INDEX = 0;
        /// <summary>
        /// Place where active context resides. Can be null
        /// </summary>
        InplaceContextStorage _storage;

        /// <summary>
        /// Container bounds are tracked with a flag because Rectangle is a struct and cannot be
        /// null. Until the setter runs, ContainerBounds reports Bounds.
        /// </summary>
        System.Drawing.Rectangle _parentBounds;
        bool _parentBoundsSetted = false;
        InplaceControlTextBlock _textBlock;

        /// <summary>
        /// Cache for the parsed tabindex attribute; it stays 0 when the attribute is absent or not
        /// a valid integer.
        /// </summary>
        int _tabIndex;
        bool _tabIndexParsed = false;


        public InplaceControlContextBase(InplaceContextStorage storage)
        {
            _storage = storage;
        }
        public virtual bool InplaceAfterLayout
        { get { return false; } }

        public virtual void PerformInitializationFocus(System.Windows.Forms.Control control, int x, int y) { }

        public virtual InplaceContextStorage Storage { get { return _storage; } }
        public virtual HorizontalAlignment TextAlign { get; set; }
        public virtual System.Drawing.Color TextColor { get; set; }
        public virtual string FontName { get; set; }
        public virtual float FontSize { get; set; }
        public virtual System.Drawing.FontStyle FontStyle { get; set; }
        /// <summary>
        /// visible location of context on screen
        /// </summary>
        public virtual System.Drawing.Rectangle Bounds { get; set; }


        /// <summary>
        /// true visible rectangle of parent control if exists (which clips child)
        /// </summary>
        public virtual System.Drawing.Rectangle ContainerBounds
        {
            get
            {
                if (_parentBoundsSetted)
                    return _parentBounds;
                return Bounds;
            }
            set
            {
                _parentBounds = value;
                _parentBoundsSetted = true;
            }
        }

        public virtual InplaceControlTextBlock TextBlock
        {
            get { return _textBlock; }
            set { _textBlock = value; }
        }
        /// <summary>
        /// Returns an empty string when no text block is attached, otherwise the block's Id, which
        /// is the key storage uses to look up contexts.
        /// </summary>
        public string ControlId
        {
            get
            {
                if (TextBlock == null)
                    return "";
                return TextBlock.Id;
            }
        }

        /// <summary>
        /// Returns a new Font that the caller owns; FontName, FontSize and FontStyle must be set
        /// first.
        /// </summary>
        public virtual System.Drawing.Font CreateFont()
        {
            return new System.Drawing.Font(FontName, this.FontSize, this.FontStyle);
        }

        /// <summary>
        /// With no text block the result is DEFAULT_TAB_INDEX (0). A parse failure is swallowed and
        /// leaves the previous _tabIndex value, so "abc" reads as 0 on a fresh context.
        /// </summary>
        public int TabIndex
        {
            get
            {
                if (TextBlock == null)
                    return DEFAULT_TAB_INDEX;

                if (_tabIndexParsed)
                    return _tabIndex;

                string tabIndexStr = TextBlock.GetAttribute("tabindex");

                if (!string.IsNullOrEmpty(tabIndexStr))
                {
                    try
                    {
                        _tabIndex = int.Parse(tabIndexStr);
                    }
                    catch { }
                }

                return _tabIndex;
            }
        }

        public virtual string AutoKeyboardType
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Does nothing when the value template is empty or SessionUtils is missing. Any exception
        /// is logged under "SetTemplateValue" rather than thrown.
        /// </summary>
        public virtual void SetTemplateValue(System.Windows.Forms.Control ctrl, object value)
        {
            try
            {
                string template = TextBlock.GetAttribute("value");
                if (string.IsNullOrEmpty(template))
                    return;
                if (TextMarkup.SessionUtils == null || TextBlock == null)
                    return;

                // A list-item scope takes priority and binds "Item" from that scope. Next comes a
                // list-item object for the control. With neither, the template is written with no
                // item binding.
                ILocalScope curLocalScope = GetListItemSessionByControl(ctrl);
                if (curLocalScope != null && IsNeedSetTemplateValue(ctrl, template, null))
                {
                    TextMarkup.SessionUtils.SetTemplateValue(template, value,
                        new KeyValuePair<string, object>("Item", curLocalScope.GetVariableValue("Item")));
                }
                else
                {
                    object listItem = GetListItemObjectForSession(ctrl);
                    if (listItem != null)
                    {
                        if (IsNeedSetTemplateValue(ctrl, template, listItem))
                            TextMarkup.SessionUtils.SetTemplateValue(template, value,
                                new KeyValuePair<string, object>("Item", listItem));
                    }
                    else
                    {
                        TextMarkup.SessionUtils.SetTemplateValue(template, value);
                    }
                }

            }
            catch (Exception Excpt)
            {
                Log.Write("SetTemplateValue", Excpt);
            }
        }
        /// <summary>
        /// Decides whether a write should go through. The write is skipped only when all of these
        /// hold: the control is a CheckBox, the list item's type is named "Row", the template has
        /// the form Item.Field (braces optional, "item" in any case), and IsCommonField accepts the
        /// field. For example, "{Item.Name}" becomes "Item.Name", splits into Item and Name, and
        /// returns false when Name is a common field. Everything else returns true.
        /// </summary>
        private bool IsNeedSetTemplateValue(System.Windows.Forms.Control ctrl, string template, object listItem)
        {
            if (!(ctrl is CheckBox))
                return true;
            if (listItem == null)
                return true;

            if (string.IsNullOrEmpty(template))
                return true;

            if (listItem.GetType().Name != "Row")
                return true;

            //убираем фигурные скобки
            if (template.Length >= 2 && template[0] == '{' && template[template.Length - 1] == '}')
                template = template.Substring(1, template.Length - 2);
            // Templates without exactly one dot, such as "Item.A.B", are always written.
            string[] parts = template.Split(new char[] { '.' });
            if (parts.Length != 2)
                return true;
            if (parts[0].ToLower() == "item" && TextMarkup.CoreUtils.IsCommonField(parts[1]))
                return false;
            return true;
        }

        private ILocalScope GetListItemSessionByControl(System.Windows.Forms.Control ctrl)
        {
            return null;
        }

        private object GetListItemObjectForSession(System.Windows.Forms.Control ctrl)
        {
            return null;
        }

        /// <summary>
        /// An empty or missing template yields "", and without SessionUtils the raw template text
        /// is returned unevaluated. Otherwise the template is evaluated in the list-item scope,
        /// then with an Item binding, then with a null scope.
        /// </summary>
        public virtual object GetTemplateValue()
        {
            string template = TextBlock == null ? null : TextBlock.GetAttribute("value");
            if (string.IsNullOrEmpty(template))
                return "";
            if (TextMarkup.SessionUtils == null || TextBlock == null)
                return template;

            System.Windows.Forms.Control ctrl = Storage.MarkuperControl;

            ILocalScope curLocalScope = GetListItemSessionByControl(ctrl);
            if (curLocalScope != null)
                return TextMarkup.SessionUtils.ExtractTemplate(template, curLocalScope);
            object listItem = GetListItemObjectForSession(ctrl);
            if (listItem != null)
            {
                return TextMarkup.SessionUtils.ExtractTemplate(template,
                    new KeyValuePair<string, object>("Item", listItem));
            }

            return TextMarkup.SessionUtils.ExtractTemplate(template, curLocalScope);
        }

        /// <summary>
        /// Any exception, including a missing text block, is logged and reported as disabled.
        /// </summary>
        public virtual bool IsEnabled
        {
            get
            {
                try
                {
                    return TextBlock.Enabled;
                }
                catch (Exception Excpt)
                {
                    Log.Write("InplaceControlContextBase.IsEnabled", Excpt);
                    return false;
                }
            }
        }
        /// <summary>
        /// External handlers see this context and the activating one, and can set Handled to stop
        /// default navigation. Unhandled entry activates the next context in tab order within the
        /// storage's host control. When no context follows, the active context is deactivated
        /// instead.
        /// </summary>
        protected virtual void RaiseOnValueEntered(IInplaceControlContext activatingContext)
        {
            bool handled = false;
            if (TextMarkup.ExternalEvents != null)
            {
                InplaceValueEnteredEventArgs ea = new InplaceValueEnteredEventArgs()
                {
                    ValueContext = this,
                    ActivatingContext = activatingContext,
                    Handled = false
                };
                TextMarkup.ExternalEvents.OnValueEntered(ea);
                handled = ea.Handled;
            }

            if (!handled)
            {
                IInplaceControlContext next = Storage.GetNextTabOrderContext(this);
                if (next == null)
                {
                    InplaceContextStorage.DeactivateActiveControlContext();
                    return;
                }

                InplaceContextStorage.ActivateContext(next, Storage.MarkuperControl);
            }
        }

        /// <summary>
        /// Perform action when down occurs on TextBlock corresponde context 
        /// </summary>
        public virtual bool ActivateOnDown
        {
            get { return false; }
        }

        /// <summary>
        /// Perform action when up occurs on TextBlock corresponde context 
        /// </summary>
        public virtual bool DeactivateOnUp
        {
            get
            {
                return false;
            }
        }


        public virtual void UpdateControlWithContext(System.Windows.Forms.Control control)
        {
        }
        public virtual void DetachControlFromContext(System.Windows.Forms.Control ctrl)
        {
        }
        #region abstract methods

        /// <summary>
        /// Create and return context based control
        /// </summary>
        public abstract System.Windows.Forms.Control CreateControlWithContext();

        /// <summary>
        /// Save data represented in control during user input and syncronize them with internal object
        /// </summary>
        public abstract void SaveControlContext(System.Windows.Forms.Control ctrl);

        public abstract object Value { get; set; }

        #endregion



    }
    #endregion
}
