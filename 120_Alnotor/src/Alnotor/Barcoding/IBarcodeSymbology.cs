using System.Windows.Media;

namespace Alnotor.Barcoding
{
    /// <summary>
    /// Интерфейс, позволяющий подготовить данные штрикода и перевести в тип BarcodeTypeFace
    /// </summary>
    public interface IBarcodeSymbology
    {
        /// <summary>
        /// Перевод данных в штрихкод типа BarcodeTypeFace
        /// </summary>
        void Render(BarcodeTypeface bt, double x, double y, DrawingContext dc);

        /// <summary>
        /// Получение фактических данных штрихкода
        /// </summary>
        string GetBarcodeRealData(string data);

        /// <summary>
        /// Вычисление ширины штрихкода типа BarcodeTypeface
        /// </summary>
        double MeasureWidth(BarcodeTypeface bt);
    }
}
