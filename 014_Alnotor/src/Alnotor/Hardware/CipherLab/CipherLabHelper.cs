namespace Alnotor.Hardware.CipherLab
{
    using System;
    using Com.Talvavel.Barcode;
    using Com.Talvavel.Barcode.Decoder;
    using Com.Talvavel.Barcode.Decoderparams;
    using Java.Lang;

    /// <summary>
    ///     Вспомогательный класс для сканера CipherLab.
    /// </summary>
    public static class CipherLabHelper
    {
        /// <summary>
        ///     Проверяет результат выполнения функции API. В случае ошибки выбрасывает исключение.
        /// </summary>
        /// <param name="result">Результат вызова функции API.</param>
        /// <exception cref="System.Exception">Выбрасывается при результате API отличном от <see cref="ClResult.SOk"/>.</exception>
        public static void CheckClResult(ClResult result)
        {
            // Any result other than SOk counts as failure; there is no tolerated warning code.
            if (result != ClResult.SOk)
            {
                string message = "Ошибка при вызове функции CipherLab API: " + result;
                Log.Write(message);
                throw new System.Exception(message);
            }
        }

        /// <summary>
        ///     Проверяет, включен ли символика Codabar.
        /// </summary>
        /// <param name="reader"><see cref="ReaderManager"/>, для которого требуется проверить включена ли символика.</param>
        /// <returns>True в случае, когда символика включена, иначе False.</returns>
        public static bool GetEnabledCodabar(this ReaderManager reader)
        {
            var readerParams = new Codabar();
            GetSettings(reader, readerParams);

            return readerParams.Enable == Enable_State.True;
        }

        public static void SetEnabled<T>(this ReaderManager readerManager, bool enabled)
            where T : ISymbologyInterface, new()
        {
            var symbology = (ISymbologyInterface)new T();
            GetSettings(readerManager, symbology);
            SetEnableField(symbology, enabled);
            SetSettings(readerManager, symbology);
        }

        /// <summary>
        ///     Устанавливает включена ли символика Codabar.
        /// </summary>
        /// <param name="enabled">True, если требуется включить символику, иначе False..</param>
        public static void SetEnabledCodabar(this ReaderManager reader, bool enabled)
        {
            var readerParams = new Codabar();
            GetSettings(reader, readerParams);

            Enable_State newState = enabled ? Enable_State.True : Enable_State.False;
            // The device is written to only when the state actually changes, so repeated calls
            // with the same value make no Set_Symbology call.
            if (readerParams.Enable != newState)
            {
                readerParams.Enable = newState;
                SetSettings(reader, readerParams);
            }
        }

        /// <summary>
        ///     Получает текущие настройки сканирования <see cref="ISymbologyInterface"/> из <see cref="ReaderManager"/>.
        /// </summary>
        /// <param name="settings">Параметры сканирования. Пример. <see cref="Codabar"/></param>
        private static void GetSettings(ReaderManager reader, ISymbologyInterface settings)
        {
            ClResult res = reader.Get_Symbology(settings);
            CheckClResult(res);
        }

        private static void SetEnableField(ISymbologyInterface settings, bool enable)
        {
            if (settings.SymbologyType == SymbologyType.Codabar)
            {
                ((Codabar)settings).Enable = enable ? Enable_State.True : Enable_State.False;
            }
        }

        /// <summary>
        ///     Устанавливает настройки сканирования <see cref="ISymbologyInterface"/> в <see cref="ReaderManager"/>.
        /// </summary>
        /// <param name="settings">Параметры сканирования. Пример. <see cref="Codabar"/></param>
        /// <remarks>
        ///     В параметре settings желательно передавать настройки конкретного типа, полученные через <see cref="GetSettings"/>.
        /// </remarks>
        private static void SetSettings(ReaderManager reader, ISymbologyInterface settings)
        {
            ClResult res = reader.Set_Symbology(settings);
            CheckClResult(res);
        }
    }
}
