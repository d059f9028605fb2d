/*
 * Measurement units coded in blocks of ten by dimension: 0 for pieces, the 10s for mass, 20s for
 * length, 30s for area, 40s for volume, 50s for energy and 70s for time, with 255 for anything
 * else. Only some members carry a Description label, so code reading that attribute finds none on
 * the rest.
 */
using System.ComponentModel;

namespace ZalvaVik.AtolOnlineDataCashRegister.Enums
{
    public enum MeasureUnits
    {
        [Description("Pieces")]
        Piece = 0,
        // Масса
        /// <summary>
        /// Грамм
        /// </summary>
        [Description("Gram")]
        Gram = 10,
        /// <summary>
        /// килограмм
        /// </summary>
        [Description("Kilogram")]
        Kilogram = 11,
        // Тонна
        /// <summary>
        /// Тонна
        /// </summary>
        [Description("A ton")]
        Ton = 12,
        /// <summary>
        /// Сантиметр
        /// </summary>
        [Description("Centimeter")]
        Centimeter = 20,
        /// <summary>
        /// This member and every later one lack a Description attribute.
        /// </summary>
        Decimeter = 21,
        Meter = 22,
        #region Площадь
        SquareCentimeter = 30,
        SquareDecimeter = 31,
        SquareMeter = 32,
        #endregion
        // объем
        #region Объем
        /// <summary>
        /// миллилитр
        /// </summary>
        [Description("Milliliter")]
        Milliliter = 40,
        /// <summary>
        /// литр
        /// </summary>
        [Description("Liter")]
        Liter = 41,
        /// <summary>
        /// Кубический метр
        /// </summary>
        [Description("Cubic meter")]
        CubicMeter = 42,
        #endregion

        #region единицы измерения энергии
        /// <summary>
        /// There is no 60s block, so the values jump from 51 straight to 70.
        /// </summary>
        KilowattHour = 50,
        Gigacalorie = 51,
        #endregion

        #region единицы измерения времени
        Day = 70,
        Hour = 71,
        #endregion

        /// <summary>
        /// Other is 255, set well apart from the grouped codes.
        /// </summary>
        Other = 255
    }
}
