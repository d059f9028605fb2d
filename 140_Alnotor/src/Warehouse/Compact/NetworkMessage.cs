using System;
using System.Collections.Generic;
using System.Text;

namespace Alnotor.Warehouse.Compact
{
  /// <summary>
  /// Типы сообщений в сетевом интерфейсе
  /// </summary>
  public enum MessageId
  {
    /// <summary>
    /// Установить данные в процессе
    /// </summary>
    SetSessionValueProperty,
  }

  /// <summary>
  /// <para>Представляет одно сетевое сообщение</para>
  /// </summary>
  public class NetworkMessage
  {
    /// <summary>
    /// Id сообщения
    /// </summary>
    private MessageId _id;
    /// <summary>
    /// Флаги сообщения
    /// </summary>
    private uint _flags;
    /// <summary>
    /// Значения сообщения
    /// </summary>
    private object[] _saValues;

    /// <summary>
    /// Id сообщения
    /// </summary>
    public MessageId Id
    {
      get
      {
        return _id;
      }
      set
      {
        _id = value;
      }
    }
    /// <summary>
    /// Вернуть Id сообщения в виде байтов
    /// </summary>
    public byte[] IdBytes
    {
      get
      {
        // The id is written as a 4-byte uint in machine byte order. Create reads it back with
        // ToInt32 at the same position.
        return BitConverter.GetBytes((uint)Id);
      }
    }

    /// <summary>
    /// Флаги сообщения
    /// </summary>
    public uint Flags
    {
      get
      {
        return _flags;
      }
      set
      {
        _flags = value;
      }
    }
    /// <summary>
    /// Вернуть Флаги сообщения в виде байтов
    /// </summary>
    public byte[] FlagsBytes
    {
      get
      {
        return BitConverter.GetBytes(Flags);
      }
    }
    /// <summary>
    /// Значения сообщения
    /// </summary>
    public object[] Params
    {
      get
      {
        return _saValues;
      }
      set
      {
        _saValues = value;
      }
    }
    /// <summary>
    /// Длина легкого сообщения
    /// </summary>
    public int Length
    {
      get
      {
        // This is filled in only by Create, as the count of bytes consumed: 8 plus the string byte
        // count. For example, a 10-byte string gives Length 18.
        return _nLength;
      }
      set
      {
        _nLength = value;
      }
    }
    /// <summary>
    /// Длина легкого сообщения
    /// </summary>
    private int _nLength = 0;

    #region Конструкторы
    /// <summary>
    /// Создает новый экземпляр сообщения
    /// </summary>
    public NetworkMessage()
    {
    }

    /// <summary>
    /// Создается объект класса <see cref="NetworkMessage"/> и загружается из представления байтов
    /// </summary>
    /// <param name="bBuffer">Буфер</param>
    /// <param name="nStartIndex">Начальная строка, стартовый индекс буфера</param>
    /// <returns>Создать объект класса <see cref="NetworkMessage"/></returns>
    public static NetworkMessage Create(byte[] bBuffer, int nStartIndex)
    {
      try
      {
        // Объект класса для записи массива
        NetworkMessage nmLightMessage = new NetworkMessage();
        // Текущий индекс массива
        int nCurrentIndex = nStartIndex;

        // Id сообщения
        nmLightMessage.Id = (MessageId)BitConverter.ToInt32(bBuffer, nCurrentIndex);
        // The layout is the id (4 bytes), then the string byte length (4 bytes), then UTF-16 text.
        // Flags are not part of it.
        nCurrentIndex += sizeof(Int32);

        // записанная строка
        // Запись параметров и их запись в очередь
        int strLenght = BitConverter.ToInt32(bBuffer, nCurrentIndex);
        nCurrentIndex += sizeof(Int32);
        // Выборка строки
        string strData = Encoding.Unicode.GetString(bBuffer, nCurrentIndex, strLenght);
        // The length counts bytes, not characters, matching saMessage.Length written on the save
        // side.
        nCurrentIndex += strLenght;
        // Перечет количества записанных байтов в массив
        nmLightMessage.Length = nCurrentIndex - nStartIndex;

        // Запись параметров и их запись в очередь
        int nStatIndex = 0;
        List<object> list = new List<object>();
        // Every parameter ends with '\0'. Text after the last terminator is dropped, and empty
        // text gives zero parameters.
        int nStopIndex = strData.IndexOf('\0');
        while(nStopIndex != -1)
        {
          string strValue = strData.Substring(nStatIndex, nStopIndex - nStatIndex);
          object obValue = DataExchanging.LoadObjectFromString(strValue);
          list.Add(obValue);

          nStatIndex = nStopIndex + 1;
          nStopIndex = strData.IndexOf('\0', nStatIndex);
        }
        nmLightMessage.Params = list.ToArray();


        return nmLightMessage;
      }
      catch (Exception ex)
      {
        Log.Write(ex);
        // Any malformed or short buffer gives null instead of an exception, so callers must check
        // for it.
        return null;
      }
    }
    /// <summary>
    /// Базовый конструктор
    /// </summary>
    /// <param name="msgId">Id сообщения</param>
    /// <param name="objParams">Параметры сообщения</param>
    public NetworkMessage(MessageId msgId, object[] objParams)
    {
      Id = msgId;
      Params = objParams;
    }
    #endregion

    /// <summary>
    /// Сохраняет объект в представление байтов
    /// </summary>
    /// <returns>Байты объекта</returns>
    public byte[] SaveToBytesArray()
    {
      // Список байтов в сообщении
      List<byte> byMessage = new List<byte>();

      // Id сообщения
      byMessage.AddRange(IdBytes);

      // Запись параметров 
      string strParamsToSend = "";
      // Params must not be null here. A parameter whose text contains '\0' would split into
      // several parameters when read back.
      foreach (object item in Params)
      {
        String strValue = DataExchanging.SaveObjectToString(item);
        strParamsToSend = strParamsToSend + strValue + '\0';
      }
      // Encoding.Unicode is UTF-16 little-endian, 2 bytes per code unit. For example, "ab\0"
      // becomes 6 bytes.
      byte[] saMessage = Encoding.Unicode.GetBytes(strParamsToSend);

      // Данные строка
      byMessage.AddRange(BitConverter.GetBytes(saMessage.Length));
      byMessage.AddRange(saMessage);

      return byMessage.ToArray();
    }
  } // Класс
}
