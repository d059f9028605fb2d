using System;

namespace Alnotor.ZalvaVik
{
    /// <summary>
    /// Исключение при загрузке файла шаблона
    /// </summary>
    public class LoaodTemplateException : Exception
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="message">Текст исключения</param>
        public LoaodTemplateException(string message) : base(message)
        { 
        }
    }

    /// <summary>
    /// Ошибка конвертации строки документа
    /// </summary>
    public class DocumentItemConvertionExceptionInfo
    {
        /// <summary>
        /// Исключение
        /// </summary>
        public Exception Exception
        {
            // Exception raised while converting the row value.
            get; set;
        }

        /// <summary>
        /// Элемент шаблона, с которым имеем проблемы
        /// </summary>
        public DocumentTemplateItemInfo TemplateItem
        {
            // Template item whose value could not be converted, so the error can be tied to a
            // specific column.
            get; set;
        }
    }
}
