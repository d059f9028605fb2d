#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Alnotor.Core;
using Alnotor.Core.Helpers;
using MelleVia;
using MelleVia.Etc;
using static MelleVia.GS1.Epc;
using MelleVia.Helpers;
using MelleVia.JalsaRia.Common;
using MelleVia.JalsaRia.Devices;

using Microsoft.Win32;

#endregion

// <summary>
// Кастомизация: Для поддержки USB сканеров
// </summary>
[assembly: ReferencedDependentAssemblies("System.Management.dll")]

namespace MelleVia.JalsaRia
{
  /// <summary>
  /// RFID считыватель производителя "JalsaRia"
  /// </summary>
  public class JalsaRiaRfidReader : RfidReader 
  {
    #region Инстанцирование и поддержка в системе RFID.NET
    /// <summary>
    /// Загрузка x86, x64 сборок драйвера
    /// </summary>
    static JalsaRiaRfidReader()
    {
      // Runs once before the first use of the type, so the architecture-specific driver assemblies
      // are loaded before any wrapper is created.
      Alnotor.Core.Helpers.ArchitectureAutoloader.Load();
    }

    /// <summary>
    /// Registers how this driver discovers readers, validates URLs and creates readers from a URL.
    /// </summary>
    private class JalsaRiaReadersSupport: RfidReader.RfidReadersSupport
    {
      /// <summary>
      /// Нахождение подключённых к машине считывателей
      /// </summary>
      /// <param name="readerFound">событие при этом вызывается на каждый найденный считыватель</param>
      /// <returns></returns>
      public override RfidReaderCollection LookupLocalReaders(ReaderFoundEventHandler readerFound)
      {
        var readers = new RfidReaderCollection();

        // The query keeps only ports whose description names the CP210x USB-to-UART bridge, so
        // other serial devices are never probed.
        using (var searcher = new System.Management.ManagementObjectSearcher(WMI_SCOPE, WMI_QUERY))
        using (var collection = searcher.Get())
        {
          foreach (System.Management.ManagementObject obj in collection)
          {
            // Takes the first "COMn" token from the device name, with up to three digits. For
            // example, "CP210x (COM12)" gives "COM12", and Substring(3) gives 12.
            var comName = Regex.Match(obj.GetPropertyValue("Name") as string, @"COM\d{1,3}")?.Value;
            if (!string.IsNullOrEmpty(comName) && int.TryParse(comName.Substring(3), out int comNumber))
            {
              // The probe order matters, because a port that answers to an earlier wrapper is
              // never tried with a later one.
              IReaderWrapper reader_ = null;
              try
              {
                reader_ = new RRU9809USBLWrapper(comNumber);
              }
              catch
              {
                try
                {
                  reader_ = new RRU9816Wrapper(comNumber);
                }
                catch
                {
                  try
                  {
                    reader_ = new KL9005SWrapper(comNumber);
                  }
                  catch
                  {
                    continue;
                  }
                }
              }
              // The protocol is the port name, so the URL carries the port and CreateReader can
              // rebuild it.
              var url = new ReaderUrl()
                        {
                          Model = reader_.Model,
                          Manufacturer = Manufacturer,
                          Protocol = comName
                        };

              if (IsUrlSupported(url))
              {
                // The PNP device ID is kept so that TestDriverVersion can skip the second WMI
                // lookup by port name.
                var PNPDeviceID = obj.GetPropertyValue("PNPDeviceID") as string;
                // The probed wrapper is passed in, so this reader starts already connected.
                var reader = new JalsaRiaRfidReader(url.ToString(), reader_, PNPDeviceID);
                readers.Add(reader);
                if (readerFound != null)
                  readerFound(reader);
              }

            }
          }
        }

        return readers;
      }

