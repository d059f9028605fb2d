using System;
using System.Collections;
using System.Runtime.InteropServices;

using Alnotor.Collections;
using Alnotor.DataCollection;
using System.Runtime.Serialization;
using System.Reflection;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Коллекция операций
    /// </summary>
    [ProgId("Alnotor.Warehouse.OperationCollection")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
    [EntityType(EntityTypeCode.Collection)] //для Парсинга
	public class OperationCollection : ThreadSafeCollection<Operation>
	{
        /// <summary>
        /// Конструктор
        /// </summary>
        public OperationCollection()
		{
		}
        
        /// <summary>
        /// Конструктор
        /// </summary>
        private OperationCollection(SerializationInfo info, StreamingContext context)
        {
            // The deserialization constructor puts the stored items back by replacing the private
            // "list" field of CollectionBase through reflection.
            Array list = info.GetValue("_items", typeof(object)) as Array;
            int _count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
            System.Reflection.FieldInfo fi = typeof (System.Collections.CollectionBase).GetField("list", BindingFlags.Instance | BindingFlags.NonPublic);
            // No duplicate-name check runs here, because OnInsert is bypassed.
            ArrayList items = new ArrayList(list);
            if (items.Count > _count)
                items.RemoveRange(_count, items.Count - _count);
            fi.SetValue(this, items);
        }
        
        //Checking an existence of two Operations with same names
        protected override void OnInsert(int index, Operation obj)
        {
            // The duplicate check runs after base.OnInsert; a name that is already present throws
            // ArgumentException.
            base.OnInsert(index, obj);
            if (FindByName(obj.Name) != null)
                throw new ArgumentException
                    ("OperationCollection already contains element with Name = " + obj.Name + ".");
        }


        /// <summary>
        /// Нахождение операции по имени
        /// </summary>
        /// <param name="name">Имя операции</param>
        /// <returns>Операция если есть и null если нет</returns>
        /// <remarks>Не является потокобезопасным, если используется параллельный доступ нужно создавать отдельную копию коллекции.</remarks>
        public Operation FindByName(string name)
        {
            if (Count == 0)
                return null;
            using (var e = this.GetEnumerator())
            while (e.MoveNext())
            {
                Operation o = e.Current;
                // Names are compared exactly and case-sensitively.
                if (o.Name == name)
                    return o;
            }
            return null;
        }


        /// <summary>
        /// Нахождение операции по unicode-имени
        /// </summary>
        /// <param name="type">Имя операции</param>
        /// <returns>Операция если есть и null если нет</returns>
        /// <remarks>Не является потокобезопасным, если используется параллельный доступ нужно создавать отдельную копию коллекции.</remarks>
        public Operation FindByUni(string uni)
        {
            if (Count == 0)
                return null;
            using (var e = this.GetEnumerator())
            while (e.MoveNext())
            {
                Operation o = e.Current;
                // Uni is compared ordinally and ignoring case, unlike FindByName.
                if (String.Equals(o.Uni, uni, StringComparison.OrdinalIgnoreCase))
                    return o;
            }
            return null;
        }
	}
}
