using System;
using System.Drawing;
using Android.Graphics;
using Android.Views;

namespace Alnotor.CompactForms
{
    public interface IBaseControl
    {
        string Text { get; set; }
        Font Font { get; set; }
        bool Visible { get; set; }
        Paint Paint { get; }
        Canvas CreateGraphics();
        Android.Graphics.Color ForeColor { get; set; }
        System.Drawing.Point Location { get; }
        Size Size { get; }
        Size ClientSize { get; }
        Rectangle ClientRectangle { get; }
        event EventHandler Resize;
        event EventHandler GotFocus;
        object TagObj { get; set; }
        void Focus();
    }

    /// <summary>
    /// Получает пользовательский контрол для кастомизированной отрисовки.
    /// </summary>
    public interface ICustomRenderController
    {
        /// <summary>
        /// Вызывает при отрисовке контрола на холсте
        /// </summary>
        void OnDraw(Canvas canvas);

        /// <summary>
        /// Receives both the measure specs and their decoded modes, together with the widthOr and
        /// heightOr values.
        /// </summary>
        void OnMeasure(int widthMeasureSpec, int heightMeasureSpec, MeasureSpecMode widthMode, MeasureSpecMode heightMode, int widthOr, int heightOr);
    }

    /// <summary>
    /// Интерфейс для кастомизированной отрисовки
    /// </summary>
    public interface ITextMarkupViewBehavior
    {
        ITextMarkup GetMarkuper();
        /// <summary>
        /// Called whenever the Markuper needs its dimensions set.
        /// </summary>
        void MarkupSetDimensions(int width, int height);//вызывается при необходимости установить размеры для Markuper-а
        /// <summary>
        /// Связанное view для отрисовки разметки при получении обновления инфы и т.п.
        /// </summary>
        View View { get; }

        System.Drawing.Rectangle MarkupRectangle { get; }

        int CorrectCalcSizeWidth(int width);

        bool UseMarkupRectangleHeightToCalc { get; }

        int HorizPadding { get; }

        System.Drawing.Color MarkupForeColor { get; }

        Alnotor.Drawing.ContentAlignment MarkupContentAlign { get; }
    }

    /// <summary>
    /// Reports a named value that has changed together with its new value.
    /// </summary>
    public delegate void OnValueChangedCallback(string name, object value);

    public delegate void TextChangedEventHandler(Object sender, TextChangedEventExArgs ea);

    public delegate void CheckChangedEventHandler(object sender, bool isChecked);

    public delegate ITextMarkup GetMarkuperDelegate();

    public delegate void MotionEventHandler(object sender, MotionEvent e);

    public delegate void TouchEventHandler(object sender, View.TouchEventArgs e);

    /// <summary>
    /// used inside Dialogs only for wait dialog behavior when we show complex dialog with message
    /// </summary>
    internal enum ComplexWaitDialogState
    {
        Unknown,
        Common,
        Message
    }

    /// <summary>
    /// An enumeration describes type of List box item
    /// </summary>
    public enum BackgroundListItemType
    {
        None,
        ButtonFace
    }

    public interface IListBox
    {
        Font Font { get; }
        int MinItemHeight { get; }
        int LeftPadding { get; }
        int ItemsWidth { get; }
        int ColumnWidth { get; }
        int ColumnsCount { get; }
        ListItemCreator ListItemCreator { get; }
        ListItem SelectedItem { get; }
        bool Checkable { get; }
        bool MarkSelectedItems { get; }
        bool SingleCheck { get; set; }
        ListItem LastChecked { get; set; }

        /// <summary>
        /// This mehod call the repaint for entire ListBox
        /// </summary>
        void NotifyDataChanged();
        void CheckItem(ListItem item);
        string DefaultBackgroundLayoutName { get; }
    }

    /// <summary>
    /// Стороны контрола
    /// </summary>
    public enum AnchorStyles
    {
        /// <summary>
        /// These look like flags but the enum has no [Flags] attribute, so combined values print as
        /// numbers.
        /// </summary>
        None = 0x0,
        Top = 0x1,
        Bottom = 0x2,
        Left = 0x4,
        Right = 0x8,
    }

    /// <summary>
    /// Инплейсный интерфейс ввода данных в строку
    /// </summary>
    public interface IInplaceSIPStringInputSupport
    {
        void PerformSIPStringInput(string s);
    }
}