      /// <summary>
      /// Приводит строку url к полноценному виду ReaderUrl
      /// </summary>
      /// <remarks>
      /// Не делает связность, а только лишь фиксит синтаксис и назначает значения полям по умолчанию в тех случаях когда это возможно или показывает что считыватель не поддерживается
      /// </remarks>
      /// <param name="url"></param>
      /// <returns></returns>
      public override bool IsUrlSupported(ReaderUrl url)
      {
        // A URL is accepted only when the manufacturer matches case-insensitively and the protocol
        // is "COM" followed by an integer. The model is not checked here.
        int comNumber = 0;
        if (string.Equals(Manufacturer, url.Manufacturer, StringComparison.InvariantCultureIgnoreCase) && url.Protocol.StartsWith("COM", StringComparison.InvariantCultureIgnoreCase) && 
          int.TryParse( url.Protocol.Remove(0, 3), out comNumber ))
          return true;
        return false;
      }

      /// <summary>
      /// Создание считывателя по указанному адресу
      /// </summary>
      public override RfidReader CreateReader(ReaderUrl url)
      {
        // Relies on IsUrlSupported having accepted the URL. Otherwise int.Parse throws on a
        // protocol that is not of the form "COMn".
        var _com = int.Parse(url.Protocol.Remove(0,3));
        // No wrapper is created here, so the reader stays disconnected until Connect opens the
        // port.
        return new JalsaRiaRfidReader(url.ToString(), url.Model, _com, null, null);
      }
    }
    #endregion

    #region Pre-Connect Ridder initialize initialize

    private IReaderWrapper reader;
    private string model;
    /// <summary>
    /// -1 means no port has been assigned.
    /// </summary>
    private int comPortNumber = -1;
    private string _id;
    private string _strPNPDeviceID;
    /// <summary>
    /// Milliseconds between polls. It switches to HUGE_INVENTORY_PERIOD after a failed inventory
    /// and back to the default after a good one.
    /// </summary>
    private int inventaryTimerPeriod = DEFAULT_INVENTORY_PERIOD;
    /// <summary>
    /// A one-shot timer that is re-armed after each poll, so polls never overlap.
    /// </summary>
    private readonly System.Threading.Timer inventaryTimer;
    private bool _isInInventoryState = false;
    private readonly object _inventoryLock = new object();
    private RfidTagCollection _tagsSync = new RfidTagCollection();
    private const string WMI_SCOPE = @"root\CIMV2";
    private const string WMI_QUERY = "SELECT * FROM Win32_PnPEntity WHERE ClassGuid=\"{4d36e978-e325-11ce-bfc1-08002be10318}\" And Description Like '%Silicon Labs CP210x USB to UART Bridge%'";
    /// <summary>
    /// Milliseconds between write or lock retries within the write timeout.
    /// </summary>
    private const int writeTimerPeriod = 50;
    /// <summary>
    /// Drivers older than this version are rejected by TestDriverVersion.
    /// </summary>
    private static readonly Version VERSION_MIN_SUPPORTED = new Version(6, 7, 0, 0);

    private const int DEFAULT_INVENTORY_PERIOD = 10;
    private const int HUGE_INVENTORY_PERIOD = 1000;

