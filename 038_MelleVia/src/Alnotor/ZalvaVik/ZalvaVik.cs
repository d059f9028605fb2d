namespace Alnotor.ZalvaVik
{
    /// <summary>
    /// Класс с первой и последней колонками
    /// </summary>
    public class FirstLastColumn
    {
        /// <summary>
        /// Получить первую колонку
        /// </summary>
        public int FirstColumn { get; set; }
        /// <summary>
        /// Вернуть последнюю колонку
        /// </summary>
        public int LastColumn { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        public FirstLastColumn()
        {

        }
    }


    /// <summary>
    /// Пара полного пути к файлу и соответствующего ему имени шаблона
    /// </summary>
    public class FilePathWithTemplate
    {
        /// <summary>
        /// Конструктор пары путь, имя шаблона
        /// </summary>
        /// <param name="filePath">путь к файлу</param>
        /// <param name="template">имя шаблона</param>
        public FilePathWithTemplate(string filePath, string template)
        {
            FilePath = filePath;
            Template = template;
        }

        /// <summary>
        /// Конструктор пары путь к файлу и, если требуется, имя шаблона
        /// </summary>
        /// <param name="filePath">путь к файлу, необходимо полный</param>
        public FilePathWithTemplate(string filePath) : this(filePath, null)
        {
        }

        /// <summary>
        /// Путь к файлу
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// Имя шаблона
        /// </summary>
        public string Template { get; private set; }
    }
}
