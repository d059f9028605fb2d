// The class Message, moved here from MessageCollectionAndCenter.cs: the model (Alnotor.Warehouse.Com) compiles it with 055's
// MessageCollection and MessageCenter (MessageCollectionAndCenter.cs keeps 140's copies of those two).
using System;
using System.Runtime.Serialization;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
  /// <summary>
  /// Сообщение. Отправляется одним пользователем ТСД и может быть получено другим пользователем ТСД.
  /// </summary>
  [EntityType(EntityTypeCode.Regular)]
  [LocalizedName("Message", "")]
  [EntityBind("Alnotor.Warehouse.Message")]
  public class Message : Expandable
  {
    /// <summary>
    /// Конструктор сообщения.
    /// </summary>
    public Message()
    {
    }

    /// <summary>
    /// Идентификатор сообщения.
    /// </summary>
    public string Id
    {
      get
      {
        return id;
      }
      set
      {
        id = value;
      }
    }
    

    /// <summary>
    /// Получатель. Может быть идентификатором пользователя, а может быть любым другим описанием. Данное свойство влияет только на поиск (фильтрацию) того, может пользователь увидеть сообщение или нет.
    /// </summary>
    public string Appointment
    {
      get
      {
        return _strRecipient;
      }
      set
      {
        _strRecipient = value;
      }
    }
    private string _strRecipient;
    /// <summary>
    /// Отправитель.
    /// </summary>
    public string Sender
    {
      get
      {
        return sender;
      }
      set
      {
        sender = value;
      }
    }
    /// <summary>
    /// Текст сообщения.
    /// </summary>
    public string Text
    {
      get
      {
        return text;
      }
      set
      {
        text = value;
      }
    }
    /// <summary>
    /// Является ли сообщением об ошибке.
    /// </summary>
    public bool IsError
    {
      get
      {
        return isError;
      }
      set
      {
        isError = value;
      }
    }
    /// <summary>
    /// Время отправки сообщения.
    /// </summary>
    public DateTime SendingTime
    {
      get
      {
        return sendingTime;
      }
      set
      {
        sendingTime = value;
      }
    }
    /// <summary>
    /// Прочитано ли уже сообщение.
    /// </summary>
    public bool Readed
    {
      get
      {
        return readed;
      }
      set
      {
        readed = value;
      }
    }
    /// <summary>
    /// Время жизни сообщения.
    /// </summary>
    public TimeSpan Ttl
    {
      get
      {
        return _tsTtl;
      }
      set
      {
        _tsTtl = value;
      }
    }
    #region - Поля -
    private string id;
    private string sender = "";
    private string text = "";
    private bool isError;
    private DateTime sendingTime = DateTime.MinValue;
    private bool readed;
    /// <summary>
    /// Default lifetime is 7 days. CreateNewMessage overwrites it with the nTtl seconds passed in.
    /// </summary>
    private TimeSpan _tsTtl = new TimeSpan(7, 0, 0, 0, 0); // 7 дней 
    #endregion
  }
}
