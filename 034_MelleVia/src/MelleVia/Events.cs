using System;
using System.IO;
using System.Runtime.InteropServices;

namespace MelleVia
{
  #region Обработчики событий

  /// <summary>
  ///   Представляет метод, который обрабатывает событие, воз      никающее при получении нового массива RfidTag.
  /// </summary>
  /// <param name="sender">Источник события.</param>
  /// <param name="e">Объект RfidReadEventArgs, содержащий данные события.</param>
  /// <remarks>
  ///   При сниффинге (режим RfidQueryMode.Sniffing) данное событие  возникает
  ///   каждый раз при получении нового массива RfidTag. Эти данные  необходимо обработать
  ///   как можно скорее, после чего следует вернуться из обработчика события
  ///   возможно даже без задержек (Thread.Sleep), для   не падения чувствительности
  ///   сниффера.
  /// </remarks>
  [ComVisible(true)]
  public delegate void RfidReadEventHandler(RfidReader sender,
                                  RfidReadEventArgs e);

  /// <summary>
  ///   Представляет метод, который обрабатывает событие, возникающее
  ///   при получении ошибки в объекте RfidReader (например, неудачная попытка
  ///   подключения или потеря соединения).
  /// </summary>
  /// <param name="sender">Источник события.</param>
  /// <param name="e">Объект ErrorEventArgs, содержащий данные события.</param>
  [ComVisible(true)]
  public delegate void RfidErrorEventHandler(RfidReader sender,
                                   ErrorEventArgs e);

  /// <summary>
  ///   Представляет метод, который обрабатывает событие, возникающее
  ///   при входе нового тега в зону видимости ридера
  /// </summary>
  /// <param name="sender">Источник события.</param>
  /// <param name="e">Объект RfidTagAppearedEventArgs, содержащий данные события.</param>
  /// <remarks>
  ///   Данное   событие  возникает каждый раз при входе  нового тега в зону видимости
  ///   ридер.
  /// </remarks>
  [ComVisible(true)]
  public delegate void RfidTagAppearedEventHandler(RfidReader sender,
                                         RfidTagAppearedEventArgs e);

  /// <summary>
  ///   Представляет метод, который обрабатывает событие, возникающее
  ///   при выходе тега из зоны видимости ридера.
  /// </summary>
  /// <param name="sender">Источник события.</param>
  /// <param name="e">Объект RfidTagDisappearedEventArgs, содержащий данные события.</param>
  /// <remarks>
  ///   Данное   событие  возникает каждый раз при выходе тега из зоны видимости ридера
  /// </remarks>
  [ComVisible(true)]
  public delegate void RfidTagDisappearedEventHandler(RfidReader sender,
                                            RfidTagDisappearedEventArgs e);

  /// <summary>
  ///   Представляет метод, который обрабатывает событие, возникающее
  ///   при нажатии одной из кнопок ридера (например с внешней кнопкой).
  /// </summary>
  /// <param name="sender">Источник события.</param>
  /// <param name="e">Объект RfidButtonEventArgs, содержащий данные события.</param>
  /// <remarks>
  ///   Данное событие возникает каждый раз при нажатии одной из кнопок ридера.
  ///   Ридеры действительно могут иметь несколько кнопок, и сканер штрихкодов -
  ///   это так же кнопка, поэтому событие для одного нажатия может возникать до
  ///   2х раз, так как у кнопки допустимо звание два состояния Pressed и Released.
  /// </remarks>

  [ComVisible(true)]
  public delegate void RfidButtonEventHandler(RfidReader sender,
                                    RfidButtonEventArgs e);

  /// <summary>
  ///   Represents the method that handles the event when some tags has changed.
  /// </summary>
  /// <param name="sender">The object which sends the event.</param>
  /// <param name="e">Object that contains the data about event.</param>
  [ComVisible(true)]
  public delegate void RfidTagChangedEventHandler(RfidReader sender,
                                            RfidTagChangedEventArgs e);

  /// <summary>
  /// Represents the method that handles the event when lookup tags automatic operation is stopped.
  /// </summary>
  /// <param name="sender"> The object wich sends the event. </param>
  /// <param name="e"> Object that contains the data about event. </param>
  [ComVisible(true)]
  public delegate void LookupTagsEndedEventHandler(RfidReader sender, LookupTagsEndedEventArgs e);

