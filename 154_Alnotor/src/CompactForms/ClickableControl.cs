using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Класс обработки кликов на объект
    /// </summary>
    public class ClickableControl: BaseControl, View.IOnTouchListener, View.IOnClickListener
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="context">Контекст приложения</param>
        public ClickableControl(Context context) : base(context) { }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="context">Контекст приложения</param>
        /// <param name="attrs">Атрибуты объекта</param>
        public ClickableControl(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="context">Контекст приложения</param>
        /// <param name="attrs">Атрибуты объекта</param>
        /// <param name="defStyle">Стиль по умолчанию, который применяется к текущей теме 
        /// Activity или приложения.</param>
        public ClickableControl(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        /// <summary>
        /// Инициализация объекта
        /// </summary>
        protected override void Initialize()
        {
            // Runs from the BaseControl constructor, before the body of this class's constructor.
            base.Initialize();
            
            // Both flags are set so the control takes focus from touch and from keys alike.
            Focusable = true;
            FocusableInTouchMode = true;

            // The control registers itself as both its touch and its click listener.
            this.SetOnTouchListener(this);
            this.SetOnClickListener(this);
        }

        /// <summary>
        /// Вызывает событие клика, когда на объект происходит нажатие (down) и возврат (up) с помощью устройства
        /// ввода. Это позволит имитировать нажатие и возврат с помощью трекбола
        /// </summary>
        /// <returns>нажатие обработано</returns>
        public override bool PerformClick()
        {
            // Returns true without raising any click, so clicks and OnClick on this control never
            // reach click listeners.
            return true;
        }

        /// <summary>
        /// Обработка нажатия на объект
        /// </summary>
        /// <param name="v">Объект экрана</param>
        /// <param name="e">Событие нажатия на объект экрана</param>
        /// <returns>true, если было обработано событие</returns>
        public bool OnTouch(View v, MotionEvent e)
        {

            // Touches go straight to the control's own OnTouchEvent.
            return this.OnTouchEvent(e);
        }

        /// <summary>
        /// Обработка нажатия на объект.
        /// </summary>
        /// <param name="v">Объект экрана</param>
        public void OnClick(View v)
        {
            PerformClick();
        }
    }
}
