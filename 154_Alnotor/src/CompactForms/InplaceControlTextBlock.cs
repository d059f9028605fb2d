/*
 * Abstract base for text blocks that stand for an in-place input control inside markup: a text
 * edit, a keyboard container, a combo box or a check box. Subclasses supply context creation,
 * measuring and drawing. Behaviour is configured from the tag's attributes: id, placeholder, mask,
 * pattern, onblur, format and onleave. Mouse down and mouse up share one activation routine. It
 * finds this block's context in the markup's context storage by Id and activates it through the
 * static InplaceContextStorage. External event handlers may handle a switch away from a control
 * that is already active, and that keeps the current control active. A static default style name
 * is shared by every block.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Alnotor.Parsing;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// describe inplace control with abstract input type.
    /// clients can override paint and measure functions, and values storing
    /// </summary>
    public abstract class InplaceControlTextBlock : TextBlock, IInplaceHardBlock
    {
        public enum InplaceControlType
        {
            Text,
            Keyboard,
            ComboBox,
            CheckBox
        }

        //специальные атрибуты
        public const String ATTRIBUTE_NAME_ON_LEAVE = "onleave";
        public const String ATTRIBUTE_NAME_ON_LEAVE_EXPRESSION = "onleaveexpression";
        private const String PLACEHOLDER_ATTRIBUTE_NAME = "placeholder";
        //маска
        private const String PATTERN_ATTRIBUTE_NAME = "pattern";
        private const String ONBLUR_ATTRIBUTE_NAME = "onblur";
        //маска свойства
        private const String INPUT_MASK_ATTRIBUTE_NAME = "mask";
        //--------------- для определения состояний кнопок
        public enum InplaceControlDrawState 
        {
            Normal, Pushed
        }

        /// <summary>
        /// Shared by all instances. It is changed only through SetDefaultInplaceControlStyle and is
        /// read by IsDefaultInplaceControlStyleActive.
        /// </summary>
        private static string _defaultInplaceControlStyle = "default";
        InplaceControlType _inputType;
        String _id = null;


        public abstract IInplaceControlContext CreateControlContext(InplaceContextStorage ctx);

        public abstract System.Drawing.Size Measure(int width, int height,
            String ctrlId, InplaceContextStorage ctx, bool ignoreConstraint);

        public abstract void Draw(System.Drawing.Graphics g,
            System.Drawing.Rectangle rect, InplaceContextStorage ctx);

        public static void SetDefaultInplaceControlStyle(string styleName)
        {
            _defaultInplaceControlStyle = styleName;
        }

        public static bool IsDefaultInplaceControlStyleActive
        {
            get
            {
                // The comparison ignores case, so "Default" or "DEFAULT" also count as the default
                // style.
                return String.Compare(_defaultInplaceControlStyle, "default", true) == 0;
            }
        }

        public InplaceControlTextBlock()
            : base(TextBlockType.InplaceControl)
        {
        }

        protected virtual bool IsViewGroupContext(InplaceContextStorage storage)
        {
            return false;
        }

        /// <summary>
        /// Defaults to Text, the first enum member, until a subclass sets it through the protected
        /// setter.
        /// </summary>
        public virtual InplaceControlType InputType
        {
            get
            {
                return _inputType;
            }

            protected set
            {
                _inputType = value;
            }
        }


        public virtual bool IsMeasureWithPaddings
        {
            get
            {
                return false;
            }
        }
		
        // для отображения в листевью - если чего поменялось. в основном - для внутреннего состояния кбдкнтейнера
        public virtual bool NeedRefreshListItem
        {
            get
            {
                return false;
            }
        }


        public virtual Rectangle CurrentRect { get; set; }

        public String Id
        {
            get
            {
                // The id is resolved once and then cached: the "id" attribute when it is
                // non-empty, otherwise a new GUID string. A block without an id therefore keeps
                // the same generated id for its lifetime, and that id is the key
                // ProcessActivationBehavior uses to look up the context.
                if (_id == null)
                {
                    _id = GetAttribute("id");
                    if (String.IsNullOrEmpty(_id))
                    {
                        _id = System.Guid.NewGuid().ToString();
                    }
                }

                return _id;
            }
        }

        /// <summary>
        /// Grows the rectangle by dx on the left and right and by dy on the top and bottom. For
        /// example, (10,10,100,20) with dx=2 and dy=3 becomes (8,7,104,26); negative values shrink
        /// it.
        /// </summary>
        protected virtual void InflateRect(ref Rectangle r, int dx, int dy)
        {
            r.X -= dx;
            r.Width += dx + dx;
            r.Y -= dy;
            r.Height += dy + dy;
        }

        public static InplaceControlTextBlock CreateBlockByType(string controlType)
        {
            //dummy
            InplaceControlType type = InplaceControlType.Text;
            try
            {
                // Parsing ignores case, so "combobox" maps to ComboBox. A null or unknown name
                // throws and falls back to Text. A numeric string parses to that number, so an
                // undefined one such as "7" reaches the default branch below and yields null.
                type = (InplaceControlType)Enum.Parse(typeof(InplaceControlType), controlType, true);
            }
            catch
            {
                type = InplaceControlType.Text;
            }
            return CreateBlockByType(type);
        }

        public static InplaceControlTextBlock CreateBlockByType(InplaceControlType type)
        {
            // Each of the four enum members maps to its concrete subclass; any other value returns
            // null.
            switch (type)
            {
                case InplaceControlType.Text:
                    return new InplaceEditTextBlock();
                case InplaceControlType.ComboBox:
                    return new InplaceComboBoxTextBlock();
                case InplaceControlType.Keyboard:
                    return new InplaceKbdContainerTextBlock();
                case InplaceControlType.CheckBox:
                    return new InplaceCheckBoxTextBlock();
                default:
                    return null;
            }
        }


        /// <summary>
        /// Both adjust flags default to true and are meant to be overridden by subclasses.
        /// </summary>
        public virtual bool NeedAdjustCssWidth
        {
            get
            {
                return true;
            }
        }

        public virtual bool NeedAdjustCssHeight
        {
            get
            {
                return true;
            }
        }

        public override bool IsWhitespace
        {
            get
            {
                return false;
            }
        }

        public virtual string DefaultCssClassName
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Writes only the control's id, not its value; reading Id here may generate and cache a
        /// GUID.
        /// </summary>
        public override void ToString(StringBuilder sb)
        {
            sb.Append(String.Format("inplace id = " + Id));
        }

        public virtual System.Drawing.FontStyle DefaultFontStyle
        {
            get
            {
                return System.Drawing.FontStyle.Regular;
            }
        }

        public virtual string DefaultFontName
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// The default font members return a regular style, an empty name and size 0 unless a
        /// subclass overrides them.
        /// </summary>
        public virtual float DefaultFontSize
        {
            get
            {
                return 0;
            }
        }

        public virtual String AttributePlaceholder
        {
            get
            {
                return GetAttribute(PLACEHOLDER_ATTRIBUTE_NAME);
            }
        }

        public virtual String AttributeMask
        {
            get
            {
                return GetAttribute(INPUT_MASK_ATTRIBUTE_NAME);
            }
        }

        public virtual String AttributePattern
        {
            get
            {
                return GetAttribute(PATTERN_ATTRIBUTE_NAME);
            }
        }

        public virtual String AttributeOnBlur
        {
            get
            {
                return GetAttribute(ONBLUR_ATTRIBUTE_NAME);
            }
        }

        /// <summary>
        /// Если атрибут "format" задан, то возвращает его значение.
        /// Если "format" не задан, то возвращает значение атрибута "pattern"
        /// </summary>
        public virtual String Format
        {
            get
            {
                String val = GetAttribute("format");

                if (!String.IsNullOrEmpty(val))
                {
                    return val;
                }

                return AttributePattern;
            }
        }

        public virtual bool NeedSelectableBorderParent
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Get an action to perform if user changes value of the control. 
        /// Empty return value means, corresponding attribute was <b>NOT SET</b>!
        /// </summary>
        public string OnLeave
        {
            get
            {
                return GetAttribute(ATTRIBUTE_NAME_ON_LEAVE);
            }
        }

        /// <summary>
        /// The tag's markup as written (the parser keeps it for a controlbox, whose control is set up from it).
        /// </summary>
        public string Html { get; set; }

        /// <summary>
        /// Mouse down and mouse up go through the same routine; the boolean tells it which event
        /// occurred.
        /// </summary>
        public virtual void OnMouseDown(object sender, MouseEventArgs ea,
            System.Drawing.Rectangle rect, ITextMarkup markuper, ITextMarkupGraphics gri)
        {
            ProcessActivationBehavior(sender, true, ea, rect, markuper, gri);
        }

        public virtual void OnMouseUp(object sender, MouseEventArgs ea,
            System.Drawing.Rectangle rect, ITextMarkup markuper, ITextMarkupGraphics gri)
        {
            ProcessActivationBehavior(sender, false, ea, rect, markuper, gri);
        }
        
        public virtual void OnMouseMove(object sender, MouseEventArgs ea,
            System.Drawing.Rectangle rect, ITextMarkup markuper, ITextMarkupGraphics gri)
        {
            // пока не используем
        }

        public virtual void OnMouseLeave(object sender, MouseEventArgs ea,
            System.Drawing.Rectangle rect, ITextMarkup markuper, ITextMarkupGraphics gri)
        {
            // пока не используем
        }

        public void ReleasePushedState(ITextMarkupGraphics gri)
        { 
        }

        /**
        общий код для активации одного из контролов по даунам\апам
        */
        private void ProcessActivationBehavior(object sender, bool isdown,
            MouseEventArgs ea, Rectangle rect, ITextMarkup markuper,
            ITextMarkupGraphics gri)
        {
            // On mouse up, an active context flagged DeactivateOnUp is deactivated and the event
            // stops here, so this block's own context is not considered for that release.
            if (!isdown && (InplaceContextStorage.ActiveControlContext != null) && 
                InplaceContextStorage.ActiveControlContext.DeactivateOnUp)
            {
                // если был текущий контекст, который деактивируется по отпусканию, -
                // деактивируем его и дальше не идем
                InplaceContextStorage.DeactivateActiveControlContext();

                return;
            }

            // Looks up the context by Id in the markup's storage; without one there is nothing to
            // activate.
            IInplaceControlContext ctx = markuper.ContextStorage.GetContext(Id);

            if (ctx == null)
            {
                return;
            }

            // Each context chooses whether it activates on down or on up, and the other event is
            // ignored.
            if (ctx.ActivateOnDown != isdown)
            {
                return;
            }

            // With no active control, activation is immediate. Otherwise external handlers get the
            // currently active context and the one being activated, and setting Handled keeps the
            // current control active.
            if (InplaceContextStorage.ActiveControl == null)
            {
                InplaceContextStorage.ActivateContext(ctx, gri.InplaceParentControl);
            }
            else
            {
                bool consumed = false;
                if (TextMarkup.ExternalEvents != null)
                {
                    InplaceValueEnteredEventArgs valueArgs = new InplaceValueEnteredEventArgs()
                    {
                        // имеется ввиду контрол, который надо активировать
                        ActivatingContext = ctx,
                        // текущий - активный в данный момент контекст
                        ValueContext = InplaceContextStorage.ActiveControlContext,
                        Handled = false
                    };
                    TextMarkup.ExternalEvents.OnValueEntered(valueArgs);
                    consumed = valueArgs.Handled;
                }

                if (!consumed)
                {
                    InplaceContextStorage.ActivateContext(ctx, gri.InplaceParentControl);
                }
            }

            // Initial focus is given, with the mouse coordinates, only when activation actually
            // made this context the active one.
            if (InplaceContextStorage.ActiveControl != null &&
                InplaceContextStorage.ActiveControlContext == ctx)
            {
                ctx.PerformInitializationFocus(InplaceContextStorage.ActiveControl, 
                    ea.X, ea.Y);
            }

        }
    }
}
