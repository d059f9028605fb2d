using System;
using Android.Content;
using Android.Graphics;
using View = Android.Views.View;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Класс для работы со стилем компонента и отрисовкой
    /// </summary>
    public class BaseControl : View
    {
        /// <summary>
        /// Стандартный конструктор
        /// </summary>
        /// <param name="context">Контекст приложения</param>
        public BaseControl(Context context)
            : base(context)
        {
            // Every constructor ends in Initialize, so overrides run before a subclass constructor
            // body and must not rely on fields that body sets.
            Initialize();
        }

        /// <summary>
        /// Конструктор для создания объекта из XML-а
        /// </summary>
        /// <param name="context">Контекст приложения</param>
        /// <param name="attrs">Атрибуты объекта</param>
        public BaseControl(Context context, Android.Util.IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialize();
        }

        /// <summary>
        /// Конструктор для создания объекта из XML-а
        /// </summary>
        /// <param name="context">Контекст приложения</param>
        /// <param name="attrs">Атрибуты объекта</param>
        /// <param name="defStyle">Стиль по умолчанию, который применяется к текущей теме 
        /// Activity или приложения.</param>
        public BaseControl(Context context, Android.Util.IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            Initialize();
        }

        /// <summary>
        /// Текст
        /// </summary>
        private string text = "";

        /// <summary>
        /// Шрифт текста
        /// </summary>
        private Font font;

        /// <summary>
        /// Цвет текста
        /// </summary>
        private Android.Graphics.Color foreColor = Android.Graphics.Color.White;

        /// <summary>
        /// Runs from the base constructor; the text field is reset directly so OnTextChanged is not
        /// raised during construction.
        /// </summary>
        protected virtual void Initialize()
        {
            text = "";
            // Takes the colour from the style current at creation time; later style changes do not
            // reach controls already built.
            this.ForeColor = FormStyle.CurrentStyle.ForeColor;
        }

        /// <summary>
        /// Обработка нажатия на клавишу
        /// </summary>
        /// <param name="keyCode">Код клавиши</param>
        /// <param name="e">Событие клавиши</param>
        /// <returns>true, если нажатие клавиши было обработано; в противном случае — false.</returns>
        public override bool OnKeyDown(Android.Views.Keycode keyCode, Android.Views.KeyEvent e)
        {
            return base.OnKeyDown(keyCode, e);
        }


        /// <summary>
        /// Обработка нажатия на клавишу
        /// </summary>
        /// <param name="keyCode">Код клавиши</param>
        /// <param name="e">Событие клавиши</param>
        /// <returns>true, если нажатие клавиши было обработано; в противном случае — false.</returns>
        public override bool OnKeyUp(Android.Views.Keycode keyCode, Android.Views.KeyEvent e)
        {
            return base.OnKeyUp(keyCode, e);
        }

        /// <summary>
        /// Перехватчик событий в IME
        /// </summary>
        /// <param name="keyCode">Код нажатой клавиши</param>
        /// <param name="e">Параметры нажатой клавиши</param>
        /// <returns>true, если клавиша перехвачена; в противном случае — false.</returns>
        public override bool OnKeyPreIme(Android.Views.Keycode keyCode, Android.Views.KeyEvent e)
        {
            return base.OnKeyPreIme(keyCode, e);
        }
        /// <summary>
        /// Обработка нажатия на клавишу.
        /// </summary>
        /// <param name="e">Событие клавиши</param>
        /// <returns>true, если нажатие клавиши было обработано; в противном случае — false.</returns>
        /// <remarks>
        /// Это диспетчер, который вызывает такие обработчики событий, как OnKeyDown, 
        /// OnKeyUp и OnKeyMultiple. Его рекомендуется вызывать в активности (Activity), 
        /// чтобы получать все активации клавиш данным объектом View, даже если он не 
        /// обрабатывает событие самостоятельно.
        /// </remarks>
        public override bool DispatchKeyEvent(Android.Views.KeyEvent e)
        {
            return base.DispatchKeyEvent(e);
        }

        /// <summary>
        /// Распределение событий клавиш перед отправкой их в IME
        /// </summary>
        /// <param name="e">Срабатывание клавиши.</param>
        /// <returns>true, если событие клавиши было обработано; в противном случае — false</returns>
        /// <remarks>
        /// Этот метод может возвращать результат true, 
        /// исключая событие из дальнейших маршрутизаций. Если он возвращает false, 
        /// событие будет отправлено в подсистему ввода. 
        /// </remarks>
        public override bool DispatchKeyEventPreIme(Android.Views.KeyEvent e)
        {
            return base.DispatchKeyEventPreIme(e);
        }


        /// <summary>
        /// Обновить внешний вид объекта
        /// </summary>
        public override void Invalidate()
        {
            base.Invalidate();
        }


        /// <summary>
        /// Текст объекта
        /// </summary>
        public string Text
        {
            set
            {
                // Assigning the same string again raises no OnTextChanged, so subclasses are
                // notified only on real changes.
                if (this.text == value) return;
                this.text = value;
                this.OnTextChanged();
            }

            get
            {
                return this.text;
            }
        }

        protected virtual void OnTextChanged()
        {
        }

        /// <summary>
        /// Шрифт объекта.
        /// </summary>
        public Font Font
        {
            get
            {
                // With no font of its own the control reports the current style's normal font, so
                // the value can change when the style does.
                if (font == null)
                    return FormStyle.CurrentStyle.NormalFont;
                return font;
            }
            set
            {
                // Reassigning the same font instance does not call OnFontChanged.
                if (font != value)
                {
                    font = value;
                    OnFontChanged();
                }
            }
        }

        protected virtual void OnFontChanged()
        {
        }

        /// <summary>
        /// Возвращает размер в пикселах для размера DPI
        /// </summary>
        /// <param name="dpi">Размер в DPI</param>
        /// <returns>Размер в пикселах</returns>
        protected int DeviceIndependentToPixels(int dpi)
        {
            // Rounds rather than truncates: 10 units at density 1.5 give 15 pixels, and 3 units at
            // density 1.33 give 4 (3.99 rounded).
            return (int)Math.Round(dpi * base.Context.Resources.DisplayMetrics.Density);
        }

        /// <summary>
        /// Создать объект графики
        /// </summary>
        public virtual Canvas CreateGraphics()
        {
            // Returns a canvas with no bitmap behind it; drawing on it alone shows nothing.
            return new Canvas();
        }

        /// <summary>
        /// Основной цвет объекта
        /// </summary>
        public Android.Graphics.Color ForeColor
        {
            get { return foreColor; }
            set
            {
                if (foreColor != value)
                {
                    foreColor = value;
                }
            }
        }

        /// <summary>
        /// Координаты объекта относительно его контейнера
        /// </summary>
        public System.Drawing.Rectangle ClientRectangle
        {
            get
            {
                return new System.Drawing.Rectangle(0, 0, Width, Height);
            }
        }

        /// <summary>
        /// Фон контейнера объекта
        /// </summary>
        public Bitmap ParentBackground
        {
            get
            {
                // Walks up through all ancestors to the nearest FormControl; null when the control
                // sits outside any form.
                FormControl frm = null;
                Android.Views.IViewParent parentForm = Parent;
                while (parentForm != null)
                {
                    if (parentForm is FormControl)
                    {
                        frm = parentForm as FormControl;
                        break;
                    }
                    parentForm = parentForm.Parent;
                }

                if (frm == null)
                    return null;

                return frm.BackgroundImage;
            }
        }

        /// <summary>
        /// Координаты объекта на холсте формы
        /// </summary>
        public System.Drawing.Point BackgroundPoint
        {
            get
            {
                // Adds each ancestor's offset until a FormControl is reached, giving the position
                // on the form's background. Example: Left 10 inside a panel at Left 20 gives X 30.
                Android.Views.IViewParent parent = this.Parent;
                int left = this.Left;
                int top = this.Top;
                while (parent != null && !(parent is FormControl))
                {
                    View vParent = parent as View;
                    // A parent that is not a View ends the walk, and the point gathered so far is
                    // returned.
                    if (vParent == null)
                        break;
                    left = left + vParent.Left;
                    top = top + vParent.Top;
                    parent = parent.Parent;
                }

                return new System.Drawing.Point(left, top);
            }
        }


        /// <summary>
        /// Изменение размера и местоположения объекта
        /// </summary>
        public new event EventHandler Resize;

        /// <summary>
        /// Получение фокуса
        /// </summary>
        public event EventHandler GotFocus;

        /// <summary>
        /// Изменение размера и местоположения формы
        /// </summary>
        /// <param name="w">Ширина</param>
        /// <param name="h">Высота</param>
        /// <param name="oldw">Старая ширина</param>
        /// <param name="oldh">Старая высота</param>
        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);

            // The event fires after the base handler, so Width and Height already hold the new
            // size.
            if (Resize != null)
                Resize(this, EventArgs.Empty);
        }

        protected Android.Graphics.Color GetParentBackcolor()
        {
            if (this.Parent is View)
            {
                // Only a PaintDrawable background yields a colour; any other background, or none,
                // gives Transparent.
                Android.Graphics.Drawables.PaintDrawable drBase = (this.Parent as View).Background as Android.Graphics.Drawables.PaintDrawable;
                if (drBase != null)
                {
                    Android.Graphics.Drawables.ShapeDrawable dr = drBase as Android.Graphics.Drawables.ShapeDrawable;
                    return dr.Paint.Color;
                }
            }
            return Android.Graphics.Color.Transparent;
        }

        /// <summary>
        /// Изменения состояния в результате получения или потери фокуса
        /// </summary>
        /// <param name="gainFocus">Получение фокуса</param>
        /// <param name="direction">Перемещение фокуса </param>
        /// <param name="previouslyFocusedRect">Предыдущая активная область фокуса</param>
        protected override void OnFocusChanged(bool gainFocus, Android.Views.FocusSearchDirection direction,
            Android.Graphics.Rect previouslyFocusedRect)
        {
            base.OnFocusChanged(gainFocus, direction, previouslyFocusedRect);

            // Only gaining focus raises GotFocus; losing focus raises nothing.
            if ((gainFocus) && (GotFocus != null))
                GotFocus(this, EventArgs.Empty);
        }

        /// <summary>
        /// Признак видимости объекта
        /// </summary>
        public bool Visible
        {
            get { return Visibility == Android.Views.ViewStates.Visible; }
            set
            {
                // Hiding uses Gone, not Invisible, so a hidden control takes no room in layout.
                if (value)
                {
                    Visibility = Android.Views.ViewStates.Visible;
                }
                else
                    Visibility = Android.Views.ViewStates.Gone;
            }
        }

        /// <summary>
        /// Установить фокус для объекта.
        /// </summary>
        public new void Focus()
        {

        }

        /// <summary>
        /// Положение объекта относительно формы
        /// </summary>
        public System.Drawing.Point Location
        {
            get { return new System.Drawing.Point(Left, Top); }
        }

        public System.Drawing.Size Size
        {
            get { return new System.Drawing.Size(Width, Height); }
        }

        public System.Drawing.Size ClientSize
        {
            // No border or padding is subtracted, so the client size equals the full size.
            get { return Size; }
        }

        /// <summary>
        /// The paint the control draws with (written from its callers: Line colours it, IBaseControl has it).
        /// </summary>
        public Paint Paint { get; } = new Paint(PaintFlags.AntiAlias);
    }
}
