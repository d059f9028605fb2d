using System;
using System.Collections;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Класс реализует коллекцию команд
    /// </summary>
    public class CommandCollection : CollectionBase, IComparer
    {
        /// <summary>
        /// Таблица, определяющая, какие команды включены, а какие - выключены
        /// </summary>
        private Hashtable enables = new Hashtable();

        /// <summary>
        /// Создаёт новый экземпляр коллекции
        /// </summary>
        public CommandCollection()
            : base()
        {
        }

        /// <summary>
        /// Создаёт новый экземпляр коллекции и заполняет его поэлементно
        /// </summary>
        /// <param name="collection">Коллекция для инициализации</param>
        public CommandCollection(ICollection collection)
            : base()
        {
            // A null source is rejected before any element is checked, so the collection is never
            // left half filled.
            if (collection == null)
                throw new ArgumentNullException("collection");

            // Every element is validated before the bulk AddRange, because AddRange on InnerList
            // bypasses OnValidate; one bad element aborts the whole construction with nothing
            // added.
            foreach (object item in collection)
                this.OnValidate(item);

            // Items added here get no entry in the enables table, so IsEnabled reports false for
            // them until they are added again through Add.
            this.InnerList.AddRange(collection);
        }

        #region CollectionBase override

        protected override void OnValidate(object element)
        {
            // Only Command instances or subclasses are accepted; null is refused as well.
            if ((element == null) ||
                (!typeof(Command).IsAssignableFrom(element.GetType())))
                throw new ArgumentException(this.GetType().ToString() + " cannot contain '" +
                    (element == null ? "<null>" : element.ToString()) + "'. It can only contain objects of " +
                    typeof(Command).FullName + " type");

            base.OnValidate(element);
        }

        protected override void OnSet(int index, object oldValue, object newValue)
        {
            // Replacing an element by index is refused outright, since it would leave the enables
            // table keyed by a command that is no longer in the list.
            throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        /// Добавляет новую команду в конец коллекции
        /// </summary>
        /// <param name="command">Добавляемая команда</param>
        /// <returns>Индекс добавленного элемента</returns>
        public int Add(Command command)
        {
            int result = this.List.Add(command);
            // A command added without a flag counts as enabled; adding the same command again
            // overwrites its flag with the latest value.
            this.enables[command] = true;
            return result;
        }

        /// <summary>
        /// Добавляет новую команду в конец коллекции
        /// </summary>
        /// <param name="command">Добавляемая команда</param>
        /// <param name="enabled">Включена ли эта команда</param>
        /// <returns>Индекс добавленного элемента</returns>
        public int Add(Command command, bool enabled)
        {
            int result = this.List.Add(command);
            this.enables[command] = enabled;
            return result;
        }

        /// <summary>
        /// Возвращает индекс заданной команды в коллекции
        /// </summary>
        /// <param name="command">Команда, индекс которой определяется</param>
        /// <returns>Индекс команды</returns>
        public int IndexOf(Command command)
        {
            return this.List.IndexOf(command);
        }

        /// <summary>
        /// Возвращает значение, определяющее, есть ли данная команда в коллекции
        /// </summary>
        /// <param name="command">Команда, наличие которой проверяется</param>
        /// <returns>True - если команда есть в коллекции, в противном случае - false</returns>
        public bool Contains(Command command)
        {
            return this.List.Contains(command);
        }

        /// <summary>
        /// Возвращает включена ли команда
        /// </summary>
        /// <param name="command">Команда, статус которой проверяется</param>
        /// <returns>True - если команда включена, в противном случае - false</returns>
        public bool IsEnabled(Command command)
        {
            // A command with no entry in the table reads as false, because Convert.ToBoolean turns
            // a null lookup into false.
            return Convert.ToBoolean(this.enables[command]);
        }

        /// <summary>
        /// Удаляет заданную команду
        /// </summary>
        /// <param name="command">Удаляемая команда</param>
        public void Remove(Command command)
        {
            // Removal leaves the command's entry in the enables table, so re-adding it with Add
            // resets the flag anyway.
            if (this.Contains(command))
                this.List.Remove(command);
        }

        /// <summary>
        /// Возвращает команду с заданным индексом
        /// </summary>
        public Command this[int index]
        {
            get { return this.List[index] as Command; }
        }

        /// <summary>
        /// Избавляется от дублирующихся команд в коллекции и сортирует коллекцию по Priority
        /// </summary>
        public void RemoveDublicatesAndSort()
        {
            // Walks backwards so RemoveAt does not shift the items still to be visited; index 0 is
            // never checked because nothing precedes it. For [A, B, A] the later A at index 2 is
            // found at index 0 and dropped, keeping the first occurrence.
            for (int i = this.InnerList.Count - 1; i > 0; i--)
            {
                int index = this.InnerList.IndexOf(this.InnerList[i], 0, i);
                if (index != -1)
                    this.InnerList.RemoveAt(i);
            }
            // ArrayList.Sort is not stable, so commands with equal Priority may end up in any
            // relative order.
            this.InnerList.Sort(this);
        }

        /// <summary>
        /// Удаляет из списка команд команды, относящиеся к заданному приложению
        /// </summary>
        /// <param name="application">Приложение, команды которого нужно удалить из списка</param>
        public void RemoveCommands(CommandApplication application)
        {
            // The index is stepped back after each removal so the element that slid into slot i is
            // examined too.
            for (int i = 0; i < this.InnerList.Count; i++)
            {
                // Every element is assumed to be a Command, which OnValidate and the constructor
                // guarantee.
                if ((this.InnerList[i] as Command).Application == application)
                    this.InnerList.RemoveAt(i--);
            }
        }

        /// <summary>
        /// Возвращает список команд в виде массива
        /// </summary>
        /// <returns>Массив команд</returns>
        public Command[] ToArray()
        {
            return this.InnerList.ToArray(typeof(Command)) as Command[];
        }

        #region Статические методы

        /// <summary>
        /// Возвращает команды, которые есть в обоих коллекциях
        /// </summary>
        /// <param name="c1">Первая коллекция</param>
        /// <param name="c2">Вторая коллекция</param>
        /// <returns>Пересечение обоих коллекций</returns>
        public static CommandCollection Intersect(CommandCollection c1, CommandCollection c2)
        {
            // A missing side is treated as "no restriction": the other collection is returned as
            // the same instance, not a copy, and null comes back only when both are null.
            if (c1 == null && c2 == null)
                return null;
            else if (c1 == null)
                return c2;
            else if (c2 == null)
                return c1;

            CommandCollection result = new CommandCollection();
            foreach (Command command in c1)
                if (c2.Contains(command))
                    result.Add(command, c1.IsEnabled(command) && c2.IsEnabled(command));

            return result;
        }

        #endregion

        #region IComparer

        int IComparer.Compare(object x, object y)
        {
            Command cx = x as Command;
            Command cy = y as Command;
            // Non-Command items compare equal so the sort does not throw on them.
            if (cx == null || cy == null)
                return 0;
            return cx.Priority.CompareTo(cy.Priority);
        }

        #endregion
    }
}
