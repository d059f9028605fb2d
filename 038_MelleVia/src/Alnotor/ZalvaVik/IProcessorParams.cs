namespace Alnotor.ZalvaVik
{
    /// <summary>
    /// Параметры обработчика данных
    /// </summary>
    public interface IProcessorParams
    {
        /// <summary>
        /// Папка с файлом конвертации 
        /// </summary>
        string ConvertFolder { set; }

        /// <summary>
        /// Папка с файлами шаблонов 
        /// </summary>
        string TemplatesFolder { set; }

        /// <summary>
        /// Путь к файлу для загрузки в БД
        /// </summary>
        string FilePath { set; }

        /// <summary>
        /// Шаблон документа
        /// </summary>
        DocumentTemplateInfo DocTemplate { set; }
    }

    /// <summary>
    /// Пропущенные в ходе обработки строки
    /// </summary>
    public interface ISkippedRows
    {
        /// <summary>
        /// Кол-во пропущенных строк
        /// </summary>
        int RowsCount { get; }
    }

    /// <summary>
    /// Настройка поведения при некорректном содержимом строки документа
    /// </summary>
    public enum IncorrectRowBehaviorEnum : int
    {
        /// <summary>
        /// считается ошибкой, загрузка документа прерывается
        /// </summary>
        error = 0,
        /// <summary>
        /// считается предупреждением, документ загружается, проблемная строка пропускается
        /// </summary>
        warn = 1,
        /// <summary>
        /// строка тихо пропускается
        /// </summary>
        silent = 2
    }
}
