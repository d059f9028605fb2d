using System.Collections;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Строка(объект таблицы) в таблице которая показывает элементы в верхней панели выражений
    /// </summary>
    public class ForExpressionVisualizerPanel
    {
        /// <summary>
        /// Текст который пишется в поля ввода при добавлении действия по нажатию кнопок в режиме Edit
        /// </summary>
        public string Expression { get; set; }

        /// <summary>
        /// Содержимое ячейки Value
        /// </summary>
        public string ValueStr { get; set; }

        /// <summary>
        /// Содержимое ячейки Type
        /// </summary>
        public string TypeStr { get; set; }

        /// <summary>
        /// Путь по которому обращаться при некоторых кликах
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Childs holds indexes into this list, so the list order must stay fixed after
        /// SetOwnerList.
        /// </summary>
        private List<ForExpressionVisualizerPanel> ownerList;

        /// <summary>
        /// Возможные дочерние элементы таблицы. С ними можно будет строить дерево.
        /// </summary>
        public List<int> Childs { get; set; }

        /// <summary>
        /// Устанавливает владельца элементов. После этого элементы могут найти своих дочерних элементов
        /// </summary>
        /// <param name="ownerList">Владелец элементов</param>
        public void SetOwnerList(List<ForExpressionVisualizerPanel> ownerList)
        {
            this.ownerList = ownerList;
        }

        /// <summary>
        /// Нахождение дочерних элементов
        /// </summary>
        /// <returns>Итератор дочерних элементов</returns>
        public IEnumerable<ForExpressionVisualizerPanel> GetChilds()
        {
            // Iteration is lazy, so the owner list and Childs are read when enumerated, not when
            // GetChilds is called.
            if (ownerList == null || Childs == null || Childs.Count == 0) yield break;

            for (var i = 0; i < Childs.Count; i++)
            {
                // An index outside the owner list throws ArgumentOutOfRangeException during
                // enumeration.
                yield return ownerList[Childs[i]];
            }
        }

        /// <summary>
        /// Конструктор для сериализации
        /// </summary>
        public ForExpressionVisualizerPanel()
        {
        }

        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="expression">Выражение</param>
        /// <param name="valueStr">Значение</param>
        /// <param name="typeStr">Тип</param>
        /// <param name="path">Путь</param>
        public ForExpressionVisualizerPanel(string expression, string valueStr, string typeStr, string path)
        {
            Expression = expression;
            ValueStr = valueStr;
            TypeStr = typeStr;
            Path = path;
        }

        /// <summary>
        /// Возвращает содержимое ячейки Value
        /// </summary>
        /// <returns>Значение</returns>
        public override string ToString()
        {
            return ValueStr;
        }
    }
}
