/*
 * Holds a list that accepts only Container instances and supports ISerializable round-tripping,
 * barcode lookup and a combined hash. Replacing an element is blocked, so the contents change only
 * by adding or removing.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using System.Reflection;
using System.Runtime.Serialization;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	#region class ContainerCollection

	/// <summary>
	/// Коллекция тары
	/// </summary>
	[EntityType(EntityTypeCode.ContainerCollection), LocalizedName("Pallet[]")]
	public class ContainerCollection : CollectionBase, ISerializable
	{
		/// <summary>
		/// Пустой конструктор для сериализации
		/// </summary>
		public ContainerCollection() { }

		/// <summary>
		/// Копирующий конструктор
		/// </summary>
		public ContainerCollection(ICollection collection)
		{
			// Every element is validated before any is added, so a single invalid element throws
			// and leaves the new collection empty.
			if (collection == null)
				throw new ArgumentNullException("collection");

			foreach (object obj in collection)
				OnValidate(obj);

			InnerList.AddRange(collection);
		}

		/// <summary>
		/// Доступ к тучу через индексацию
		/// </summary>
		public Container this[int index]
		{
			get
			{
				return List[index] as Container;
			}
		}

        #region ISerializable Members

        private ContainerCollection(SerializationInfo info, StreamingContext context)
        {
            // Restores the _items array written by GetObjectData by replacing CollectionBase's
            // private list field through reflection. This depends on that field's name in the
            // running framework and bypasses OnValidate.
            Array a = info.GetValue("_items", typeof (object)) as Array;
            var i = (int)Convertion.Convert(info.GetValue("_count", typeof (String)), typeof (int));
            typeof(CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this, new ArrayList(a));
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Items are stored as a plain object array under the same keys that the
            // deserialization constructor reads.
            info.AddValue("_items", InnerList.ToArray());
            info.AddValue("_count", InnerList.Count);
        }

        #endregion

		/// <summary>
		/// Проверка типа
		/// </summary>
		protected override void OnValidate(object element)
		{
			// Null and non-Container elements are rejected, while subclasses of Container pass the
			// IsAssignableFrom check. CollectionBase calls this on adds, inserts and sets.
			if (element == null || !typeof(Container).IsAssignableFrom(element.GetType()))
				throw new ArgumentException(base.GetType() + " cannot contain '" + (element == null ? "<null>" : element.ToString()) + "'. It can only contain objects of " + typeof(Container).FullName + " type");

			base.OnValidate(element);
		}

		/// <summary>
		/// Замена значений в коллекции
		/// </summary>
		protected override void OnSet(int index, object oldValue, object newValue)
		{
			// Any indexed replacement through IList throws, so swapping an element requires Remove
			// followed by Add.
			throw new NotSupportedException();
		}

        /// <summary>
        /// Коллекция тары. Добавление в коллекцию
        /// </summary>
        /// <param name="container">Тара</param>
        /// <returns>количество элементов в коллекции</returns>
        public int Add(Container container)
		{
			// Returns the index at which the container was stored, as IList.Add does.
			return List.Add(container);
		}

		/// <summary>
		/// Индекс элемента в коллекции
		/// </summary>
		[Intellisense(false)]
		public int IndexOf(Container container)
		{
			return List.IndexOf(container);
		}

		/// <summary>
		/// Содержит ли элемент
		/// </summary>
		[Intellisense(false)]
		public bool Contains(Container container)
		{
			return List.Contains(container);
		}

        /// <summary>
        /// Убирает элемент из коллекции
        /// </summary>
        /// <param name="container">Тара</param>
        [Intellisense(false)]
        public void Remove(Container container)
        {
            List.Remove(container);
        }

		public Container FindByBarcode(string barcode)
		{
            if (this.Count == 0)
                return null;

			// A linear scan that returns the first container whose Barcode equals the argument
			// under case-sensitive ordinal comparison; a null argument matches a container whose
			// Barcode is null.
			foreach (Container container in this)
				if (container.Barcode == barcode)
					return container;

			return null;
		}

        public string GetHash()
        {
            HashCodeObjectsCalculator hashCodeCalc = new HashCodeObjectsCalculator();

            foreach (Container container in this)
            {
                // Each container contributes its barcode, UID and type name in collection order.
                // The 64-bit result is returned as a decimal string, which ContainersBook.Version
                // exposes.
                hashCodeCalc.Add(container.Barcode);
                hashCodeCalc.Add(container.UID);
                hashCodeCalc.Add(container.ContainerTypeName);
            }

            return hashCodeCalc.GetHashCodeInt64().ToString();
        }
	}

	#endregion
}
