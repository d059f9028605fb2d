#region

using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Alnotor.CompactForms;
using Alnotor.DataCollection.Xml;

#endregion

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Хранит описание клавиши и действия для нее
    /// </summary>
    public class KeyToAction
    {
        /// <summary>
        /// Создает новый экземпляр <see cref="KeyToAction"/>
        /// </summary>
        public KeyToAction()
        {
        }

        public Keys Key
        {
            get { return key; }
            set { key = value; }
        }

        public Keys Modifiers
        {
            get { return modifiers; }
            set { modifiers = value; }
        }

        public string Action
        {
            get { return action; }
            set { action = value; }
        }

        public string Barcode
        {
            get { return barcode;  }
            set { barcode = value;  }
        }

        [Obsolete]
        public string Condition
        {
            get { return condition; }
            set { condition = value; }
        }

        /// <summary>
        /// Enabled is the serialized name for the same value held by Condition; setting either
        /// changes both.
        /// </summary>
        [XmlSerializable(XmlSerializationType.Element)]
        public string Enabled
        {
            get { return this.Condition; }
            set { this.Condition = value; }
        }

        public string Visible { get; set; }

        public string Alias { get; set; }

        public string Icon { get; set; }

        public KeyToActionViewType ViewType { get; set; }

        public Color ForeColor { get; set; }

        private Keys key;

        private Keys modifiers;

        private string action;
        /// <summary>
        /// Barcode and condition start as empty strings, not null; the action has no default and
        /// starts as null.
        /// </summary>
        private string barcode = string.Empty;
        private string condition = string.Empty;
    }

    /// <summary>
    /// Коллекция элементов <see cref="KeyToAction"/>
    /// </summary>
    public class KeyToActionCollection : CollectionBase
    {
        /// <summary>
        /// Создает новый экземпляр <see cref="KeyToActionCollection"/>
        /// </summary>
        public KeyToActionCollection()
        {
        }

        #region CollectionBase

        protected override void OnInsert(int index, object value)
        {
            // Duplicate entries are refused on every insert, both Add and Insert; the check uses
            // the list's equality, which for this class is reference equality, so two separate
            // entries with the same key are still allowed.
            if (List.Contains(value)) {
                throw new ArgumentException(GetType() + " cannot contain dublicates.");
            }
            base.OnInsert(index, value);
        }

        /// <summary>
        /// Добавляет элемент в коллекцию
        /// </summary>
        /// <param name="keyToAction">Вставляемый элемент</param>
        /// <returns>Индекс вставленного элемента</returns>
        public int Add(KeyToAction keyToAction)
        {
            return List.Add(keyToAction);
        }

        /// <summary>
        /// Вставляет элемент в коллекцию по указанному индексу
        /// </summary>
        /// <param name="index">Индекс, по которому необходимо вставить элемент</param>
        /// <param name="keyToAction">Вставляемый элемент</param>
        public void Insert(int index, KeyToAction keyToAction)
        {
            List.Insert(index, keyToAction);
        }

        /// <summary>
        /// Возвращает индекс элемента в коллекции
        /// </summary>
        /// <param name="keyToAction">Искомый элемент</param>
        /// <returns>Найденный индекс</returns>
        public int IndexOf(KeyToAction keyToAction)
        {
            return List.IndexOf(keyToAction);
        }

        /// <summary>
        /// Проверяет, содержится ли указанный элемент в коллекции
        /// </summary>
        /// <param name="keyToAction">Искомый элемент</param>
        /// <returns>
        /// Возвращает true, если указанный элемент содержится в 
        /// коллекции;, иначе - false
        /// </returns>
        public bool Contains(KeyToAction keyToAction)
        {
            return List.Contains(keyToAction);
        }

        /// <summary>
        /// Удаляет указанный элемент из коллекции
        /// </summary>
        /// <param name="keyToAction">Удаляемый элемент</param>
        public void Remove(KeyToAction keyToAction)
        {
            List.Remove(keyToAction);
        }

        /// <summary>
        /// Возвращает элемент коллекции по указанному индексу
        /// </summary>
        public KeyToAction this[int index]
        {
            // An item that is not a KeyToAction is returned as null instead of throwing.
            get { return List[index] as KeyToAction; }
        }

        #endregion

        /// <summary>
        /// Ищет первый элемент, содержащий указанную клавишу
        /// </summary>
        /// <param name="key">Клавиша</param>
        /// <returns>
        /// Первый элемент коллекции, содержащий клавишу или null, 
        /// если такой элемент не найден
        /// </returns>
        public KeyToAction FindByKey(Keys key)
        {
            // An empty collection returns null without walking the list.
            if (Count == 0) {
                return null;
            }

            // Only the key is compared; modifiers are ignored, so the first entry with that key is
            // returned whatever its modifiers are.
            foreach (KeyToAction kta in this) {
                if (kta.Key == key) {
                    return kta;
                }
            }
            return null;
        }
    }
}