  #endregion

  #region Аргументы событий

  /// <summary>
  ///   Содержит данные связанные с событием нового массива RfidTag, получение
  ///   которого является внутренним событием ридера
  /// </summary>
  /// <seealso cref="RfidReader.Tags"/>
  /// <seealso cref="RfidReader.BaseTags"/>
  /// <seealso cref="RfidReader.InventoryFinished"/>
  /// <seealso cref="RfidReader.BaseTag"/>
  /// <seealso cref="RfidReadEventArgs"/>
  public class RfidReadEventArgs
  {

    /// <summary>
    /// Stays null when the parameterless constructor is used. Only the params constructor replaces
    /// null with an empty array.
    /// </summary>
    private  RfidTag[] tags;
    private bool       handled;

    /// <summary>
    ///   Initialize a new instance of the <see cref="RfidReadEventArgs"/> class.
    /// </summary>
    public RfidReadEventArgs()
    { }
    /// <summary>
    ///   Initialize a new instance of the <see cref="RfidReadEventArgs"/> class.
    /// </summary>
    /// <param name="tags">
    ///   Связанный с событием массив тегов.
    /// </param>
    public RfidReadEventArgs(params RfidTag[] tags)
    {
      // A null array becomes an empty one. Otherwise the caller's array is stored as is, so later
      // changes to it show through Tags.
      if (tags == null)
        this.tags = new RfidTag[0];
      else
        this.tags = tags;
    }


    /// <summary>
    ///   Запросите пропуск данного цикла сканирования. Ридер должен его проигнорировать.
    /// </summary>
    /// <remarks>
    ///   Редко, но иногда при сниффинге из-за дерганий массива вместо обеспечения
    ///   стабильности показываемых данных теги будут мигать в зависимости от цикла инвентаризации.
    ///   В таком случае ридер может запросить пропуск цикла (в среднем каждый 15й цикл), что даст
    ///   список тегов более полный и стабильный нежели без данного механизма.
    /// </remarks>
    public bool Skip { get; set; }

 
    
    /// <summary>
    ///   Новый массив тегов.
    /// </summary>
    public RfidTag[] Tags { get { return tags; } }

    /// <summary>
    ///   Does the meaning of event have processed? Indicates if further
    ///   action will be required and this event will propagate further the chain.
    /// </summary>
    public bool Handled { get { return handled; } set { handled = value; } }
  }

  /// <summary>
  ///   Contains the tags that have changed.
  /// </summary>
  public class RfidTagChangedEventArgs
  {
    /// <summary>
    /// Readonly only fixes the reference. The elements of the array can still be replaced through
    /// Tags.
    /// </summary>
    private readonly RfidTag[] tags;
    private bool               handled;

    /// <summary>
    ///   Tags that have changed.
    /// </summary>
    public RfidTag[] Tags
    {
      get { return tags; }
    }

    /// <summary>
    ///   Does the meaning of event have processed? Indicates if further
    ///   action will be required and this event will propagate further the chain.
    /// </summary>
    public bool Handled
    {
      get { return handled; }
      set { handled = value; }
    }
    /// <summary>
    ///   Initialize a new instance of the <see cref="RfidTagChangedEventArgs"/> class.
    /// </summary>
    /// <param name="tags">
    ///   Tags that have changed.
    /// </param>
    public RfidTagChangedEventArgs(params RfidTag[] tags)
    {
      // A null array becomes an empty one, so Tags is never null here. Calling with no arguments
      // also gives an empty array.
      if (tags == null)
      {
        this.tags = new RfidTag[0];
      }
      else
      {
        this.tags = tags;
      }
    }

   
  }

  /// <summary>
  ///   Содержит данные связанные с событием появления нового тега в области видимости
  ///   ридера, получение которого является внутренним событием ридера.
  /// </summary>
  /// <seealso cref="RfidReader.Tags"/>
  /// <seealso cref="RfidReader.BaseTags"/>
  /// <seealso cref="RfidReader.InventoryFinished"/>
  /// <seealso cref="RfidReader.BaseTag"/>
  /// <seealso cref="RfidTagAppearedEventArgs"/>
  public class RfidTagAppearedEventArgs
  {
    private  RfidTag[] tags;
    private bool       handled;

