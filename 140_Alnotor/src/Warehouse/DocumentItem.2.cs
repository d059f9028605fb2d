using System;
using System.Runtime.Serialization;
using Alnotor.DataCollection;
using Alnotor.Warehouse.Compact;
 

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Базовый класс для строк документов, поиска и буфера
	/// </summary>
	[Alnotor.DataCollection.EntityType(EntityTypeCode.DocumentItem)]
	[Intellisense(true)]
	public partial class DocumentItem : IClearable, IFinalizable, IExpandable, ISerializable, IUid
	{
		/// <summary>
		/// Колличество записей в ExtraFields
		/// </summary>
		public const Int32 MaxExtraFieldsCount = 10;

		#region --- Fields ---

		private String uid;
	    private String ssccGhost;

		#endregion

		#region --- ISerializable ---

		/// <summary>
		/// Десериализация
		/// </summary>
		public DocumentItem(SerializationInfo info, StreamingContext context)
		{
			// Only Uid and SSCC are serialized; all other state is restored elsewhere.
			uid = info.GetValue("Uid", typeof(String)) as String;
		    // SSCC is optional in the stream, so a missing entry is ignored and ssccGhost stays
		    // null.
		    try
		    {
                ssccGhost = info.GetValue("SSCC", typeof(String)) as String;
		    }
		    catch
		    {
		    }
		}

		/// <summary>
		/// Сериализация
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Uid", uid);

		    // SSCC is written only when it has a value, which is why deserialization tolerates its
		    // absence.
		    if (!string.IsNullOrEmpty(ssccGhost))
                info.AddValue("SSCC", ssccGhost);
		}

		#endregion

		/// <summary>
		/// ctor
		/// </summary>
		public DocumentItem()
		{
		}

		/// <summary>
		/// Создает ссылку на описание текущего документа
		/// </summary>
		public virtual DocumentType DocumentType
		{
			get
			{
				// The type comes from the active session, not from the line's own document.
				return ActionSession.ActiveSession.DocumentType;
			}
		}
		/// <summary>
		/// Уникальный идентификатор строки
		/// </summary>
        [Intellisense(false)]
		public String Uid
		{
			get { return uid; }
			set { SetProperty(ref uid, value, "Uid"); }
		}
	}
}
