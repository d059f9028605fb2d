using System;

namespace MelleVia
{
    /// <summary>
    /// Описатель запроса для опроса хранимых меток
    /// </summary>
    /// <remarks>
    /// <para>Содержит адрес считывателя, идентификатор команды,
    /// а также идентификатор метки</para>
    /// </remarks>
    public class FetchQuery
    {
        /// <summary>
        /// Идентификатор команды
        /// </summary>
        public string CommandId { get; set; }

        /// <summary>
        /// Адрес считывателя
        /// </summary>
        public string ReaderUrl { get; set; }

        /// <summary>
        /// Идентификатор метки, данные о которой требуется получить
        /// </summary>
        public string TagId { get; set; }

        /// <summary>
        /// Создание экземпляра класса запросов
        /// </summary>
        public FetchQuery()
        {
            this.CommandId = null;
            this.ReaderUrl = null;
        }

        /// <summary>
        /// Разбирает строку запроса, разделенного @ и возвращает ее в виде структурированного объекта
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static FetchQuery Parse(string str)
        {
            if (string.IsNullOrEmpty(str))
                return new FetchQuery();

            FetchQuery res = new FetchQuery();
            // Parts may come in any order. A later part of the same kind overwrites an earlier
            // one.
            string[] words = str.Split('@');
            foreach (string w in words)
            {
                string s = w.Trim();
                if (RfidReader.IsUrlValid(s))
                    res.ReaderUrl = s;
                else if (s.IndexOf('-') == -1 || s.IndexOf(' ') != -1)
                    res.TagId = s;
                else
                {
                    // может и guid...
                    try
                    {
                        // The command id is stored in the standard dashed GUID form, whatever form
                        // the input used.
                        res.CommandId = new Guid(s).ToString();
                    }
                    catch
                    {
                        // Если guid не разобрали, то строку будем рассматривать как идентификатор метки
                        res.TagId = s;
                    }
                }
            }
            return res;
        }
    }
}