    /// <summary>
    ///  Appeared tags.
    /// </summary>
    public RfidTag[] Tags
    {
      get { return tags; }
    }

    /// <summary>
    ///   Does the meaning of event have processed? Indicates if further
    ///   action will be required and this event will propagate further the chain.
    /// </summary>
    public bool Handled
    {
      get { return handled; }
      set { handled = value; }
    }
    /// <summary>
    ///   Initialize a new instance of the <see cref="RfidTagAppearedEventArgs"/> class.
    /// </summary>
    /// <param name="tags">
    ///  Appeared tags.
    /// </param>
    public RfidTagAppearedEventArgs(params RfidTag[] tags)
    {
      // A null array becomes an empty one. Otherwise the caller's array is kept, not copied.
      if (tags == null)
      {
        this.tags = new RfidTag[0];
      }
      else
      {
        this.tags = tags;
      }
    }
  }

  /// <summary>
  ///   Содержит данные связанные с событием выхода тега из области видимости
  ///   ридера, получение которого является внутренним событием ридера.
  /// </summary>
  /// <seealso cref="RfidReader.Tags"/>
  /// <seealso cref="RfidReader.BaseTags"/>
  /// <seealso cref="RfidReader.InventoryFinished"/>
  /// <seealso cref="RfidReader.BaseTag"/>
  /// <seealso cref="RfidTagDisappearedEventArgs"/>
  public class RfidTagDisappearedEventArgs
  {
    private  RfidTag[] tags;
    private bool       handled;

    /// <summary>
    /// Disappeared tags.
    /// </summary>
    public RfidTag[] Tags
    {
      get { return tags; }
    }

    /// <summary>
    ///   Does the meaning of event have processed? Indicates if further
    ///   action will be required and this event will propagate further the chain.
    /// </summary>
    public bool Handled
    {
      get { return handled; }
      set { handled = value; }
    }
    /// <summary>
    ///   Initialize a new instance of the <see cref="RfidTagDisappearedEventArgs"/> class.
    /// </summary>
    /// <param name="tags">
    /// Disappeared tags.
    /// </param>
    public RfidTagDisappearedEventArgs(params RfidTag[] tags)
    {
      // A null array becomes an empty one. Otherwise the caller's array is kept, not copied.
      if (tags == null)
      {
        this.tags = new RfidTag[0];
      }
      else
      {
        this.tags = tags;
      }
    }
  }

  /// <summary>
  ///   Содержит данные связанные с событием нажатия кнопки ридера, получение
  ///   которого является внутренним событием ридера.
  /// </summary>
  /// <seealso cref="RfidReader.Tags"/>
  /// <seealso cref="RfidReader.BaseTags"/>
  /// <seealso cref="RfidReader.InventoryFinished"/>
  /// <seealso cref="RfidReader.BaseTag"/>
  /// <seealso cref="RfidButtonEventArgs"/>
  public class RfidButtonEventArgs
  {
    /// <summary>
    /// Neither value is checked. ButtonCode is stored exactly as given.
    /// </summary>
    public RfidButtonEventArgs(int buttonCode, ButtonState state)
    {
      ButtonCode = buttonCode;
      State = state;
    }

    /// <summary>
    ///   Код кнопки, начиная с 0.
    /// </summary>
    public int ButtonCode { get; private set; }

    /// <summary>
    ///   Состояние кнопки (переход в нажато или возврат в отжато).
    /// </summary>
    public ButtonState State { get; private set; }
  }

  /// <summary>
  ///   Содержит данные связанные с событием метки на тег
  /// </summary>
  /// <seealso cref="RfidWriteEventArgs"/>
  public class RfidWriteEventArgs
  {
      /// <summary>
      /// Both ids are stored as given. Null or equal values are accepted.
      /// </summary>
      public RfidWriteEventArgs(string oldTagId, string newTagId)
      {
          OldTagId = oldTagId;
          NewTagId = newTagId;
      }

      public string OldTagId { get; private set; }

      public string NewTagId { get; private set; }

      /// <summary>
      /// Starts as false, and only a handler sets it.
      /// </summary>
      public bool Handled { get; set; }
  }

  #endregion
}
