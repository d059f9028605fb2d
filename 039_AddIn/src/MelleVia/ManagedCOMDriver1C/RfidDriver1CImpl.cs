/*
 * Implements an RFID reader driver for a COM host. The host sets parameters, opens readers by URL,
 * runs tag-lookup sessions, fetches tag packages as XML and writes tag memory. Opened readers live
 * in _connectedReaders under the Id that Open hands back, and every later call that takes a
 * DeviceID checks that Id before using it. Packages read in the background arrive as events and
 * are forwarded to the host as external events that carry a package id; GetDataTagsRFID then turns
 * that id into a tag table. Most entry points run inside ExceptionWrapper, so a failure comes back
 * as false and the exception waits in _lastException until GetLastError reads and clears it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Linq;
using Alnotor.Core;
using Alnotor.Core.Helpers;
using Alnotor.Licensing;
using MelleVia;
using MelleVia.Etc;
using _1C;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Action = System.Action;

namespace MelleVia.ManagedCOMDriver1C
{
    public class RfidDriver1CImpl : IRfidDriver1CImpl
    {
        /// <summary>
        /// Passed unchanged to LookupTagsBegin, together with Session, each time a tag session
        /// opens.
        /// </summary>
        const int DueTime = 3000;
        const byte Session = 1;

        private readonly ILog _log = ManagedCOMDriver1CApp.Instance.Log;
        /// <summary>
        /// Keyed by the ReaderWithQueue Id that Open returns to the host as DeviceID. Entries are
        /// added only by Open and removed only by Close.
        /// </summary>
        private Dictionary<string, ReaderWithQueue> _connectedReaders = new Dictionary<string, ReaderWithQueue>();

        /// <summary>
        /// Set either by any parameter whose name starts with "Url_" in SetParameter or by the
        /// SearchLocalReader action. Open and DeviceTest both resolve the reader from this value.
        /// </summary>
        private string _url = "";
        private bool _readTID = true;
        private string _equipmentType = "";
        /// <summary>
        /// Byte counts are kept even by SetParameter and halved into word counts when a session
        /// opens; for example, 12 bytes become 6 words.
        /// </summary>
        private int _tidBytesCount = 12;
        private int _userBytesCount = 16;
        private bool _lockTag;
        private bool _readUserBank;

        /// <summary>
        /// Reset at each OpenSessionRFID, so the demo-mode message box appears at most once per
        /// session even when many demo packages are fetched.
        /// </summary>
        private bool _licenseErrorWasDisplayedInSession = false;

        /// <summary>
        /// Only the exact culture name "ru-RU" selects Russian texts. Every other culture,
        /// including other Russian variants, gets English.
        /// </summary>
        private bool IsRussian
        {
            get { return (Thread.CurrentThread.CurrentCulture.Name == "ru-RU"); }
        }
        /// <summary>
        /// Holds the most recent failure for GetLastError. A newer failure overwrites an older one
        /// that was not read yet.
        /// </summary>
        private Exception _lastException;

        public RfidDriver1CImpl()
        {
            // A URL parameter name is generated only when none is stored yet, so the name persists
            // across driver instances once it exists.
            if (string.IsNullOrEmpty(Settings.Instance.UrlParameterName))
                CreateNewUrlParameter();

            // Routes unhandled exceptions in the AppDomain into _lastException as well, so
            // GetLastError can report them.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            
            ManagedCOMDriver1CApp.Instance.Log.Write("RfidDriver1CImpl created!");
        }

        #region IRfidDriver1CImpl Members

        /// <summary>
        /// Returns true and sets DeviceID to the new reader's Id only on success; on failure
        /// DeviceID keeps its incoming value.
        /// </summary>
        public bool Open([MarshalAs(UnmanagedType.BStr)] ref string DeviceID)
        {
            string readerId = string.Empty;
            var status = ExceptionWrapper(() =>
            {
                RfidReader reader = RfidReader.GetReader(_url);

                try
                {
                    // Connect alone is not trusted: IsConnected is checked afterwards, and a false
                    // value is turned into an exception so that the cleanup in the catch block
                    // runs.
                    reader.Connect();

                    if (!reader.IsConnected)
                        throw new InvalidOperationException(IsRussian ? string.Format("Не удалось осуществить подключение к ридеру по url {0}", _url)
                                                                       : string.Format("Unable to connect to the reader with url {0}", _url));

                    ReaderWithQueue readerWithQ = new ReaderWithQueue(reader);
                    readerId = readerWithQ.Id;

                    // Subscribes before the reader is registered, so packages that arrive from now
                    // on are forwarded to the host.
                    readerWithQ.NewRfidPackageAppeared += ReaderWithQueue_NewRfidPackageAppeared;

                    // Dictionary.Add throws on a duplicate Id, so opening a reader whose Id is
                    // already registered lands in the catch block, which disconnects and removes
                    // the new reader, and Open returns false.
                    _connectedReaders.Add(readerWithQ.Id, readerWithQ);
                }
                catch (Exception exc)
                {
                    _log.Write("Open failed", exc);
                    // The cleanup covers only failures after GetReader; if GetReader itself
                    // throws, there is no reader to release and ExceptionWrapper records the
                    // error.
                    reader.Disconnect();
                    reader.Dispose();
                    RfidReader.RemoveReader(reader);

                    throw;
                }
            });

            if (status)
                DeviceID = readerId;

            return status;
        }

        public bool Close([MarshalAs(UnmanagedType.BStr)]string DeviceID)
        {
            return ExceptionWrapper(() =>
            {
                // An unknown Id throws a localized ArgumentException here instead of a
                // KeyNotFoundException from the indexer.
                TestExistReaderById(IsRussian, DeviceID);

                ReaderWithQueue readerWithQ = _connectedReaders[DeviceID];

                // The handler is removed before Dispose, and the entry is removed last, so no
                // package event is forwarded for a reader that is being closed.
                readerWithQ.NewRfidPackageAppeared -= ReaderWithQueue_NewRfidPackageAppeared;

                readerWithQ.Dispose();

                _connectedReaders.Remove(DeviceID);
            });
        }

        /// <summary>
        /// Does not use ExceptionWrapper: every failure is reported only through Description with a
        /// false return, and _lastException is left untouched. The checks run in order: URL
        /// support, reader creation, then connection. The first one that fails returns.
        /// </summary>
        public bool DeviceTest([MarshalAs(UnmanagedType.BStr)] ref string Description, [MarshalAs(UnmanagedType.BStr)] ref string DemoModeIsActivated)
        {
            DemoModeIsActivated = string.Empty;
            Description = string.Empty;

            bool isValid = false;
            string validationException = string.Empty;
            try
            {
                isValid = RfidReader.IsUrlValid(_url);
            }
            catch (Exception exc)
            {
                validationException = exc.Message;
            }
            if (!isValid)
            {
                Description = IsRussian ? string.Format("URL считывателя [{0}] не поддерживается. {1}", _url, validationException)
                                        : string.Format("Reader's URL [{0}] is not support. {1}", _url, validationException);
                return false;
            }

            RfidReader reader = null;
            try
            {
                reader = RfidReader.GetReader(_url);
            }
            catch (Exception exc)
            {
                validationException = exc.Message;
            }
            if (reader == null)
            {
                Description = IsRussian ? string.Format("Не удалось создать экземпляр считывателя. Подробнее: {0}", validationException)
                                        : string.Format("Could not create an instance of reader. More info: {0}", validationException);
                return false;
            }

            isValid = false;
            validationException = string.Empty;
            string readerDisplayName = string.Empty;
            string readerId = string.Empty;
            bool? isLicensed = null;
            try
            {
                // The reader is connected only long enough to read its display name, Id and
                // licence state, then released.
                reader.Connect();

                readerDisplayName = reader.DisplayName;
                readerId = reader.Id;
                isLicensed = RfidReader.IsLicensed(reader.Id);

                // Errors while releasing the test connection are logged but do not fail the test,
                // because all the needed data was already read.
                try
                {
                    reader.Disconnect();
                    reader.Dispose();
                }
                catch (Exception exc)
                {
                    _log.Write(exc);
                    // ignore
                }

                isValid = true;
            }
            catch (Exception exc)
            {
                validationException = exc.Message;
            }
            if (!isValid)
            {
                Description = IsRussian ? string.Format("Не удалось подключиться к считывателю. Подробнее: {0}", validationException)
                                        : string.Format("Failed connection to the reader. More info: {0}", validationException);
                return false;
            }

            // Any licence result other than true adds the demo-mode note to the success text.
            Description = IsRussian ? string.Format("Считыватель {0} (код: {1}) готов к использованию.{2}", readerDisplayName, readerId,
                                                        isLicensed != true ? " Не имеет лицензии, работает в DEMO режиме." : "")
                                    : string.Format("Reader {0} (code: {1}) is ready for use.{2}", readerDisplayName, readerId,
                                                        isLicensed != true ? " It hasn't lisence, work in DEMO mode." : "");
            return true;
        }

        /// <summary>
        /// Returns true only when the action both completed without an exception and set result to
        /// true. An unknown action name returns false without recording an error.
        /// </summary>
        public bool DoAdditionalAction([MarshalAs(UnmanagedType.BStr)]string ActionName)
        {
            bool result = false;
            var op = ExceptionWrapper(() =>
                                          {
                                              switch (ActionName)
                                              {
                                                  case "SearchLocalReader":
                                                      // When readers are found, a fresh URL parameter name
                                                      // is generated, the first reader's Url becomes _url,
                                                      // and every discovered reader is disconnected and
                                                      // disposed; Open reconnects later from _url.
                                                      RfidReaderCollection readersCollection = RfidReader.LookupLocalReaders();
                                                      if (readersCollection != null && readersCollection.Count > 0)
                                                      {
                                                          CreateNewUrlParameter();
                                                          _url = readersCollection[0].Url;
                                                          foreach (var reader in readersCollection)
                                                          {
                                                              try
                                                              {
                                                                  reader.Disconnect();
                                                                  reader.Dispose();
                                                              }
                                                              catch
                                                              {
                                                                  // ignore
                                                              }
                                                          }
                                                          result = true;
                                                          break;
                                                      }
                                                      // Reached only when no readers were found.
                                                      // ExceptionWrapper records this, so the action
                                                      // returns false and GetLastError reports the
                                                      // message.
                                                      throw new InvalidOperationException("Считыватели не найдены");
                                                  case "LoadLicenseFile":
                                                      // InstallFile throws on a rejected licence or a
                                                      // failed copy. In that case result stays false and
                                                      // the call returns false, with the error recorded.
                                                      result = InstallFile();
                                                      break;
                                                  default:
                                                      result = false;
                                                      break;
                                              }
                                          });
            if (result)
            {
                return op;
            }
            return false;
        }

        public bool GetAdditionalActions([MarshalAs(UnmanagedType.BStr)] ref string TableActions)
        {
            try
            {
                // The resource name is built from the assembly name and the language suffix; for
                // an assembly named X and an English culture it is "X.Actions_En.xml".
                Assembly thisAssembly = Assembly.GetExecutingAssembly();
                string language = IsRussian ? "_Ru" : "_En";
                string parametersFile = string.Format(thisAssembly.GetName().Name + ".Actions{0}.xml", language);
                TableActions = ResourcesHelper.GetAsString(thisAssembly, parametersFile);
            }
            catch (Exception)
            {
                // On any failure the host gets an empty table and false, and nothing is stored for
                // GetLastError.
                TableActions = "";
                return false;
            }

            return true;
        }

        public bool GetDescription([MarshalAs(UnmanagedType.BStr)] ref string Name, [MarshalAs(UnmanagedType.BStr)] ref string Description, [MarshalAs(UnmanagedType.BStr)] ref string EquipmentType, ref int InterfaceRevision, ref bool IntegrationLibrary, ref bool MainDriverInstalled, [MarshalAs(UnmanagedType.BStr)] ref string GetDownloadURL)
        {
            if (IsRussian)
            {
                // Only the display texts depend on the culture. The equipment type and the other
                // output values are the same for both languages.
                Name = "Норлекс: RFID-считыватели";
                Description = "Драйвер для подключения RFID считывателя к системе «1С:Предприятие»";
            }
            else
            {
                Name = "Alnotor: RFID readers";
                Description = "Driver for connection RFID reader to the «1C:Enterprise» system";
            }
            EquipmentType = "СчитывательRFID";
            InterfaceRevision = 1006; // Revision 1.6.
            IntegrationLibrary = true;
            // Set to true, so the host treats the driver's own settings button as available.
            MainDriverInstalled = true; // Доступность кнопки настройки драйвера в диалогах настроек
            GetDownloadURL = "http://www.alnotor.example/downloads/";
            return true;
        }

        /// <summary>
        /// Returns 1 with a message when an error is pending and clears it, so a second call
        /// returns 0 and leaves ErrorDescription unchanged.
        /// </summary>
        public int GetLastError([MarshalAs(UnmanagedType.BStr)] ref string ErrorDescription)
        {
            if (_lastException != null)
            {
                var message = (string) null;
                // Produces the whole exception chain; an outer message "A" with an inner message
                // "B" yields "A -> B".
                GetMessageRecursive(_lastException, ref message);
                ErrorDescription = message;
                _lastException = null;
                return 1;
            }
            return 0;
        }

        public bool GetParameters([MarshalAs(UnmanagedType.BStr)] ref string TableParameters)
        {
            try
            {
                string tableParams = "";
                Assembly thisAssembly = Assembly.GetExecutingAssembly();
                if (IsRussian)
                {
                    // The parameter template is read as text, and its %Url% and %UrlName%
                    // placeholders are filled in below.
                    tableParams = ResourcesHelper.GetAsString(thisAssembly, thisAssembly.GetName().Name + ".Parameters_Ru.xml");
                }
                else
                {
                    tableParams = ResourcesHelper.GetAsString(thisAssembly, thisAssembly.GetName().Name + ".Parameters_En.xml");
                }

                string reader = _url;
                // With no URL configured yet, the %Url% slot shows instructions for finding a
                // reader or entering a URL, instead of an empty value.
                if (string.IsNullOrEmpty(reader))
                    reader = IsRussian ? "Выполните операцию [Функции] : [Поиск локального считывателя] или введите адрес считывателя вручную"
                                       : "Run operation [Functions] : [Search for local reader] or enter reader URL manually";

                TableParameters = tableParams.Replace("%Url%", reader)
                                             .Replace("%UrlName%", Settings.Instance.UrlParameterName);
            }
            catch (Exception)
            {
                TableParameters = "";
                return false;
            }
            return true;
        }

        public string GetVersion()
        {
            string version = Api.Static_Version;
            return version;
        }

        public bool SetParameter([MarshalAs(UnmanagedType.BStr)] string Name, object Value)
        {
            return ExceptionWrapper(() =>
            {
                // Any name with the "Url_" prefix sets the URL, whatever the rest of the name is.
                // This matches the names CreateNewUrlParameter produces.
                if (Name.StartsWith("Url_"))
                {
                    _url = Value as string; return;
                }
                switch (Name)
                {
                    case "EquipmentType":
                        _equipmentType = Value as string; return;
                    case "LockTag":
                        // The direct casts require a boxed bool or int; any other type throws
                        // InvalidCastException, and SetParameter returns false.
                        _lockTag = (bool)Value; return;
                    case "ReadTID":
                        _readTID = (bool)Value; return;
                    case "TidBytesCount":
                        {
                            var bytesCount = (int)Value;
                            // An odd byte count is rounded down to an even one, so it divides
                            // evenly into 2-byte words; for example, 13 becomes 12, which is 6
                            // words.
                            if (bytesCount % 2 != 0)
                                bytesCount = bytesCount - 1;
                            _tidBytesCount = bytesCount;
                            return;
                        }
                    case "ReadUserMemory":
                        _readUserBank = (bool)Value; return;
                    case "UserMemoryBytesCount":
                        {
                            var bytesCount = (int)Value;
                            if (bytesCount % 2 != 0)
                                bytesCount = bytesCount - 1;
                            _userBytesCount = bytesCount;
                            return;
                        }
                }

                // Names that match no case end here, so an unknown parameter makes SetParameter
                // return false and leaves a message for GetLastError.
                string message = string.Format("Получен неизвесный параметр {0} со значением {1} типа {2}", Name, Value, Value.GetType());
                throw new ArgumentException(message);
            });
        }

        public void Init([MarshalAs(UnmanagedType.IDispatch)] object pConnection)
        {
            ExceptionWrapper(() =>
            {
                // The connection is stored first. ReaderWithQueue_NewRfidPackageAppeared later
                // raises events through the same _1C.Application.AsyncEvent, and the event buffer
                // depth is set on it here to 1000.
                _1C.Application.Instance = pConnection;
                _1C.Application.AsyncEvent.SetEventBufferDepth(1000);
            });
        }

        #endregion // IRfidDriver1CImpl Members

        #region RFID Driver Functions

        public bool OpenSessionRFID([MarshalAs(UnmanagedType.BStr)] string DeviceID)
        {
            return ExceptionWrapper(() =>
            {
                // Resets the once-per-session demo warning before starting. The reset happens
                // before the Id check, so it applies even when the Id is invalid.
                _licenseErrorWasDisplayedInSession = false;

                TestExistReaderById(IsRussian, DeviceID);

                ReaderWithQueue readerWithQ = _connectedReaders[DeviceID];

                // The lookup uses the current parameter values: the TID and user-memory flags,
                // DueTime, Session, and the byte counts halved into word counts. Parameter changes
                // made afterwards only take effect in the next session.
                readerWithQ.Reader.LookupTagsBegin(
                        int.MaxValue,
                        0,
                        _readTID,
                        _readUserBank,
                        false,
                        DueTime,
                        Session,
                        (uint)(_tidBytesCount / 2),
                        (uint)(_userBytesCount / 2));
            });
        }

        public bool CloseSessionRFID([MarshalAs(UnmanagedType.BStr)] string DeviceID)
        {
            return ExceptionWrapper(() =>
            {
                TestExistReaderById(IsRussian, DeviceID);

                ReaderWithQueue readerWithQ = _connectedReaders[DeviceID];

                // Only the tag lookup stops. The reader stays connected and registered until
                // Close.
                readerWithQ.Reader.LookupTagsEnd();
            });
        }

        public bool GetDataTagsRFID([MarshalAs(UnmanagedType.BStr)] string DeviceID, [MarshalAs(UnmanagedType.BStr)] string PackageID, [MarshalAs(UnmanagedType.BStr)] ref string TagsTable)
        {
            string tagsTable = "";
            // TagsTable is always assigned after the call; it stays empty when the package is
            // missing or in demo mode.
            bool status = ExceptionWrapper(() =>
                {
                    TestExistReaderById(IsRussian, DeviceID);

                    ReaderWithQueue readerWithQ = _connectedReaders[DeviceID];

                    // Resolves the package id that ReaderWithQueue_NewRfidPackageAppeared
                    // forwarded to the host. A null result means the id is not known to this
                    // reader.
                    TagsPackage pack = readerWithQ.GetPackage(PackageID);

                    if (pack != null)
                    {
                        if (pack.IsDemo)
                        {
                            // A demo package stops the running lookup first. The call then fails
                            // with the licence message, which GetLastError returns.
                            readerWithQ.Reader.LookupTagsEnd();
                            var readerId = readerWithQ.Reader.Id;
                            string message = IsRussian ? string.Format("RFID-считыватель с кодом {0} не лицензирован и работает в демо режиме (читает метки не каждый раз)!"
                                                                            , readerId)
                                                       : string.Format("RFID reader with ID = {0} is not licensed, runs in DEMO mode.", readerId);
                            if (!_licenseErrorWasDisplayedInSession)
                            {
                                // The modal box is shown only on the first demo package of a
                                // session. Later ones fail silently apart from the recorded error.
                                MessageBox.Show(message, "Ошибка чтения", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                _licenseErrorWasDisplayedInSession = true;
                            }

                            throw new Exception(message);
                        }

                        tagsTable = ProduceTagsTable(pack.Tags);
                        return;
                    }
                    else
                    {
                        string message = IsRussian ? string.Format("Отсутствет RFID пакет с ID = {0}", PackageID)
                                                   : string.Format("RFID package with ID = {0} is not found.", PackageID);
                        throw new ArgumentException(message);
                    }
                });
            TagsTable = tagsTable;
            return status;
        }

        /// <summary>
        /// A Timeout of zero or less is replaced with 5000 before it reaches WriteLowLevel.
        /// MemoryBank must be 1 for the EPC bank or 2 for user memory.
        /// </summary>
        public bool SaveDataTagRFID([MarshalAs(UnmanagedType.BStr)] string DeviceID, [MarshalAs(UnmanagedType.BStr)] ref string TID, [MarshalAs(UnmanagedType.BStr)] ref string EPC, [MarshalAs(UnmanagedType.BStr)] string Data,
                                     int MemoryBank, int Timeout)
        {
            if (Timeout <= 0)
                Timeout = 5000;

            // The ref parameters are copied to locals because a lambda cannot capture ref
            // parameters.
            string tidHex = TID;
            string epcHex = EPC;
            string data = Data;

            return ExceptionWrapper(() =>
                {
                    if (MemoryBank != 1 && MemoryBank != 2)
                    {
                        string message = IsRussian ? string.Format("MemoryBank имеет недопустимое значение [{0}]. Допустимые значения 1 для EPC, 2 для USER MEMORY",
                                                                        MemoryBank)
                                                   : string.Format("MemoryBank value [{0}] is out of range. Valid values: 1 for EPC, 2 for USER MEMORY",
                                                                        MemoryBank);

                        throw new ArgumentException(message);
                    }

                    TestExistReaderById(IsRussian, DeviceID);

                    ReaderWithQueue readerWithQ = _connectedReaders[DeviceID];
                        
                    RfidReader reader = readerWithQ.Reader;

                    TargetTagFilter filter = null;
                    var isRRU9809 = reader.Id.Contains("RRU9809USBL", StringComparison.InvariantCultureIgnoreCase);

                    // For readers matched by isRRU9809, a given TID is checked by reading the
                    // tag's actual TID through its EPC, instead of being used as a write filter.
                    if (isRRU9809 && !string.IsNullOrWhiteSpace(tidHex))
                    {
                        // The TID word count is the string length divided by 4, since each 16-bit
                        // word takes four hex characters; for example, 24 characters give 6 words.
                        reader.InternalLookupParams.TidWordsCount = (uint)tidHex.Length / 4;
                        // Try couple of time to accept correct tid...
                        RfidTag.TID_BANK tid = null;
                        LoopHelper.Do(5000, 5, () =>
                                                {
                                                    tid = reader.ReadTID(epcHex, 0);
                                                    return tid != null;
                                                }, ok =>
                                                                    {
                                                                        // The TID that was read must match the requested
                                                                        // one, ignoring case, or the write is refused before
                                                                        // anything is written.
                                                                        if (!tid.BinaryString.EqualsIgnoreCase(tidHex))
                                                                        {
                                                                            string message = IsRussian ? "Попытка записать метку с другим TID"
                                                                                                       : "Trying write to tag with another TID";
                                                                            throw new Exception(message);
                                                                        }
                                                                    });
                    }

                    // The TID filter is used when a TID is given and the reader is not isRRU9809.
                    // Otherwise the EPC filter is used. For an isRRU9809 reader with a TID but no
                    // EPC, this falls through to the "EPC or TID is required" error.
                    if (!string.IsNullOrWhiteSpace(tidHex) && !isRRU9809)
                        filter = TargetTagFilter.CreateByTID(tidHex);
                    else if (!string.IsNullOrWhiteSpace(epcHex))
                        filter = TargetTagFilter.CreateByTagId(epcHex);
                    else
                    {
                        string message = IsRussian ? string.Format("Для идентификации записываемой метки требуется EPC или TID", DeviceID)
                                                   : string.Format("EPC or TID is required for tag identification", DeviceID);
                        throw new ArgumentException(message);
                    }

                    TagDataForWriting dataForWrite = null;
                    // MemoryBank was already limited to 1 or 2 above, so one of these two branches
                    // always sets dataForWrite.
                    if (MemoryBank == 1)
                        dataForWrite = TagDataForWriting.CreateForTagId(data);
                    else if (MemoryBank == 2)
                        dataForWrite = TagDataForWriting.CreateForUserBank(data);

                    try
                    {
                        reader.WriteLowLevel(filter, dataForWrite, Timeout, _lockTag);
                    }
                    catch (NotSupportedException)
                    {
                        // Not support TID bank in the `MB_UII` operation.
                        if (filter.BankType == RfidBankId.TID && !string.IsNullOrEmpty(epcHex))
                        {
                            filter = TargetTagFilter.CreateByTagId(epcHex);
                            reader.WriteLowLevel(filter, dataForWrite, Timeout, _lockTag);
                        }
                        else
                            throw;
                    }
                });
        }

        #endregion // IRfidDriver1CImpl Driver Functions

        #region Обработка входящих событий от считывателей

        /// <summary>
        /// Подписчик на событие инвентаря получен новый пакет покетов с метками
        /// </summary>
        void ReaderWithQueue_NewRfidPackageAppeared(object sender, ReaderWithQueue.PackageEventArgs e)
        {
            // Forwards each new package to the host as an external event with the reader Id as
            // source, "RFID" as the event name and the package id as data. Errors here are
            // recorded rather than thrown back into the reader's event.
            ExceptionWrapper(() =>
                {
                    string url = e.ReaderId;
                    string packId = e.PackageId;

                    _1C.Application.AsyncEvent.ExternalEvent(url, "RFID", packId);
                });
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // When the thrown object is not an Exception, null is stored, and GetLastError treats
            // that as no pending error.
            Exception ex = e.ExceptionObject as Exception;
            _lastException = ex;
            _log.Write(ex);
        }

        private void TestExistReaderById(bool isRussian, string readerId)
        {
            if (!_connectedReaders.ContainsKey(readerId))
            {
                // The Id is put into the message, so a wrong DeviceID can be seen in
                // GetLastError's text.
                string message = isRussian ? string.Format("Отсутствет подключённый ридер с ID = {0}", readerId) 
                                           : string.Format("Reader with ID = {0} is not opened.", readerId);
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// Формирует таблицу значений, состоящую из тэгов
        /// </summary>
        /// <param name="tags">Массиф из меток для добавления в таблицу значений</param>
        /// <returns>Таблица значений, состоящая из тэгов</returns>
        private string ProduceTagsTable(RfidTag[] tags)
        {
            // Builds, for example, <Table><Tag EPC="..." TID="..." USER="..."/></Table>. EPC and
            // TID attributes are always written, with TID empty when the tag has none; USER is
            // written only when the tag has user memory.
            var root = new XElement("Table");
            XDocument tagsXml = new XDocument(root);
            foreach (RfidTag tag in tags)
            {
                var xTag = new XElement("Tag");
                root.Add(xTag);

                XAttribute epc, tid, user;

                string epcStr = tag.TagId;
                string tidStr = GetBinaryString(tag.TID);
                epc = new XAttribute("EPC", epcStr);
                tid = new XAttribute("TID", tidStr);

                xTag.Add(epc);
                xTag.Add(tid);

                if (tag.USER != null)
                {
                    string userStr = GetBinaryString(tag.USER);

                    user = new XAttribute("USER", userStr);
                    xTag.Add(user);
                }
            }

            // XDocument.ToString omits the XML declaration, so the UTF-8 declaration is prepended
            // by hand.
            string tagsTable = @"<?xml version=""1.0"" encoding=""UTF-8"" ?>" + tagsXml.ToString();

            return tagsTable;
        }

        private string GetBinaryString(IBank bank)
        {
            if (bank != null)
                return bank.BinaryString;
            else
                return string.Empty;
        }

        /// <summary>
        /// Central error path for the COM methods: any exception becomes a false return, is logged,
        /// and is kept for GetLastError instead of reaching the host.
        /// </summary>
        private bool ExceptionWrapper(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception exc)
            {
                _lastException = exc;
                _log.Write(exc);
                return false;
            }
        }

        private void GetMessageRecursive(Exception ex, ref string message)
        {
            if (message == null)
                message = string.Empty;

            if (ex != null)
                message += ex.Message;

            if (ex.InnerException != null)
            {
                message += " -> ";
                GetMessageRecursive(ex.InnerException, ref message);
            }
        }

        private void CreateNewUrlParameter()
        {
            // The name is "Url_" followed by a GUID in "N" format, which is 32 hex digits without
            // dashes. It is saved at once, so GetParameters and later instances see it.
            string newparam = string.Format("Url_{0}", Guid.NewGuid().ToString("N"));
            Settings.Instance.UrlParameterName = newparam;
            Settings.Instance.Save();
        }

        public bool InstallFile()
        {
            OpenFileDialog dialog = new OpenFileDialog
                         {
                             Title = "Установка файла лицензии",
                             Filter = "xml файл (*.xml)|*.xml",
                             DefaultExt = "xml",
                             CheckFileExists = true
                         };

            // Cancelling the dialog, or getting no file name, returns false without an error.
            if ((dialog.ShowDialog() == DialogResult.OK) && (!string.IsNullOrEmpty(dialog.FileName)))
            {
                // A file that fails verification is neither copied nor kept; the exception is what
                // DoAdditionalAction reports.
                if (!LicenseManager.VerifyLicense(dialog.FileName))
                {
                    throw new Exception("Некорректный файл лицензии!");
                }

                var directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                                             "Alnotor", "Licenses");
                // Access is granted only when the folder is created here; an existing folder keeps
                // its permissions.
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                    IOHelper.GrantAccess(directory);
                }
                var filePath = Path.Combine(directory, dialog.SafeFileName);

                // File.Copy without overwrite throws when a file with the same name already exists
                // in the licence folder, so reinstalling the same file name fails.
                File.Copy(dialog.FileName, filePath);
                return true;
            }
            return false;
        }


        #endregion // Обработка входящих событий от считывателей
    }

    /// <summary>
    /// Persists the generated URL parameter name. The driver constructor reads it, and
    /// CreateNewUrlParameter writes and saves it.
    /// </summary>
    public class Settings : ConfigBase<Settings, ManagedCOMDriver1CApp>
    {
        public Settings()
        {
            // Automatic reloading is turned off, so the in-memory value changes only when the
            // driver sets it.
            this.AutoReload = false;
        }
        /// <summary>
        /// Имя параметра URL, которым оперирует 1С. Конфигурируется через файл.
        /// </summary>
        public string UrlParameterName { get; set; }
    }

    // Used to keep tag packages being read on background and ready for consumer.
    public class TagsPackage
    {
        /// <summary>
        /// One counter shared by all packages. Ids run "RfidTagsPackage#0", "RfidTagsPackage#1" and
        /// so on, for the lifetime of the process.
        /// </summary>
        static int lastPackageId;

        public TagsPackage(RfidTag[] tags)
        {
            this.Tags = tags;
            this.PackageId = "RfidTagsPackage#" + lastPackageId++;
            // One tag whose text form contains "DEMO" in any case marks the whole package as demo,
            // and GetDataTagsRFID then refuses it.
            this.IsDemo = tags.Any(x => x.ToString().Contains("DEMO", StringComparison.InvariantCultureIgnoreCase));
        }

        public RfidTag[] Tags { get; private set; }

        public string PackageId { get; private set; }

        public bool IsDemo { get; private set; }
    }
}
