using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Web.Services.Protocols;
using MelleVia.Server;
using System.Reflection;
using MelleVia.Etc;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection.DataAccess;

namespace MelleVia
{
    /// <summary>
    /// Удаленный считыватель
    /// </summary>
    /// <remarks>
    /// <para>Обращения к нему выполняются на Rfid сервер,
    /// а уже он непосредственно работает с RfS считывателями</para>
    /// </remarks>
    [ComVisibleAttribute(false)]
    public class RfidRemoteReader : RfidReader
    {
        public static string PASSIVE_MODE_VALUE = "passive";
        private string _serverReaderUrl;
        private string _creationUrl;
        private RfidServerReaderInfo _serverReader;
        private RfidServiceApi _serverApi;
        RemoteRfidReaderEventDispatcher _eventDisp;
        private bool _wasConnectToRemoteReader;

        static RfidServerApiSettings _apiSettings;
        /// <summary>
        /// Settings load once per process; a failed load falls back to defaults, and the save
        /// writes them back so the settings store holds every field. Save errors are swallowed so
        /// type initialization never fails.
        /// </summary>
        static RfidRemoteReader()
        {
            try
            {
                _apiSettings = RfidServerApiSettings.Load();
            }
            catch
            {
                _apiSettings = new RfidServerApiSettings();
            }
            try
            {
                _apiSettings.Save();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Адрес, используемый по умолчанию для подключения к серверу инвентаризации 
        /// </summary>
        /// <remarks>
        /// <para>Значение показывается в настройках интервентаризации</para>
        /// </remarks>
        public static string ServerAddress
        {
            get { return _apiSettings.RemoteReaderServerAddress; }
            // Every assignment is saved at once; a failed save leaves the new value in memory
            // only.
            set { _apiSettings.RemoteReaderServerAddress = value; try { _apiSettings.Save(); } catch { } }
        }

        bool _disposed;

        /// <summary>
        /// Создает новый экземпляр удаленного считывателя
        /// </summary>
        /// <param name="rdrUrl">Адрес</param>
        /// <remarks>
        /// <para>Url в данном случае указывается в расширенном формате
        /// Сначала указывается имя или адрес Rfid сервера,
        /// затем после двоеточия guid удаленного считывателя</para>
        /// <para>За параметрами подключения к Rfid серверу обращаетесь
        /// к классу настроек <see cref="ServerAddress"/></para>
        /// </remarks>
        public RfidRemoteReader(ReaderUrl rdrUrl)
            : base(rdrUrl.ToString(true))
        {
            _eventDisp = new RemoteRfidReaderEventDispatcher(this);
            _creationUrl = rdrUrl.ToString(true);

            // The reader part of the URL is parsed without the extended prefix, and its
            // Manufacturer field is what the server knows this reader by in GetReader.
            ReaderUrl url = ParseUrl(rdrUrl.ToString(false));
            _serverReaderUrl = url.Manufacturer;
        }

        /// <summary>
        /// Освобождает все ресурсы, занятые считывателем
        /// </summary>
        public override void Dispose()
        {
            // Dispose may run more than once; only the first call does the work, and errors during
            // teardown are swallowed so the flag is still set.
            if (_disposed)
                return;

            try
            {
                base.Dispose();
                // Locking here keeps the service proxy from being aborted and nulled while another
                // locked section still uses it.
                lock (this)
                {
                    _eventDisp.Dispose();

                    if (_serverApi != null)
                    {
                        // Abort cuts off a pending call before Dispose; without it a long
                        // GetEvents poll could hold the dispatcher thread.
                        _serverApi.Abort();
                        _serverApi.Dispose();
                        _serverApi = null;
                    }
                }
            }
            catch
            {
            }
            _disposed = true;
        }
       

        /// <summary>
        /// The last LookupTagsBegin arguments are kept so Reconnect can restart the passive lookup
        /// with the same parameters.
        /// </summary>
        private bool _lookupTagsStarted;
        private int _lastLookupReadTime;
        private uint _lastLookupPassword;
        private bool _lastLookupReadTid;
        private bool _lastLookupReadUser;
        private bool _lastLookupReadReserved;
        private int _lastLookupDueTime;
        private int _lastLookupSession;
        private uint _lastLookupTidReadWordsCount;
        private uint _lastLookupUserReadWordsCount;


        private object _lockDisconnectImpl = new object();
        #region Cерверная обработка событий считывателя
        /// <summary>
        /// Получает список событий при помощи сервера, в случае успеха
        /// заносит в текущее событие
        /// </summary>
        /// <returns></returns>
        public RfidServerReaderEventList GetEvents()
        {
            string res = "";
            try
            {
                // The server holds the poll for up to 2 * 1000 = 2000 ms. An empty answer means no
                // events and gives null.
                res = ServerApi.ReaderGetEvents(ServerReader.ConnectionId, 2 * 1000);
                if (!string.IsNullOrEmpty(res))
                    return (RfidServerReaderEventList)DeserializeObject(res);
            }
            catch(Exception ex)
            {
                // A dropped connection is recovered here and null is returned, so the polling loop
                // keeps going instead of ending.
                if (IsConnectionBrokedException(ex))
                    Reconnect();
            }
            return null ;
        }

        /// <summary>
        /// Формирует массив rfid тегов из коллекции, получаемой в результате Binary Serialization
        /// </summary>
        /// <param name="tags"></param>
        /// <returns></returns>
        private RfidTag[] CreateTagArrayFromServerCollection(RfidServerTagCollection tags)
        {
            if (tags == null || tags.Count <= 0)
                return new RfidTag[0];
            // Tags get this reader's creation URL, so handlers see the local URL and not the
            // server's.
            tags.SetReaderUrl(Url);

            RfidTag[] readTags = new RfidTag[tags.Count];
            for (int i = 0; i < tags.Count; i++)
                readTags[i] = tags[i].Tag;

            return readTags;
        }

        /// <summary>
        /// Генерирует события чтения при помощи соответствующего сообщения сервера
        /// </summary>
        /// <param name="ev"></param>
        private void ProcessServerReadEvent(RfidServerReaderEvent ev)
        {
            RfidTag[] tags = CreateTagArrayFromServerCollection(ev.EventArgs as RfidServerTagCollection);
            // An event with no tags, or with arguments of another type, raises nothing.
            if (tags.Length == 0)
                return;

            // дергаем событие
            RfidReadEventArgs evargs = new RfidReadEventArgs(tags);
            base.OnSuccessfulRead(evargs);
        }

        /// <summary>
        /// Генерирует события остановки чтения при помощи соответствующего сообщения сервера
        /// </summary>
        /// <param name="ev"></param>
        private void ProcessServerLookupTagsEnded(RfidServerReaderEvent ev)
        {
            LookupTagsEndType reason = (LookupTagsEndType)ev.EventArgs;

            // дергаем событие
            LookupTagsEndedEventArgs evargs = new LookupTagsEndedEventArgs(this, reason);
            base.OnLookupTagsEnded(evargs);
        }

        /// <summary>
        /// Генерирует события изменения тегов при помощи соответствующего сообщения сервера
        /// </summary>
        /// <param name="ev"></param>
        private void ProcessTagChangedEvent(RfidServerReaderEvent ev)
        {
            RfidTag[] tags = CreateTagArrayFromServerCollection(ev.EventArgs as RfidServerTagCollection);
            if (tags.Length == 0)
                return;

            // дергаем событие
            RfidTagChangedEventArgs evargs = new RfidTagChangedEventArgs(tags);
            base.OnSuccessfulChanged(evargs);
        }

        /// <summary>
        /// Генерирует события появления тегов при помощи соответствующего сообщения сервера
        /// </summary>
        /// <param name="ev"></param>
        private void ProcessTagAppearedEvent(RfidServerReaderEvent ev)
        {
            RfidTag[] tags = CreateTagArrayFromServerCollection(ev.EventArgs as RfidServerTagCollection);
            if (tags.Length == 0)
                return;

            // дергаем событие
            RfidTagAppearedEventArgs evargs = new RfidTagAppearedEventArgs(tags);
            base.OnTagAppeared(evargs);
        }

        /// <summary>
        /// Генерирует события пропаданий тегов при помощи соответствующего сообщения сервера
        /// </summary>
        /// <param name="ev"></param>
        private void ProcessTagDisappearedEvent(RfidServerReaderEvent ev)
        {
            RfidTag[] tags = CreateTagArrayFromServerCollection(ev.EventArgs as RfidServerTagCollection);
            if (tags.Length == 0)
                return;

            // дергаем событие
            RfidTagDisappearedEventArgs evargs = new RfidTagDisappearedEventArgs(tags);
            base.OnTagDisappeared(evargs);
        }

        /// <summary>
        /// Обоновляет данные о состоянии, при помощи соответствующего сообщения сервера
        /// </summary>
        /// <param name="ev"></param>
        private void ProcessServerStatusEvent(RfidServerReaderEvent ev)
        {
            RfidReaderStatusData dstatus = (RfidReaderStatusData)ev.EventArgs;
            // The status object is built with a null owner and dropped after SetData, so a status
            // event raises no local event.
            RfidReaderStatus status = new RfidReaderStatus(null);
            status.SetData(dstatus);
        }

        /// <summary>
        /// Обрабатывает сообщения сервера, обновляя данные тегов и генерируя соответствующие события
        /// </summary>
        /// <param name="ev"></param>
        public void ProcessServerEvent(RfidServerReaderEvent ev)
        {
            try
            {
                // Events are matched by the short type name only. Names that match nothing are
                // silently ignored.
                if (ev.EventTypeName == typeof(RfidReaderStatusData).Name)
                {
                    ProcessServerStatusEvent(ev);
                }
                else if (ev.EventTypeName == typeof(RfidReadEventHandler).Name)
                {
                    ProcessServerReadEvent(ev);
                }
                else if (ev.EventTypeName == typeof(LookupTagsEndedEventHandler).Name)
                {
                    ProcessServerLookupTagsEnded(ev);
                }
                else if (ev.EventTypeName == typeof(RfidTagChangedEventHandler).Name)
                {
                    ProcessTagChangedEvent(ev);
                }
                else if (ev.EventTypeName == typeof(RfidTagAppearedEventHandler).Name)
                {
                    ProcessTagAppearedEvent(ev);
                }
                else if (ev.EventTypeName == typeof(RfidTagDisappearedEventHandler).Name)
                {
                    ProcessTagDisappearedEvent(ev);
                }
            }
            catch(Exception ex)
            {
                Log.Write("Ошибка обработки события сервера. " + ex.Message, ex);
            }
        }
        #endregion

        /// <summary>
        /// Возвращает текущий экземпляр класса обращений к серверу.
        /// Если его экземпляр еще не был создан, создает его
        /// </summary>
        private RfidServiceApi ServerApi
        {
            get
            {
                try
                {
                    if (_serverApi == null)
                        _serverApi = RfidServiceApi.CreateRemoteApi();
                    return _serverApi;
                }
                catch (TargetInvocationException ex)
                {
                    _serverApi = null;
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    throw ex;
                }
                catch (Exception ex)
                {
                    _serverApi = null;
                    // This does not reconnect, since a reconnect would come back through this
                    // getter. HandleServerException always ends in a throw here, so the return is
                    // never reached.
                    HandleServerException(ex, false);
                    return null;
                }
            }
        }

        /// <summary>
        /// Возвращает текущий экземпляр информации о считывателе
        /// </summary>
        private RfidServerReaderInfo ServerReader
        {
            get
            {
                try
                {
                    if (_serverReader == null)
                    {
                        // The reader info is cached until Reconnect or ConnectWithPasswordImpl
                        // clears it. An empty answer from the server gives null and is reported as
                        // not found.
                        _serverReader = (RfidServerReaderInfo)DeserializeObject(ServerApi.GetReader(_serverReaderUrl));
                        if (_serverReader == null)
                        {
                            throw new Exception("Удаленный считыватель не найден.");
                        }
                    }
                    return _serverReader;
                }
                catch (TargetInvocationException ex)
                {
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    throw ex;
                }
                catch (Exception ex)
                {
                    HandleServerException(ex, false);
                    return null;
                }
            }
        }

        /// <summary>
        /// Разбирает SOAP ошибку ловя обыкновенное исключение, произошедшее на стороне сервера
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        string ExtractSoapSysExceptionString(Exception ex)
        {
            try
            {
                // This matches the last "---> ...Exception: " marker that the server puts in a
                // SOAP fault message. The text up to the following newline is taken as the
                // server-side error.
                System.Text.RegularExpressions.Regex rg = new System.Text.RegularExpressions.Regex(@".*--->\s*.*Exception: ");

                // может это и обойдется дороже, но сделать-то надо :-/
                System.Text.RegularExpressions.Match mt = rg.Match(ex.Message);

                if (mt == null)
                    return "";

                if (!mt.Success)
                    return "";

                string res = "";
                int index = mt.Index + mt.Length;
                int lstIndex = ex.Message.IndexOf("\n", index);
                // If no newline follows the marker, the result is empty and the caller falls back
                // to rethrowing the original exception.
                if (lstIndex >= 0)
                    res = ex.Message.Substring(index, lstIndex - index);

                return res;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Определяет, произошло ли исключение сервера из-за брошенного соединения
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        private bool IsConnectionBrokedException(Exception ex)
        {
            // These transport statuses count as a lost connection. Other statuses, such as
            // protocol errors, are passed on to the caller.
            if (ex is System.Net.WebException)
            {
                System.Net.WebException webEx = ex as System.Net.WebException;
                switch (webEx.Status)
                {
                    case System.Net.WebExceptionStatus.ConnectFailure:
                    case System.Net.WebExceptionStatus.ConnectionClosed:
                    case System.Net.WebExceptionStatus.ReceiveFailure:
                    case System.Net.WebExceptionStatus.RequestCanceled:
                    case System.Net.WebExceptionStatus.Timeout:
                    case System.Net.WebExceptionStatus.SendFailure:
                        return true;
                }
            }

            // The server reports its own connection loss only through the exception text, so a
            // substring match is used.
            if (ex.Message.IndexOf("ServerConnectionException") >= 0)
                return true;

            return false;
        }

        /// <summary>
        /// Обработка исключения сервера (с переподключением)
        /// </summary>
        /// <param name="ex"></param>
        private void HandleServerException(Exception ex)
        {
            HandleServerException(ex, true);
        }

        /// <summary>
        /// Обработка исключения сервера(Отключение реконнект)
        /// </summary>
        /// <param name="ex"></param>
        private void HandleServerException(Exception ex, bool allowReconnect)
        {
            // Once reconnected, the failed call is not retried; the caller gets its default return
            // value, such as null, zero or "".
            if (allowReconnect && IsConnectionBrokedException(ex))
            {
                Reconnect();
                return;
            }
            else
            {
                // A SOAP fault is turned into an exception that carries the server-side message
                // when one can be extracted. Otherwise the original exception is rethrown.
                SoapException soapEx = ex as SoapException;
                if (soapEx != null)
                {
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    else
                    {
                        string s = ExtractSoapSysExceptionString(ex);
                        if (!string.IsNullOrEmpty(s))
                            throw new Exception("Ошибка Rfid сервера. " + s);
                    }
                }
            }
            throw ex;
        }

        /// <summary>
        /// Переподключает считыватель, если его можно переподключить
        /// </summary>
        private void Reconnect()
        {
            try
            {
                ReaderUrl url = RfidReader.ParseUrl(_creationUrl);
                // Clearing the cached info makes ServerReader fetch it again, because the
                // server-side reader record may have changed.
                _serverReader = null;
                this.ServerReader.ConnectionId = this.ServerApi.ReaderConnect(this.ServerReader.ServerReaderId, url.Mode);
                // Only passive mode needs the lookup restarted; the mode check ignores case.
                if ( String.Compare(url.Mode, PASSIVE_MODE_VALUE, true) == 0 && _lookupTagsStarted )
                {
                    this.LookupTagsBegin_Impl(_lastLookupReadTime, _lastLookupPassword, _lastLookupReadTid, _lastLookupReadUser, _lastLookupReadReserved, _lastLookupDueTime, _lastLookupSession, _lastLookupTidReadWordsCount, _lastLookupUserReadWordsCount);
                }
            }
            catch
            {
                // Reconnect failures are swallowed, so the next server call fails again and
                // triggers another attempt.
                return;
            }
        }

        /// <summary>
        /// Вызывается, когда считыватель установил связь
        /// </summary>
        /// <param name="wasConnected"></param>
        protected override void OnConnectWithPassword(bool wasConnected)
        {
            this.WasConnected = true;
        }

        /// <summary>
        /// Подключается к удаленному считывателю
        /// </summary>
        protected override void ConnectWithPasswordImpl(string userName, string password)
        {
            try
            {
                // This guard makes repeated connects no-ops until a disconnect clears the flag.
                if( !_wasConnectToRemoteReader )
                {
                    ReaderUrl url = RfidReader.ParseUrl(_creationUrl);

                    _serverReader = null;
                    this.ServerReader.ConnectionId = this.ServerApi.ReaderConnect(this.ServerReader.ServerReaderId, url.Mode);

                    // Если поток обработки событий уже запущен - ждем его завершения
                    _eventDisp.WaitDeferredStop();
                    _eventDisp.Stop();

                    // A new dispatcher is used because the old one's deferred-stop thread has
                    // already been started once and cannot start again.
                    _eventDisp = new RemoteRfidReaderEventDispatcher(this);
                    _eventDisp.Start();

                    _wasConnectToRemoteReader = true;
                }
            }
            catch (Exception ex)
            {
                // The flag is cleared before rethrowing so a later connect tries the whole
                // sequence again.
                _wasConnectToRemoteReader = false;
                HandleServerException(ex, false);
            }
        }

        /// <summary>
        /// Выключение заданной антенны по ее номеру 
        /// </summary>
        /// <param name="antennaId">Номер антенны</param>
        public override void DisableAntenna(int antennaId)
        {
            try { this.ServerApi.ReaderDisableAntenna(this.ServerReader.ServerReaderId, antennaId); }
            catch (Exception ex) { HandleServerException(ex); }
        }

        /// <summary>
        /// Обрабатывает исключение, если в сервере что-то пошло не так при использовании метода GetEvents
        /// </summary>
        private void OnGetEventsDisconnect()
        {
            // This runs on the polling path, so it only schedules the stop. A synchronous Stop
            // would join the very thread that calls it.
            lock (_lockDisconnectImpl)
            {
                try
                {
                    if (!_wasConnectToRemoteReader)
                        return;
                    if (this._serverReader != null)
                        this._serverReader.ConnectionId = null;
                    this._eventDisp.DeferredStop();
                }
                catch { }
                // The flag is reset even if the cleanup threw, so IsConnected reports false and a
                // later connect starts fresh.
                _wasConnectToRemoteReader = false;
            }
        }



        /// <summary>
        /// Отключается от удаленного считывателя
        /// </summary>
        protected override void DisconnectImpl()
        {
            lock (_lockDisconnectImpl)
            {
                try
                {
                    if (!_wasConnectToRemoteReader)
                        return;
                    
                    // Polling stops before the server disconnect, so GetEvents does not run
                    // against a connection id that is going away.
                    _eventDisp.Stop();

                    if (_serverReader != null && !string.IsNullOrEmpty(_serverReader.ConnectionId))
                    {
                        try
                        {
                            // Server disconnect errors are ignored; the local state is reset
                            // either way.
                            ServerApi.ReaderDisconnect(_serverReader.ConnectionId);
                        }
                        catch { }

                        _serverReader.ConnectionId = null;
                    }
                }
                catch { }
                _wasConnectToRemoteReader = false;
            }
        }
        public override string DisplayName
        {
            get
            {
                // A display name failure gives an empty string and never triggers a reconnect.
                try { return ServerApi.ReaderDisplayName(ServerReader.ServerReaderId); }
                catch (Exception) { return ""; }
            }
        }

        /// <summary>
        /// Включает заданную антенну
        /// </summary>
        /// <param name="antennaId">Номер антенны</param>
        public override void EnableAntenna(int antennaId)
        {

                try { this.ServerApi.ReaderEnableAntenna(this.ServerReader.ConnectionId, antennaId); }
                catch (Exception ex) { HandleServerException(ex); }
        }
        public void SetGPIOStatus(Int32 index, bool status)
        {

            try { this.ServerApi.ReaderSetGPIOStatus(this.ServerReader.ConnectionId,index, status); }
            catch (Exception ex) { HandleServerException(ex); }
        }

        private RfidRemoteReaderCapabilities _caps;
        /// <summary>
        /// Возвращает информацию о возможностях интерфейса устройства
        /// </summary>
        public override RfidReaderCapabilities GetCapabilities()
        {
            // The capabilities object is created once and cached. The 8 is passed on to
            // RfidRemoteReaderCapabilities as given.
            try { if (_caps == null) _caps = new RfidRemoteReaderCapabilities(this, 8); return _caps; }
            catch (Exception ex) { HandleServerException(ex); return null; }
        }

        /// <summary>
        /// Возвращает уникальный идентификатор считывателя
        /// </summary>
        /// <remarks>
        /// <para>Для разных считывателей он, разумеется, различается</para>
        /// </remarks>
        public override string Id
        {
            get
            {
                try { return this.ServerApi.ReaderId(this.ServerReader.ServerReaderId); }
                catch { return ""; }
            }
        }

        /// <summary>
        /// Возвращает признак того, подключен ли считыватель
        /// </summary>
        public override bool IsConnected
        {
            get
            {
                try
                {
                    // The cheap local checks come first, so a disconnected reader never causes a
                    // server round trip.
                    if (this._serverReader == null)
                        return false;
                    if (string.IsNullOrEmpty(this._serverReader.ConnectionId))
                        return false;

                    if (!_wasConnectToRemoteReader)
                        return false;

                    return ServerApi.ReaderIsConnected(this.ServerReader.ConnectionId);
                }
                catch { return false; }
            }
        }

        #region Методы поиска и чтения
        /// <summary>
        /// Возвращает список тегов в радиусе действия считывателя
        /// </summary>
        /// <param name="readTime">Время чтения в миллисекундах</param>
        /// <param name="password">Пароль доступа</param>
        /// <param name="readTid">Читать ли TID?</param>
        /// <param name="readUser">Читать ли USER?</param>
        /// <param name="readReserved">Читать ли RESERVED?</param>
        /// <returns></returns>
        public override RfidTagCollection LookupTags(int readTime, uint password, bool readTid, bool readUser, bool readReserved)
        {
            try {return (RfidTagCollection)DeserializeObject(this.ServerApi.ReaderLookupTags(this.ServerReader.ServerReaderId, readTime, password, readTid, readUser, readReserved)); }
            catch (Exception ex) { HandleServerException(ex); return null; }
        }

        /// <summary>
        /// Возвращает список тегов в радиусе действия считывателя с фиксированием времени обнаружения
        /// </summary>
        /// <param name="readTime">Время чтения в миллисекундах</param>
        /// <param name="password">Пароль доступа</param>
        /// <param name="readTid">Читать ли TID?</param>
        /// <param name="readUser">Читать ли USER?</param>
        /// <param name="readReserved">Читать ли RESERVED?</param>
        /// <returns></returns>
        public override RfidTagCollection LookupTags(int readTime, int password, bool readTid, bool readUser, bool readReserved, int dueTime, int nSession)
        {
            try { return (RfidTagCollection)DeserializeObject(this.ServerApi.ReaderLookupTagsTime(this.ServerReader.ConnectionId, readTime, (uint)password, readTid, readUser, readReserved, dueTime, nSession)); }
            catch (Exception ex) { HandleServerException(ex); return null; }
        }

        /// <summary>
        /// Начинает асинхронный поиск неограниченного числа тегов  в радиусе действия считывателя
        /// </summary>
        /// <param name="password">Пароль для закрытых областей памяти тегов</param>
        /// <param name="readTid">Следует ли читать TID тегов при опросе</param>
        /// <param name="readUser">Следует ли читать USER тегов при опросе</param>
        /// <param name="readReserved">Следует ли читать RESERVED тегов при опросе</param>
        /// <returns></returns>
        protected override string LookupTagsBegin_Impl(int readTime, uint password, bool readTid, bool readUser, bool readReserved, int dueTime, int session, uint tidReadWordsCount = 8, uint userReadWordsCount = 32)
        {
            try
            {
                // The saved parameters are updated only after the server accepts the start, so
                // Reconnect replays the last lookup that succeeded.
                string res = this.ServerApi.ReaderLookupTagsBegin(this.ServerReader.ConnectionId, readTime, password, readTid, readUser, readReserved, dueTime); 
                _lookupTagsStarted = true;

                _lastLookupReadTime = readTime;
                _lastLookupPassword = password;
                _lastLookupReadTid = readTid;
                _lastLookupReadUser = readUser;
                _lastLookupReadReserved = readReserved;
                _lastLookupDueTime = dueTime;
                _lastLookupSession = session;
                _lastLookupTidReadWordsCount = tidReadWordsCount;
                _lastLookupUserReadWordsCount = userReadWordsCount;
                
                return res;
            }
            catch (Exception ex) { HandleServerException(ex, false); return ""; }
        }

        /// <summary>
        /// Завершает асинхронную операцию поиска тегов 
        /// </summary>
        public override RfidTagCollection LookupTagsEnd()
        {
            try
            {
                RfidTagCollection res = (RfidTagCollection)DeserializeObject(this.ServerApi.ReaderLookupTagsEnd(this.ServerReader.ConnectionId));
                // The dispatcher drops queued events up to the matching LookupTagsEnded, so
                // handlers do not get stale reads after the call returns.
                _eventDisp.SkipEventProcessingToLookupTagsEnd();
                _lookupTagsStarted = false;
                return res;
            }
            catch (Exception ex) { HandleServerException(ex); return null; }
        }

        /// <summary>
        /// Поиск осуществляется в данный момент?
        /// </summary>
        public override bool LookupTagsInProgress
        {
            // This always reports false, whatever _lookupTagsStarted holds.
            get { return false; }
        }

        /// <summary>
        /// Считывает тег с текущего места, выделяя данные из банка EPCUII
        /// </summary>
        /// <param name="tagId">Идентификатор читаемого тега</param>
        /// <param name="accessPassword">Пароль доступа</param>
        /// <returns>Объект с данными из банка EPCUII либо null, если тег не найден в радиусе действия</returns>
        public override RfidTag.EPCUII_BANK ReadEPCUII(string tagId, int accessPassword)
        {
            try { return (RfidTag.EPCUII_BANK)DeserializeObject(this.ServerApi.ReaderReadEPCUII(this.ServerReader.ServerReaderId, tagId, accessPassword)); }
            catch (Exception ex) { HandleServerException(ex); return null; }
        }

        /// <summary>
        /// Считывает тег с текущего места, выделяя данные из банка RESERVED
        /// </summary>
        /// <param name="tagId">Идентификатор читаемого тега</param>
        /// <param name="accessPassword">Пароль доступа</param>
        /// <returns>Объект с данными из банка RESERVED либо null, если тег не найден в радиусе действия</returns>
        public override RfidTag.RESERVED_BANK ReadRESERVED(string tagId, int accessPassword)
        {
            try { return (RfidTag.RESERVED_BANK)DeserializeObject(this.ServerApi.ReaderReadRESERVED(this.ServerReader.ServerReaderId, tagId, accessPassword)); }
            catch (Exception ex) { HandleServerException(ex); return null; }
        }


        /// <summary>
        /// Считывает тег с текущего места, выделяя данные из банка TID
        /// </summary>
        /// <param name="tagId">Идентификатор читаемого тега</param>
        /// <param name="accessPassword">Пароль доступа</param>
        /// <returns>Объект с данными из банка TID либо null, если тег не найден в радиусе действия</returns>
        public override RfidTag.TID_BANK ReadTID(string tagId, int accessPassword)
        {
            try { return (RfidTag.TID_BANK)DeserializeObject(this.ServerApi.ReaderReadTID(this.ServerReader.ServerReaderId, tagId, accessPassword)); }
            catch (Exception ex) { HandleServerException(ex); return null; }
        }


        /// <summary>
        /// Читает содержимое банка TID указанных тегов, которые в обычном состоянии не видны
        /// При этом на считыватель накладывается паттерн EPC с наиболее широкой маской, позволяющей обратиться к любым тегам
        /// Просмотр банка TID тегов данным методом может прервать работу программ, использующих текущий интерфейс, и вызвать перезагрузку считывателя
        /// </summary>
        /// <param name="readTime">Время выполнения</param>
        /// <param name="accessPassword">Пароль доступа</param>
        /// <returns>Список найденных тегов с содержимым банка TID</returns>
        public override RfidTagCollection ReadTIDs(int readTime, int accessPassword)
        {
            try { return (RfidTagCollection)DeserializeObject(this.ServerApi.ReaderReadTIDs(this.ServerReader.ServerReaderId,readTime, accessPassword)); }
            catch (Exception ex) { HandleServerException(ex); return null; }
        }


        /// <summary>
        /// Считывает тег с текущего места, выделяя данные из банка USER
        /// </summary>
        /// <param name="tagId">Идентификатор читаемого тега</param>
        /// <param name="accessPassword">Пароль доступа</param>
        /// <returns>Объект с данными из банка USER либо null, если тег не найден в радиусе действия</returns>
        public override RfidTag.USER_BANK ReadUSER(string tagId, int accessPassword)
        {
            try { return (RfidTag.USER_BANK)DeserializeObject(this.ServerApi.ReaderReadUSER(this.ServerReader.ServerReaderId, tagId, accessPassword)); }
            catch (Exception ex) { HandleServerException(ex); return null; }
        }


        /// <summary>
        /// Читает содержимое банка USER тегов, которые в обычном состоянии не видны
        /// При этом на считыватель накладывается паттерн EPC с наиболее широкой маской, позволяющей обратиться к любым тегам
        /// Просмотр банка USER тегов данным методом может прервать работу программ, использующих текущий интерфейс, и вызвать перезагрузку считывателя
        /// </summary>
        /// <param name="readTime">Время выполнения</param>
        /// <param name="accessPassword">Пароль доступа</param>
        /// <returns>Список найденных тегов с содержимым банка USER</returns>
        public override RfidTagCollection ReadUSERs(int readTime, int accessPassword)
        {
            try { return (RfidTagCollection)DeserializeObject(this.ServerApi.ReaderReadUSERs(this.ServerReader.ServerReaderId, readTime, accessPassword)); }
            catch (Exception ex) { HandleServerException(ex); return null; }
        }
        #endregion

        /// <summary>
        /// Устанавливает уровень выходной мощности для заданной антенны
        /// </summary>
        /// <param name="antennaId">Антенна, для которой устанавлвиается уровень</param>
        /// <param name="powerLevel">Уровень выходной мощности от 0 до 30</param>
        /// <returns>Фактическое установленное значение выходной мощности</returns>
        public override decimal SetTransmitPower(int antennaId, int powerLevel)
        {
            try { return this.ServerApi.ReaderSetTransmitPower(this.ServerReader.ServerReaderId, antennaId, powerLevel); }
            catch (Exception ex) { HandleServerException(ex); return decimal.Zero; }
        }


        /// <summary>
        /// Присваивает уровень выходной мощности всем антеннам
        /// <para> Метод сохранен для совместимости со старыми версиями </para>
        /// <para> Если вы не знаете, о чем идет речь, значит вы разработчик новой программы и на вас это не распространяется </para>
        /// </summary>
        /// <param name="powerLevel">Уровень выходной мощности от 0 до 30</param>
        /// <returns>Фактическое установленное значение выходной мощности</returns>
        public override uint SetTransmitPower(int powerLevel)
        {
            try { 
                // Antenna -1 is sent for the all-antennas overload. The requested level is
                // returned, not the value the server reports.
                this.ServerApi.ReaderSetTransmitPower(this.ServerReader.ConnectionId, -1, powerLevel);
                } 
                catch (Exception ex) { HandleServerException(ex); }
            return (uint)powerLevel;
        }

        /// <summary>
        /// Возвращает указанный при создании экземпляра класса УРЛ
        /// </summary>
        public override string Url
        {
            get { return _creationUrl; }
        }


        /// <summary>
        /// Записывает новый EPC в память тега
        /// </summary>
        /// <param name="tagId"></param>
        /// <param name="epcuii"></param>
        /// <param name="accessPassword"></param>
        public override void WriteEPCUII(string tagId, ObjectIdentity epcuii, int accessPassword)
        {
            try { this.ServerApi.ReaderWriteEPCUII(this.ServerReader.ServerReaderId, tagId, SerializeObject(epcuii), accessPassword); }
            catch (Exception ex) { HandleServerException(ex); }
        }


        public override void WriteEPCUIIforTID(string tagId, RfidTag.TID_BANK tid, ObjectIdentity epcuii, int accessPassword, bool _lock)
        {
            try
            {
                this.ServerApi.ReaderWriteEPCUIIforTID(this.ServerReader.ServerReaderId, tagId, SerializeObject(tid), SerializeObject(epcuii), accessPassword, _lock);
            }
            catch (Exception ex) { HandleServerException(ex); }
        }

        /// <summary>
        /// Записывает в метки класса mono4 по заданному адресу данных EPC памяти. Переход адреса через границу банков памяти поддерживается.
        /// </summary>
        /// <param name="tagId"></param>
        /// <param name="epcUii"></param>
        /// <param name="userBank"></param>
        /// <param name="accessPassword"></param>
        public override void WriteEpcUiiWithBank(string tagId, ObjectIdentity epcUii, RfidTag.USER_BANK userBank, int accessPassword)
        {
            try { this.ServerApi.ReaderWriteEpcUiiWithBank(this.ServerReader.ConnectionId, tagId, SerializeObject(epcUii), SerializeObject(userBank), accessPassword); }
            catch (Exception ex) { HandleServerException(ex); }
        }

        /// <summary>
        /// Используется для идентификаторов tid.tag b02 и tid.tag m4
        /// </summary>
        /// <param name="filter">Фильтр</param>
        /// <param name="data">Данные для записи</param>
        /// <param name="timeout">Таймаут операции, мс</param>
        public override void WriteLowLevel(TargetTagFilter filter, TagDataForWriting data, int timeout)
        {
            throw new NotImplementedException("Не реализовано для Remote reader");
        }

        /// <summary>
        /// Получает список хранимых тегов (если доступно)
        /// </summary>
        /// <param name="afterTagNumber"></param>
        /// <param name="maxTagCount"></param>
        /// <param name="commandId"></param>
        /// <param name="antennaId"></param>
        /// <param name="lowDate"></param>
        /// <param name="highDate"></param>
        /// <returns></returns>
        public override RfidTagCollection GetStoredTags(string afterTagNumber, string maxTagCount, string commandId, string antennaId, DateTime lowDate, DateTime highDate)
        {
            try
            {
                // Both counts must be decimal integer strings; a parse failure goes through
                // HandleServerException.
                RfidServerTagCollection rscol = (RfidServerTagCollection)RfidServerObjectSerializer.DeserializeObject(this.ServerApi.ReaderGetTags(this.ServerReader.ConnectionId, long.Parse(afterTagNumber), long.Parse(maxTagCount), commandId, antennaId, lowDate, highDate));
                RfidTagCollection col = new RfidTagCollection();
                foreach (RfidServerTag rs in rscol)
                    col.Add(rs.Tag);
                return col;
            }
            catch (Exception ex) { HandleServerException(ex); return null; }
        }

        /// <summary>
        /// Время работы метода чтения тегов (НЕ реализовано)
        /// </summary>
        public override int Timeout
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }


        #region Сериализация
        /// <summary>
        /// Путь, по которому данные будут храниться для кэса
        /// </summary>
        static string ServerPath
        {
            get
            {
                // The cache folder sits under the machine-wide application data folder. A failure
                // to create it is ignored and the path is still returned.
                string res = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    "Alnotor\\RFIDServer");
                if (!System.IO.Directory.Exists(res))
                {
                    try { System.IO.Directory.CreateDirectory(res); }
                    catch { }
                }
                return res;
            }
        }

        static XmlSerializer _serializer = null;
        /// <summary>
        /// Возвращет сериализатр, хранящий информацию о типах в папке AppData
        /// </summary>
        public static XmlSerializer Serializer
        {
            get
            {
                // The lazy creation has no lock. The default reader is set globally before the
                // first serializer is built.
                if (_serializer == null)
                {
                    SerializationContext.DefaultReader = new XmlSerializationReader(ServerPath);

                    _serializer = new XmlSerializer();
                    _serializer.TypeProvider.AddAssembly(typeof(RfidRemoteReader).Assembly);
                }
                return _serializer;
            }
        }
        static string SerializeObject(object obj)
        {
            if (obj == null)
                return null;

            string res = Serializer.Serialize(obj);
            return res;
        }
        static object DeserializeObject(string s)
        {
            if (string.IsNullOrEmpty(s))
                return null;

            object res = Serializer.Deserialize(s);
            return res;
        }
        #endregion
    }

    public class RfidRemoteGPOInfo: RfidGPOInfo
    {
        private RfidRemoteReader _reader;
        private bool _enabled = false;

        public RfidRemoteGPOInfo(RfidRemoteReader reader, int id)
        {
            Id = id;
            _reader = reader;
        }

        public override int Id { get; protected set; }

        public override bool Enable {
            get
            {
                return _enabled;
            }
            set
            {
                // The reader is called before the cached flag changes, so a failing call leaves
                // Enable at its old value.
                _reader.SetGPIOStatus(Id, value);
                _enabled = value;
            }
        }
    }

    public class RfidRemoteReaderCapabilities: RfidReaderCapabilities
    {
        private RfidRemoteReader _reader;
        /// <summary>
        /// This list hides the base class's GPO collection. The GPO override returns it, while the
        /// base GPI and Antennas stay empty.
        /// </summary>
        private RfidGPOInfoCollection _gpo = new RfidGPOInfoCollection();

        public RfidRemoteReaderCapabilities(RfidRemoteReader reader, int count)
        {            
            _reader = reader;
            for (int i = 0; i < count; i++ )
            {
                // GPO ids start at 1, so count 4 gives ids 1 to 4.
                _gpo.Add(new RfidRemoteGPOInfo(this._reader, i + 1));
            }
        }

        public override RfidGPOInfoCollection GPO
        {
            get
            {
                return _gpo;
            }
        }
    }
}
