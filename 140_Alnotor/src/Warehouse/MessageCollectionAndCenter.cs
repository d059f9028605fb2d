/*
 * Keeps incoming messages in memory and ties them to the outgoing queue and the storage service.
 * MessageCollection is a CollectionBase limited to Message objects with unique Id values,
 * serialized through the "_items" and "_count" keys. MessageCenter is a static hub. Its static
 * constructor creates the serializer, clears the inbox whenever the current user changes, and
 * starts a thread that waits for the application and then updates and sends the outbox.
 * AddNewMessages merges delivered batches into the inbox, acknowledges their Ids, trims old read
 * messages and shows unread ones. GetFirstNotReaded, GetInboxMessages and the trimming lock the
 * inbox object.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SQLite;
using System.Drawing;

using MessageType = System.UInt32;

using Alnotor.CompactForms;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

using WarehouseMessage = Alnotor.Warehouse.Message;
using System.Collections.Generic;
using Alnotor.Warehouse.Compact;
using System.Threading;

namespace Alnotor.Warehouse
{
  
  /// <summary>
  /// Коллекция сообщений.
  /// </summary>
  [EntityType(EntityTypeCode.Collection)]
  public class MessageCollection : System.Collections.CollectionBase, System.Runtime.Serialization.ISerializable
  {
    /// <summary>
    /// Конструктор коллекции сообщений.
    /// </summary>
    public MessageCollection()
    {
    }
    /// <summary>
    /// Every element is type-checked through OnValidate before anything is added. AddRange on
    /// InnerList skips OnInsert, though, so the Id uniqueness check does not run on this path.
    /// </summary>
    public MessageCollection(System.Collections.ICollection collection)
    {
      if (collection == null)
        throw new ArgumentNullException("collection");

      foreach (object obj in collection)
        OnValidate(obj);

      this.InnerList.AddRange(collection);
    }
    /// <summary>
    /// Reads back the "_items" array written by GetObjectData and installs it as a new ArrayList
    /// through reflection into CollectionBase's private field named list, which this relies on
    /// existing.
    /// </summary>
    private MessageCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			Array addTo = info.GetValue("_items", typeof(object)) as Array;
			int savedCnt = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
			typeof(System.Collections.CollectionBase).GetField("list", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(this, new ArrayList(addTo));
		}

		/// <summary>
		/// Writes the two keys the private deserialization constructor reads; "_count" is the item
		/// count at save time.
		/// </summary>
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue("_items", InnerList.ToArray());
			info.AddValue("_count", InnerList.Count);
		}
    /// <summary>
    /// Индексатор. Обеспечивает получение сообщения по индексу в коллекции.
    /// </summary>
    public WarehouseMessage this[int index]
    {
      get
      {
        // The cast cannot yield a mismatched type here, because OnValidate admits only Message
        // instances.
        return List[index] as Message;
      }
    }
    /// <summary>
    /// Добавление сообщения в коллекцию.
    /// </summary>
    /// <param name="m">Сообщение.</param>
    /// <returns></returns>
    public int Add(WarehouseMessage m)
    {
      // List.Add runs OnValidate and OnInsert, so a null, a wrong type or a duplicate Id throws
      // ArgumentException, and the index of the new item is returned on success.
      return List.Add(m);
    }
    public void Remove(WarehouseMessage m)
    {
      List.Remove(m);
    }
    /// <summary>
    /// CollectionBase calls OnInsert before the item is stored, so FindById only sees existing
    /// items; throwing here cancels the insertion.
    /// </summary>
    protected override void OnInsert(int index, object value)
    {
      base.OnInsert(index, value);
      WarehouseMessage mess = value as Message;
      if (FindById(mess.Id) != null)
        throw new ArgumentException("MessageCollection already contains element with Id = " + mess.Id.ToString() + ".");
    }

    /// <summary>
    /// CollectionBase calls this for inserts, removals and replacements, so Remove with a null or
    /// foreign object also throws.
    /// </summary>
    protected override void OnValidate(object element)
    {
      if ((element == null) || (!typeof(WarehouseMessage).IsAssignableFrom(element.GetType())))
        throw new ArgumentException(GetType().ToString() + " cannot contain '" + ((element == null) ? "<null>" : element.ToString()) + "'. It can only contain objects of " + typeof(WarehouseMessage).FullName + " type");
      base.OnValidate(element);
    }

    /// <summary>
    /// Поиск сообщения по его идентификатору.
    /// </summary>
    /// <param name="id">Идентификатор сообщения.</param>
    /// <returns></returns>
    public WarehouseMessage FindById(string id)
    {
			// Linear scan in insertion order using ordinal string equality; the first match wins,
			// and an empty collection returns null without iterating.
			if(Count == 0)
				return null;

			foreach (WarehouseMessage m in this)
			{
				if (m.Id == id)
					return m;
			}
			return null;
    }
  }
  
  /// <summary>
  /// Центр оповещений.
  /// </summary>
  [EntityType(EntityTypeCode.Static)]
  [EntityBind("Alnotor.Warehouse.MessageCenter")]
  [Summary("Справочник активных сообщений", "")]
  public static class MessageCenter
  {
  	/// <summary>
  	/// Входящие
  	/// </summary>
    private static MessageCollection _inbox = new MessageCollection();
  	/// <summary>
  	/// Set by ShowMessagesWindow and reset through the internal setter, so only one messages form
  	/// is opened at a time.
  	/// </summary>
  	private static bool _fMessagesViewFormShown = false;
  	/// <summary>
  	/// Форма уже открыта. Нельзя открыть дважды.
  	/// </summary>
  	public static bool MessagesViewFormShown
  	{
  		get
  		{
  			return _fMessagesViewFormShown;
  		}
			internal set
			{
				_fMessagesViewFormShown = value;
			}
  	}
    /// <summary>
    /// Конструктор класса.
    /// </summary>
    static MessageCenter()
    {
      // Subscribing here means the inbox is cleared on every user change from the first use of
      // MessageCenter onward.
      Serializer = new XmlSerializer();
			MainApp.CurrentUserChanged +=new EventHandler(MainApp_CurrentUserChanged);

			// Polls every 100 ms until MainApp.CurrentApp is set, then calls MessageOutbox.Update
			// before MessageOutbox.Send, once per process.
			new Thread(() =>
				{
					while (MainApp.CurrentApp == null)
					{
						System.Threading.Thread.Sleep(100);
					}
					MessageOutbox.Update();
					MessageOutbox.Send();
				}).Start();
    }

  	/// <summary>
  	/// Clearing under the lock keeps a concurrent AddNewMessages or GetInboxMessages from seeing a
  	/// half-cleared list.
  	/// </summary>
  	private static void MainApp_CurrentUserChanged(object sender, EventArgs e)
  	{
			lock (_inbox)
			{
				_inbox.Clear();
			}
  	}
  	
  	private static Image messageImage;

  	/// <summary>
  	/// Картинка для сообщений, загружается при первом обращении
  	/// </summary>
  	public static Image MessageImage
  	{
  		get
  		{
  			if (messageImage == null)
  			{
  				string loadError;
  				// The load error is ignored; if LoadImage returns null, the next access tries
  				// again.
  				messageImage = ImageCache.Loader.LoadImage("stream:Images.envelope.png", out loadError);
  			}
  			return messageImage;
  		}
  	}

    /// <summary>
    /// Входящие сообщения.
    /// </summary>
    [Obsolete("Используйте Inbox")]
  	public static MessageCollection Messages
    {
      get
      {
        return _inbox;
      }
    }
  	
  	/// <summary>
  	/// Returns the live shared collection, the same instance as Messages, not a copy;
  	/// GetInboxMessages returns a copy.
  	/// </summary>
  	public static MessageCollection Inbox
    {
      get
      {
        return _inbox;
      }
    }
  	public static MessageCollection Outbox
    {
      get
      {
        return MessageOutbox.Outbox;
      }
    }
    /// <summary>
    /// Создание нового сообщения.
    /// </summary>
    /// <param name="strText">Текст сообщения.</param>
    /// <param name="strAppointment">Получатель.</param>
    /// <param name="fIsError">Сообщение об ошибке.</param>
    /// <param name="nTtl">Время жизни сообщения.</param>
    /// <returns>Сообщение</returns>
    public static WarehouseMessage CreateNewMessage(string strText, string strAppointment, bool fIsError, int nTtl)
    {
    	// Builds the message but does not send it. nTtl is in seconds, so 3600 gives a one-hour
    	// Ttl, and Sender comes from MainApp.CurrentUser.Id.
    	WarehouseMessage m = new WarehouseMessage();
    	m.Id = Guid.NewGuid().ToString();
    	m.Text = strText;
    	m.Sender = MainApp.CurrentUser.Id;
    	m.IsError = fIsError;
    	m.Appointment = strAppointment;
    	m.SendingTime = DateTime.Now;
    	m.Ttl = TimeSpan.FromSeconds(nTtl);
			return m;
    }
    /// <summary>
    /// Отправка сообщения.
    /// </summary>
    /// <param name="message">Сообщение.</param>
    /// <returns>Id сообщения</returns>
    public static string Send(Message message)
    {
    	// Returns the message Id only when MessageOutbox.Send reports success, otherwise null.
    	if (MessageOutbox.Send(message))
    	{
    		return message.Id;
    	}
    	return null;
    }
    
    /// <summary>
    /// Отправка сообщения.
    /// </summary>
    /// <param name="strText">Текст сообщения.</param>
    /// <param name="strAppointment">Получатель.</param>
    /// <param name="fIsError">Сообщение об ошибке.</param>
    /// <param name="nTtl">Время жизни сообщения.</param>
    /// <returns>Id сообщения</returns>
    public static string Send(string strText, string strAppointment, bool fIsError, int nTtl)
    {
    	// Same construction as CreateNewMessage, followed by an immediate send.
    	WarehouseMessage m = new WarehouseMessage();
    	m.Id = Guid.NewGuid().ToString();
    	m.Text = strText;
    	m.Sender = MainApp.CurrentUser.Id;
    	m.IsError = fIsError;
    	m.Appointment = strAppointment;
    	m.SendingTime = DateTime.Now;
    	m.Ttl = TimeSpan.FromSeconds(nTtl);
    	if (MessageOutbox.Send(m))
    	{
    		return m.Id;
    	}
    	return null;
    }
    
    public static void AddNewMessages(MessageCollection msgs)
    {
    	if(msgs == null  || msgs.Count == 0)
    		return;
    	
      // For example, with a batch of three where one Id is already in the inbox, all three Ids are
      // acknowledged, two messages are added and needClear becomes true.
      List<string> fixedIds = new List<string>();
      bool needClear = false;
  		foreach (WarehouseMessage msg in msgs)
  		{
  			fixedIds.Add(msg.Id);
	      lock (_inbox)
				{
	      	// A duplicate is skipped after its Id was already recorded in fixedIds, so it is still
	      	// reported as delivered.
	      	if(_inbox.FindById(msg.Id) != null)
	      		continue;
				  _inbox.Add(msg);
				}
	      needClear = true;
  		}
			if(fixedIds.Count > 0)
			{
				try
				{
  	  		// Exceptions from the storage service are swallowed, so a failed acknowledgement does
  	  		// not stop the messages from being kept and shown.
  	  		MainApp.DataStorageService.MessagesDelivered(fixedIds);
				}
				catch
				{
				}
			}
			if(needClear)
  		  Clear();
  		// Queued through FormStack.BeginInvoke rather than called directly; it is queued for every
  		// non-empty batch, even when no message was new.
  		FormStack.BeginInvoke(new ThreadStart(Alnotor.Warehouse.Compact.MessageWindow.ShowNotReadedMessages));
			if(Delivered != null)
				Delivered(null, EventArgs.Empty);
    }
    
  	/// <summary>
  	/// Raised with a null sender after each non-empty batch passed to AddNewMessages.
  	/// </summary>
  	public static event EventHandler	Delivered;
  	
    /// <summary>
    /// Получение первого непрочитанного сообщения.
    /// </summary>
    /// <returns>Сообщение.</returns>
    public static WarehouseMessage GetFirstNotReaded()
    {
    	// Returns the oldest unread message in insertion order, or null when all are read or the
    	// inbox is empty.
    	lock(_inbox)
    	{
    		foreach(WarehouseMessage m in _inbox)
    		{
    			if(!m.Readed)
    			{
    				return m;
    			}
    		}
    	}
      return null;
    }
    
    /// <summary>
    /// Отметить сообщение как прочитанное
    /// </summary>
    /// <param name="m"></param>
    public static void MessageReaded(WarehouseMessage m)
    {
      // The flag is set locally before storage is notified; a storage failure is swallowed and the
      // message stays read in memory.
      m.Readed = true;
      try
      {
      	Alnotor.Warehouse.Compact.MainApp.DataStorageService.MessageReaded(m);
      }
      catch
      {
      }
    }
  	/// <summary>
  	/// Список входящих сообщений для выбранного адресата
  	/// </summary>
  	/// <returns></returns>
  	public static MessageCollection GetInboxMessages()
    {
      // Trims first, then copies under the lock; the returned collection is new, but its Message
      // objects are the same instances as in the inbox.
      Clear();
      MessageCollection msgs = new MessageCollection();
    	lock(_inbox)
    	{
    		foreach(WarehouseMessage m in _inbox)
    		{
    			msgs.Add(m);
    		}
    	}
    	return msgs;
    }

    /// <summary>
    /// Очистка списка сообщений.
    /// </summary>
    private static void Clear()
    {
      // No-op at 50 messages or fewer; the count is checked again under the lock.
      if (_inbox.Count <= 50)
        return;

  		lock(_inbox)
    	{
	      // проходим от старых к новым и удаляем прочитанные, пока список больше лимита
	      int i = 0;
	      // Unread messages are never removed, so the inbox can stay above 50. For example, with
	      // 55 messages where the first three are read, the fourth unread and the next two read,
	      // the loop removes five and keeps the unread one.
	      while (i < _inbox.Count && _inbox.Count > 50)
	      {
	        if (_inbox[i].Readed == true)
	        {
	          // i is not advanced after a removal because the next message shifts into position i.
	          _inbox.RemoveAt(i);
	        }
	        else
	        {
	          i++;
	        }
	      }
    	}
    }
    
    public static void ShowMessagesWindow()
    {
    	if(_fMessagesViewFormShown) // Если форма уже показана, то показать заново нельзя
    		return;
			FormStack.Show(typeof(Compact.MessagesViewForm));
			// Set only after FormStack.Show returns; the form side resets it through the internal
			// setter.
			_fMessagesViewFormShown = true;
    }

    #region - Поля -
    /// <summary>
    /// Created in the static constructor; nothing in this class uses it beyond that assignment.
    /// </summary>
    public static XmlSerializer Serializer;
  	#endregion
  }

}