    /// <summary>
    /// Конструктор для последующего вызова Connect
    /// </summary>
    private JalsaRiaRfidReader ( string url, string model, int comPort, IReaderWrapper reader, string strPNPDeviceID )
      : base ( url )
    {
      // Created without a due time, so it stays idle until HardwareLookupTagsBegin arms it.
      inventaryTimer = new System.Threading.Timer(InventaryInvokeByTimer);
      this.model = model;
      this.comPortNumber = comPort;
      this.reader = reader;

      if (strPNPDeviceID != null)
      {
        _strPNPDeviceID = strPNPDeviceID;
        // Backslashes are doubled because the ID is inserted into a WQL string literal, where a
        // backslash is an escape character.
        _strPNPDeviceID = strPNPDeviceID.Replace(@"\", @"\\");
      }
    }

    private JalsaRiaRfidReader(string url, IReaderWrapper reader, string strPNPDeviceID)
      : this(url, reader.Model, reader.ComPortNumber, reader, strPNPDeviceID)
    {}

    /// <summary>
    /// Создание "можно подключиться" ридера
    /// </summary>
    public static JalsaRiaRfidReader FindAndCreate()
    {
      try
      {
        IReaderWrapper reader = null;
        try
        {
          reader = new RRU9809USBLWrapper();
        }
        catch
        {
          try
          {
            reader = new RRU9816Wrapper();
          }
          catch
          {
            reader = new KL9005SWrapper();
          }
        }
        int com = reader.ComPortNumber;
        return new JalsaRiaRfidReader(new ReaderUrl() { Model = reader.Model, Manufacturer = Manufacturer, Protocol = "COM" + com }.ToString(), reader, null);
      }
      catch
      {
        return null;
      }
    }
    const string Manufacturer = "JalsaRia";

    #endregion

    #region IRfidReader: Инфо о ридере

    public override string Id
    {
      get
      {
        if (reader == null)
          return "JalsaRia (не подключен)";
        // The ID is fetched from the device once and then cached, even if the reader reconnects
        // later.
        return _id ?? (_id = reader.GetId());
      }
    }

    public override string DisplayName
    {
      get
      {
        string modelSpace = "";
        if (reader != null)
          modelSpace = " " + reader.Model;
        else if (_url != null)
          modelSpace = " " + ParseUrl(_url).Model;
        return Manufacturer + modelSpace;
      }
    }

    public override bool IsConnected
    {
      get
      {
        return reader != null;
      }
    }

    #endregion

    #region ReaderWithTimeout: Соединение

    /// <summary>
    /// Does nothing if a wrapper already exists. A known model opens its own wrapper directly, and
    /// any failure from that wrapper propagates unchanged.
    /// </summary>
    protected override void ConnectWithPasswordImpl(string userName, string password)
    {
      if (reader != null)
        return;
      TestDriverVersion();

      if (model.EqualsIgnoreCase("RRU9816"))
      {
        reader = new RRU9816Wrapper(comPortNumber);
      }
      else if (model.EqualsIgnoreCase("RRU9809USB-L"))
      {
        reader = new RRU9809USBLWrapper(comPortNumber);
      }
      else if (model.EqualsIgnoreCase("KL9005S"))
      {
        reader = new KL9005SWrapper(comPortNumber);
      }
      else
      {
        // Ищем любой подходящий ридер
        try
        {
          reader = new RRU9809USBLWrapper(comPortNumber);
        }
        catch
        {
          try
          {
            reader = new RRU9816Wrapper(comPortNumber);
          }
          catch
          {
            try {
              reader = new KL9005SWrapper(comPortNumber);
            }
            catch
            {
              throw new Exception("Не удалось создать считыватель на COM" + comPortNumber);
            }
          }
        }
      }
    }

    /// <summary>
    /// Проверка версии драйвера - Win32_PnPSignedDriver -> DriverVersion
    /// </summary>  
    private void TestDriverVersion()
    {
      // Every failure in this method is swallowed, including the NotSupportedException thrown for
      // an old driver. A missing device or unreadable version does not block connecting.
      try
      {
        if (string.IsNullOrEmpty(_strPNPDeviceID))
        {
          string comName = "COM" + comPortNumber;
          // The port name is matched with LIKE, so COM1 also matches COM10 through COM19. The
          // first row returned is used.
          string query = @"SELECT * FROM Win32_PnPEntity WHERE ClassGuid=""{4d36e978-e325-11ce-bfc1-08002be10318}"" And Description Like '%Silicon Labs CP210x USB to UART Bridge%' And Name Like '%" + comName + "%'";
          using (var searcher = new System.Management.ManagementObjectSearcher(WMI_SCOPE, query))
          {
            using (var collection = searcher.Get())
            {
              var objectCollectionEnumerator = collection.GetEnumerator();

              System.Management.ManagementBaseObject current = null;
              if (objectCollectionEnumerator.MoveNext())
              {
                current = objectCollectionEnumerator.Current;
              }
              // If there were no rows, current is null and this throws, which the outer catch
              // swallows.
              _strPNPDeviceID = current.GetPropertyValue("PNPDeviceID") as string;
              _strPNPDeviceID = _strPNPDeviceID.Replace(@"\", @"\\");
            }
          }
        }

        // The device ID was escaped for WQL when it was stored.
        using (var searcher = new System.Management.ManagementObjectSearcher(string.Format("SELECT * FROM Win32_PnPSignedDriver WHERE DeviceID = '{0}'", _strPNPDeviceID)))
        {
          using (var collection = searcher.Get())
          {
            var objectCollectionEnumerator = collection.GetEnumerator();

            System.Management.ManagementBaseObject current = null;
            if (objectCollectionEnumerator.MoveNext())
            {
              current = objectCollectionEnumerator.Current;
            }
            string driverVersion = current.GetPropertyValue("DriverVersion") as string;
            // Version parsing throws on a string that is not a dotted version. The outer catch
            // swallows that as well.
            if (new Version(driverVersion) < VERSION_MIN_SUPPORTED)
            {
              string message = string.Format("Версия драйвера {0} не поддерживается", driverVersion);
              Log.Write("JalsaRiaRfidReader::TestDriverVersion failed: " + message);
              throw new NotSupportedException(message);
            }
          }
        }

      }
      catch
      {
      }
    }

    public override int Timeout { get; set; }

    public override RfidReaderCapabilities GetCapabilities()
    {
      if (!this.IsConnected)
        throw new Exception("Ридер не подключён");

      var readerInfo = reader.GetReaderInfo();

      var result = new RfidReaderCapabilities();

      // Reports a single antenna, number 1, with its power taken from the reader info.
      var antenna = new RfidAntennaInfo(1, true, true, 0, (decimal)readerInfo.PowerInPercent);

      result.Antennas.Add(antenna);

      // Only the RRU9816 reports two GPI and two GPO ports, numbered 1 and 2.
      if (reader is RRU9816Wrapper)
      {
        result.GPI.Add(new JalsaRiaRfidGPIInfo(reader, 1));
        result.GPI.Add(new JalsaRiaRfidGPIInfo(reader, 2));
        result.GPO.Add(new JalsaRiaRfidGPOInfo(reader, 1));
        result.GPO.Add(new JalsaRiaRfidGPOInfo(reader, 2));
      }

      return result;
    }

    #endregion

    #region IRfidReaderEx: Синхронный опрос меток

    public override RfidTag.EPCUII_BANK ReadEPCUII(string tagId, int accessPassword)
    {
      throw new NotSupportedException();
    }

    protected override RfidTagCollection HardwareLookupCollectTags(int dueTime)
    {
      // Returns the live collection that the poll timer fills, rather than a snapshot.
      // HardwarePrepareLookupInternal clears it.
      return _tagsSync;
    }
    #endregion

    #region Запись меток(WriteEpc)
    const int WriteTimeout = 3000;
    /// <summary>
    /// Запись EPC GIAI-96 кода для определённой метки
    /// </summary>
    /// <param name="tagId">используемый фильтр для обращения к нужной метке</param>
    /// <param name="epcuii">EPCTagUri или GIAI96 или другой EPC тэг уровень которого отличен 256</param>
    /// <param name="accessPassword">Пароль доступа, который будет использоваться для операций чтения/записи с меткой</param>
    public override void WriteEPCUII(string tagId, ObjectIdentity epcuii, int accessPassword)
    {
      TargetTagFilter filter = TargetTagFilter.CreateByTagId(tagId);
      // Substring(4) drops the first four characters of the bank's binary string before building
      // the PC and EPC data.
      TagDataForWriting data = TagDataForWriting.CreateForPCAndTagId(new RfidTag.EPCUII_BANK(epcuii).BinaryString.Substring(4), (uint)accessPassword);
      this.WriteLowLevel(filter, data, WriteTimeout);
    }

    /// <summary>
    /// Запись данных в значимую область USER определённой метки
    /// </summary>
    /// <param name="tagId">Фильтр указывающий на нужную метку</param>
    /// <param name="epcUii">Записываемая информация для области EPC</param>
    /// <param name="userBank">Записываемая информация для области USER</param>
    /// <param name="accessPassword">Пароль доступа для чтения/записи данных в метку</param>
    public override void WriteEpcUiiWithBank(string tagId, ObjectIdentity epcUii, RfidTag.USER_BANK userBank, int accessPassword)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Запись РСВ + EPC для метки с указанным TID-банком
    /// </summary>
    /// <param name="tagId">используемый фильтр для обращения к нужной метке</param>
    /// <param name="tid">TID-банк всех меток которые будут записаны данными значениями</param>
    /// <param name="epcuii">EPCTagUri или GIAI96 или другой EPC тэг уровень которого отличен 256</param>
    /// <param name="accessPassword">Пароль доступа, который будет использоваться для операций чтения/записи с меткой</param>
    /// <param name="_lock">Установить ли постоянную защиту от записи</param>
    public override void WriteEPCUIIforTID(string tagId, RfidTag.TID_BANK tid, ObjectIdentity epcuii, int accessPassword, bool _lock)
    {
      TargetTagFilter filter = TargetTagFilter.CreateByTagId(tagId);
      // For an SGTIN, an empty serial may be filled from the TID before the EPC is encoded.
      MelleVia.Helpers.ReaderHelper.FillSerialIfEmpty(epcuii as Sgtin, tid);
      TagDataForWriting data = TagDataForWriting.CreateForPCAndTagId(new RfidTag.EPCUII_BANK(epcuii).BinaryString.Substring(4), (uint)accessPassword);
      this.WriteLowLevel(filter, data, WriteTimeout, _lock);
    }
    #endregion
    #region Чтение меток

    /// <summary>
    /// Чтение загрузочного банка, пароля для определённой метки
    /// </summary>
    /// <param name="tagId">используемый фильтр для обращения к нужной метке</param>
    /// <param name="accessPassword">Пароль доступа для чтения данных с метки используемый в операции  чтения</param>
    public override RfidTag.RESERVED_BANK ReadRESERVED(string tagId, int accessPassword)
    {
      throw new NotSupportedException();
    }
    
    /// <summary>
    /// Чтение TID-банка для определённой метки
    /// </summary>
    /// <param name="tagId">используемый фильтр для обращения к нужной метке</param>
    /// <param name="accessPassword">Пароль доступа для операции чтения TID-банка метки</param>
    public override RfidTag.TID_BANK ReadTID(string tagId, int accessPassword)
    {
      // This runs an inventory and returns the TID of the tag whose ID matches tagId. The
      // accessPassword is not used.
      var predicate = new InventoryPredicate();
      predicate.ReadPCBits = false;
      predicate.ReadTID = true;
      predicate.ReadUser = false;
      predicate.TIDLength = (byte)InternalLookupParams.TidWordsCount;
      var listResult = reader.Inventory_G2(predicate);
      var matching = listResult.Where(r => string.Equals(BitConverter.ToString(r.TagId.ToArray()).Replace("-", ""), tagId, StringComparison.OrdinalIgnoreCase)).ToList();
      if (matching.Any())
        return RfidTag.TID_BANK.Decode(BitConverter.ToString(matching.First().TID.ToArray()).Replace("-", ""));

      // Returns null when no matching tag answers.
      return null;
    }

    /// <summary>
    /// Поиск TID-банков всех меток в поле видимости антенн
    /// </summary>
    /// <param name="readTime">Время, в течение которого осуществляется поиск. В случае значения равного -1 поиск будет производится до явного вызова метода ReadTIDsAsyncEnd. В данном случае метод является асинхронным и прерывается явным вызовом метода ReadTIDsAsyncEnd. Когда значение параметра не равно -1 метод является синхронным и возвращает управление по истечению установленного времени.</param>
    /// <param name="accessPassword">Пароль доступа для операции чтения TID-банка</param>
    /// <returns>Список TID-банков найденных меток</returns>
    public override RfidTagCollection ReadTIDs(int readTime, int accessPassword)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Чтение USER-банка определённой метки
    /// </summary>
    /// <param name="tagId">используемый фильтр для обращения к нужной метке</param>
    /// <param name="accessPassword">Пароль доступа для чтения данных с метки используемый в операции  чтения</param>
    public override RfidTag.USER_BANK ReadUSER(string tagId, int accessPassword)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Поиск и чтение USER-банка всех меток
    /// </summary>
    /// <param name="readTime">Время, в течение которого осуществляется поиск. В случае значения равного -1 поиск будет производится до явного вызова метода ReadUSERsAsyncEnd. В данном случае метод является асинхронным и прерывается явным вызовом метода ReadUSERsAsyncEnd. Когда значение параметра не равно -1 метод является синхронным и возвращает управление по истечению установленного времени.</param>
    /// <param name="accessPassword">Пароль доступа для чтения данных с метки используемый в операции  чтения</param>
    public override RfidTagCollection ReadUSERs(int readTime, int accessPassword)
    {
      throw new NotSupportedException();
    }
    #endregion

    #region Управление антеннами
    /// <summary>
    /// Включение указанной антенны
    /// </summary>
    /// <param name="antennaId">Номер антенны, нумерация начинается с 1</param>
    public override void EnableAntenna(int antennaId)
    {
      // Only antenna 1 exists, so enabling it does nothing and any other number throws.
      if (antennaId != 1)
        throw new NotSupportedException();
    }
    /// <summary>
    /// Выключение указанной антенны
    /// </summary>
    /// <param name="antennaId">Номер антенны, нумерация начинается с 1</param>
    public override void DisableAntenna(int antennaId)
    {
      throw new NotSupportedException();
    }
    
    #endregion

    #region Низкоуровневые операции
    /// <summary>
    /// Записать информацию в любые области памяти любой метки
    /// </summary>
    /// <param name="filter">Фильтр с указанием какую метку писать</param>
    /// <param name="data">Данные для записи в метку</param>
    /// <param name="timeout">Максимальное время записи в одну метку - более будет выдано исключение с указанием таймаута</param>
    public override void WriteLowLevel(TargetTagFilter filter, TagDataForWriting data, int timeout)
    {
      WriteLowLevel(filter, data, timeout, false);
    }

    /// <summary>
    /// Записать информацию в любые области памяти любой метки
    /// </summary>
    /// <param name="filter">Фильтр с указанием какую метку писать</param>
    /// <param name="data">Данные для записи в метку</param>
    /// <param name="timeout">Максимальное время записи в одну метку - более будет выдано исключение с указанием таймаута</param>
    /// <param name="_lock">Блокировать банк от последующих записей до физического отключения метки</param>
    public override void WriteLowLevel(TargetTagFilter filter, TagDataForWriting data, int timeout, bool _lock)
    {
      // Writing needs a local license bound to the reader ID. Reading Id queries the device the
      // first time.
      if (!License.CheckLocalLicense(this.Id, false))
        throw new RfidException(String.Format(MelleVia.SR.WritingWithoutLicense, DisplayName, Id));


      // Only filters on the EPC bank starting at bit 32 are accepted, which is the offset right
      // after the CRC and PC words.
      if (filter.BankType != RfidBankId.EPC || filter.BitOffset != 32)
        throw new NotSupportedException(SR.NotSupportNotEPCBankFilter);

      // Clears the memory-locked flag left by earlier operations before the result checks below
      // run.
      reader.IsMemoryLockedReset();

      string tagIdFilter = filter.DataInHex;
      string maskInHex = filter.MaskInHex;
      // Offsets above 255 are truncated by the byte cast.
      byte wordOffset = (byte)data.WordOffset;
      string dataHex = data.DataInHex;

      var bankType = BankType.EPC;
      switch (data.BankType)
      {
        case RfidBankId.RESERVED:
          bankType = BankType.Password;
          break;
        case RfidBankId.EPC:
          bankType = BankType.EPC;
          break;
        case RfidBankId.TID:
          bankType = BankType.TID;
          break;
        case RfidBankId.USER:
          bankType = BankType.UserBank;
          break;
        default:
          throw new NotSupportedException("Error type of BankType");
      }

      // The write is retried every writeTimerPeriod milliseconds until it succeeds or the timeout
      // expires. Errors other than no-tag stop the loop right away by throwing.
      LoopHelper.Do(timeout, writeTimerPeriod, () =>
        {
          var writeResult = reader.WriteCard_G2(tagIdFilter, bankType, dataHex, wordOffset, maskHex: maskInHex);
          TestResultAndThrowErrors(writeResult, string.Format(SR.ErrorWhileWriting, writeResult.ErrorSummary));

          return writeResult != null && writeResult.Ok;
        },
        writeOk =>
        {
          if (!writeOk)
            throw new RfidException(String.Format(MelleVia.SR.Write_wait, "[" + filter.BankType.ToString() + " = " + filter.DataInHex + "]"));

          // The lock runs only after a confirmed write, using the same retry and timeout rules.
          // The RESERVED bank has no select mode here and throws NotSupportedException.
          if (_lock)
          {
            LoopHelper.Do(timeout, writeTimerPeriod, () =>
              {
                SelectMode selectMode;
                switch (data.BankType)
                {
                  case RfidBankId.EPC:
                    selectMode = SelectMode.EPC;
                    break;
                  case RfidBankId.TID:
                    selectMode = SelectMode.TID;
                    break;
                  case RfidBankId.USER:
                    selectMode = SelectMode.User;
                    break;
                  case RfidBankId.None:
                    throw new ArgumentException();
                  default:
                    throw new NotSupportedException();
                }

                // Applies NeverLock protection to the written bank of the tag chosen by the
                // filter.
                var lockRes = this.reader.SetCardProtect_G2(tagIdFilter, selectMode, SetProtectMode.NeverLock);
                TestResultAndThrowErrors(lockRes, string.Format(SR.ErrorWhileWriting, lockRes.ErrorSummary));

                return lockRes != null && lockRes.Ok;
              },
              lockResult =>
              {
                if (!lockResult)
                  throw new RfidException(String.Format(SR.ErrorWhileLocking, "[" + filter.BankType.ToString() + " = " + filter.DataInHex + "]"));
              });
          }
        });
    }

    /// <summary>
    /// Анализирует результат на ошибки, включая чтение RFID тэгов
    /// </summary>
    /// <exception cref="RfidMemoryLockedException"></exception>
    /// <exception cref="RfidException"></exception>
    private void TestResultAndThrowErrors(IResult writeResult, string errorWhile)
    {
      // A locked-memory error takes priority. A no-tag error is not thrown, so the caller's retry
      // loop keeps trying.
      if (writeResult.Error)
      {
        if (reader.IsMemoryLocked(writeResult))
          throw new RfidMemoryLockedException(SR.MemoryLocked);
        if (writeResult.NotNoTagError)
          throw new RfidException(errorWhile);
      }
    }
    #endregion

    #region Завширка

    public override void Dispose()
    {
      // The base class is disposed first, then the port is released. DisconnectImpl returns early
      // if the reader is already gone.
      base.Dispose();
      DisconnectImpl();
    }

    /// <summary>
    /// Установка значения выходной мощности для указанной антенны
    /// </summary>
    /// <param name="antennaId">Номер антенны - нумерация начинается с 1</param>
    /// <param name="powerLevel">Устанавливаемый уровень мощности в процентных единицах. Устанавливаемый уровень мощности не является реальным значением выходной мощности и служит для установки выходной мощности в рамках своего диапазона</param>
    /// <returns>Установленное реальное значение выходной мощности</returns>
    public override decimal SetTransmitPower(int antennaId, int powerLevel)
    {
      // antennaId is ignored, because power is set for the single antenna.
      return reader.SetPower(powerLevel);
    }

    protected override void DisconnectImpl()
    {
      if (reader == null)
        return;
      // Polling is stopped before the wrapper is disposed, so the timer callback does not use a
      // released port.
      if (LookupTagsInProgress)
        LookupTagsEnd();
      lock (_inventoryLock)
      {
        reader.Dispose();
        // Setting the field to null marks the reader as disconnected for IsConnected and for later
        // Connect calls.
        reader = null;
      }
    }

#endregion
    #region ReaderWithTimout: Inventory
    protected override void HardwareStopInventory()
    {
      // Stops the timer. The flag below also stops a callback that is already running from
      // re-arming it.
      inventaryTimer.Change(-1, -1);
      _isInInventoryState = false;
    }

    protected override void HardwarePrepareLookupInternal()
    {
      _tagsSync.Clear();
    }

    protected override void HardwareLookupTagsBegin(bool async, uint password)
    {
      inventaryTimer.Change(inventaryTimerPeriod, -1);
      _isInInventoryState = true;
    }

    /// <summary>
    /// Создание фильтра для записи ТИД и EPC определённой метки
    /// </summary>
    public override TargetTagFilter CreateFilterForWrite(string tagId, RfidTag.TID_BANK tid)
    {
      return TargetTagFilter.CreateByTagId(tagId);
    }



    /// <summary>
    /// A timer callback on a thread-pool thread. Exceptions are not caught here, but the finally
    /// block still re-arms the next poll while inventory is active.
    /// </summary>
    private void InventaryInvokeByTimer(object state)
    {
      try
      {
        var predicate = new InventoryPredicate();
        predicate.ReadTID = this.InternalLookupParams.ReadTid;
        predicate.TIDLength = (byte)this.InternalLookupParams.TidWordsCount;
        predicate.ReadUser = this.InternalLookupParams.ReadUser;
        predicate.UserLength = (byte)this.InternalLookupParams.UserWordsCount;
        ListInventoryResult listResult;
        lock (_inventoryLock)
        {
          if (reader == null)
            return;
          listResult = reader.Inventory_G2(predicate);
        }
        if (listResult.HasError)
        {
          // After an error, polling slows to once per second instead of every 10 ms.
          inventaryTimerPeriod = HUGE_INVENTORY_PERIOD;
        }
        else
        {
          inventaryTimerPeriod = DEFAULT_INVENTORY_PERIOD;
        }
        foreach (InventoryResult tag in listResult)
        {
          // The two PC bytes are swapped before conversion, so the first byte becomes the high
          // byte on little-endian hosts. For example, bytes 30 00 give 0x3000.
          ushort pcValue = BitConverter.ToUInt16(new byte[] { tag.PCBits[1], tag.PCBits[0] }, 0);
          string tagId = (BitConverter.ToString(tag.TagId.ToArray()).Replace("-", ""));
          var _tag = CreateTag(tagId, pcValue, tag.TID, tag.User);
          _tagsSync.Add(_tag);
          // Stored as the last tag before OnReadComplete fires, so handlers can read it.
          event_Tags_lastTag = _tag;
          OnReadComplete();
        }
      }
      finally
      {
        // Re-arms only while inventory is active. After HardwareStopInventory no further polls are
        // scheduled.
        if (_isInInventoryState)
        {
          inventaryTimer.Change(inventaryTimerPeriod, -1);
        }
      }
    }

    /// <summary>
    /// Получение прочитанных - Выходные данные
    /// </summary>
    private RfidTag CreateTag(string tagId, UInt16 pcValue, byte[] tid, byte[] user)
    {
      const int antenna = 1;
      const int iAnt = 0;
      RfidTag tag = new RfidTag(this, antenna, iAnt, tagId, pcValue);
      // Bank data is decoded only when it was returned and was requested in the lookup parameters.
      if (tid != null && InternalLookupParams.ReadTid)
      {
        string strTid = BitConverter.ToString(tid).Replace("-", "");
        tag.Decode(new RfidBankData(RfidBankId.TID, strTid));
      }
      if (user != null && InternalLookupParams.ReadUser)
      {
        string strUser = BitConverter.ToString(user).Replace("-", "");
        tag.Decode(new RfidBankData(RfidBankId.USER, strUser));
      }
      tag.Command = _lookupTagsAsync_command;
      tag.FirstTimeSeen = UTCSafeToLocal(DateTime.Now);
      tag.LastTimeSeen = tag.FirstTimeSeen;
      tag.SeenCount = 1;
      return tag;
    }

    #endregion

    public IReaderWrapper HardwareReader { get { return reader; } }
  }
}
