using System.Collections.Generic;
using Alnotor.DataCollection;

namespace Alnotor.Connectivity
{
    /// <summary> @ru Результат события. @en Result of an event. @md5 7e13c893dc5613160c8bbb0bececb6d9
    /// </summary>
    public class ServerEventResult
    {
        /// <summary>
        /// Named result values; names are compared by the dictionary's default ordinal string
        /// comparison, so case matters.
        /// </summary>
        private readonly Dictionary<string, object> results = new Dictionary<string, object>();

        /// <summary> @ru Создает экземпляр класса с заданными параметрами.
        /// </summary>
        /// <param name="connectorId">@ru ID конектора.@en Connector's ID. @md5 7883636fbafb3a806465a4ffb6d23c7c</param>
        /// <param name="result">@ru Результат события.@en Event's result. @md5 146908fe23b81d2b9c34a5859cc0d547</param>
        public ServerEventResult(string connectorId, object result)
        {
            // A new result counts as successful until a handler sets Success to false.
            this.ConnectorId = connectorId;
            this.Result = result;
            this.Success = true;
        }

        /// <summary> @ru Создает экземпляр класса.
        /// </summary>
        public ServerEventResult()
        {
            this.Success = true;
        }

        internal string Id { get; set; }

        /// <summary> @ru ID конектора.@en Connector's ID. @md5 4499cde2a82a0007a0461b86606fb979
        /// </summary>
        public string ConnectorId { get; internal set; }

        /// <summary> @ru Результат события. @en Event's Result. @md5 3cf86a4d2db3ed2ffb262022d9c3e671
        /// </summary>
        public object Result { get; set; }

        /// <summary> @ru Результат предыдущего события. @en Result of the previous event.
        /// </summary>
        public object PreviousResult { get; set; }

        /// <summary> @ru Привзнак, была ли операци выполнена с ошибкой.@en Whether the operation was completed with an error. @md5 f3644f9d11a2cfc8d986c620c288e9cf
        /// </summary>
        public bool Success { get; set; }

        /// <summary> @ru Демо??? @en Demo??? @md5 5af02c7616c99111efd5fa29687db4fa
        /// </summary>
        public bool IsDemo { get; set; }

        /// <summary> @ru Сохраняет параметр с заданным значением.
        /// </summary>
        /// <param name="name">@ru Имя параметра.@en Parameter's name. @md5 3656cbb269ce325259b1a778ff4817ba</param>
        /// <param name="val">@ru Значение параметра.@en Parameter's value. @md5 4c649b9a9122b9421a48a7236abf0831</param>
        public void Set(string name, object val)
        {
            // Setting an existing name replaces its value instead of adding a duplicate.
            this.results[name] = val;
        }

        /// <summary> @ru Возвращает значение выбранного параметра.
        /// </summary>
        /// <param name="name">@ru Имя параметра.@en Parameter's name. @md5 3656cbb269ce325259b1a778ff4817ba</param>
        public object Get(string name)
        {
            // An unknown name throws KeyNotFoundException; check Contains first when the value may
            // be absent.
            return this.results[name];
        }

        /// <summary> @ru Возвращает булево значение выбранного параметра.
        /// </summary>
        /// <param name="name">@ru Имя параметра.@en Parameter's name. @md5 3656cbb269ce325259b1a778ff4817ba</param>
        public bool GetBool(string name)
        {
            // This throws for an unknown name just like Get.
            return Convertion.ToBoolean(this.results[name]);
        }

        /// <summary> @ru Возвращает значение выбранного параметра в виде строки.
        /// </summary>
        /// <param name="name">@ru Имя параметра.@en Parameter's name. @md5 3656cbb269ce325259b1a778ff4817ba</param>
        public string GetString(string name)
        {
            // A value that is not a string comes back as null rather than being converted.
            return this.results[name] as string;
        }

        /// <summary> @ru Возвращает истину в случае наличия параметра с данным именем в коллекции.
        /// </summary>
        /// <param name="name">@ru Имя параметра.@en Parameter's name. @md5 3656cbb269ce325259b1a778ff4817ba</param>
        /// <returns>@ru Результат проверки. @en Result of inspection.@md5 2bbb66b0e28f1c124133b68be7a2f8de</returns>
        public bool Contains(string name)
        {
            return this.results.ContainsKey(name);
        }
    }
}
