// The measuring interface of the Android text markup views and the round slider's listener, moved out of
// BaseControl.2.cs: they wait for TextMarkupViewWithPrefetchBase, CustomRenderControllerImpl and Croller (in no part).
using System;
using System.Drawing;
using Android.Graphics;
using Android.Views;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Интерфейс для поддержки корректного расчета позиционирования объекта при реальном измерении и бесконечном измерении 
    /// </summary>
    public interface IPrefetchCalcSupport
    {
        /// <summary>
        /// Получает замер в бесконечный холст
        /// </summary>
        /// <param name="viewObject">Целевой объект</param>
        /// <param name="width">ширина для разметки</param>
        /// <param name="height">Высота для разметки</param>
        TextMarkupMeasureNode GetForwardMeasured(TextMarkupViewWithPrefetchBase viewObject, int width, int height);
        /// <summary>
        /// Данный метод вызывается после измерения View, применяется для получения данных каждого тэга в индивидуальном порядке
        /// При его вызове уже известен полный размер для отображения и все данные закешированы.
        /// </summary>
        /// <param name="viewObject">целевой View</param>
        /// <param name="width">Ширина в пикселях</param>
        /// <param name="height">Высота в пикселях</param>
        void OnRealMeasure(TextMarkupViewWithPrefetchBase viewObject, int width, int height);
        /// <summary>
        /// Данный метод вызывается после отрисовки в бесконечный холст для получения последующей динамической отрисовки
        /// </summary>
        /// <param name="viewObject">целевой объект</param>
        /// <param name="canvas">Бесконечный холст</param>
        /// <param name="renderImpl">Интерфейс для переопределения методов отрисовки</param>
        void OnForwardMeasuredDraw(TextMarkupViewWithPrefetchBase viewObject, Android.Graphics.Canvas canvas, CustomRenderControllerImpl renderImpl);
    }

    public interface OnCrollerChangeListener
    {
        void OnProgressChanged(Croller croller, int progress);
        void OnStartTrackingTouch(Croller croller);
        void OnStopTrackingTouch(Croller croller);
    }
}
