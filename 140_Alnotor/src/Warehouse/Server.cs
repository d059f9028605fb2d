using System;
using System.Reflection;
using System.Threading;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse {

    [Intellisense( true )]
    /// <summary>
    /// <para xml:lang="en-US">Server object provides an ability to communicate with main server application such as '1C

    ///  applications.

    /// </para>
    /// <para xml:lang="ru-RU">Объект Server предоставялет возможность обмена данными 

    /// с центральным сервером, на котором 

    /// выполняется монитор мобильного клиента.</para>
    /// </summary>
    public class Server : IExpandable {

        [Intellisense( false )]
        public Server() {
        }

        /// <summary>
        /// <para xml:lang="en-US">Checks availability of SOAP exchange method.</para>
        /// <para xml:lang="ru-RU">Проверяет, доступен ли механизм  обмена через соединение.</para>
        /// </summary>
        public bool Available {
            get {
                // Exchange through the server connection is available only when the folder-based
                // exchange mode is off.
                return MainApp.FolderBasedExchange == false;
            }
        }

        /// <summary>
        /// <para xml:lang="en-US">Gets configured or pointed SOAP Web Service URL.</para>
        /// <para xml:lang="ru-RU">Получает URL сервера обмена данными.</para>
        /// </summary>
        public string Url {
            get {
                // Returns an empty string rather than null when no data storage service exists, so
                // callers can treat the result as text without a null check.
                if ( MainApp.DataStorageService != null ) {
                    return MainApp.DataStorageService.GetServerUrl();
                } else {
                    return "";
                }
            }
        }

        /// <summary>
        /// <para xml:lang="en-US">Checks if connection to a server is established. </para>
        /// <para xml:lang="ru-RU">Проверяет наличие связи с сервером</para>
        /// </summary>
        public bool Online {
            get {
                return MainApp.Online;
            }
        }

        /// <summary>
        /// A single shared instance is exposed through Current. The cached IsRemote answers live on
        /// this instance, so they are shared by all callers of Current.
        /// </summary>
        private static Server current = new Server();
        /// <summary>
        /// <para xml:lang="en-US">Returns the Server instance.</para>
        /// <para xml:lang="ru-RU">Получает экземпляр объекта Server.</para>
        /// </summary>
        public static Server Current {
            get { return current; }
        }

        /// <summary>
        /// Replaces the shared instance instead of clearing it, which drops every cached IsRemote
        /// answer. Code that kept a reference to the old instance keeps its old cache.
        /// </summary>
        internal static void Deinitialize() {
            current = new Server();
        }


        /// <summary>
        /// Always returns a new empty collection. Fields are resolved by name through GetField
        /// instead.
        /// </summary>
        [Intellisense( false )]
        public FieldValueCollection Fields {
            get {
                return new FieldValueCollection();
            }
        }
        [Intellisense( false )]
        public PropertyInfo GetProperty( string propertyName, FieldInfoCollection declaredFields ) {
            return null;
        }
        [Intellisense( false )]
        public PropertyInfo[] GetProperties( FieldInfoCollection declaredFields ) {
            return new PropertyInfo[0];
        }

        /// <summary>
        /// The lookup runs in order: public property of Server, then a table from
        /// Environment.Tables, then a remote method call when online. A table name that matches a
        /// property name is therefore never returned as a table. Any exception in any step yields
        /// null, so scripts cannot tell "not found" from "failed".
        /// </summary>
        [Intellisense( false )]
        public object GetField( string fieldName ) {
            try {
                PropertyInfo propertyInfo = typeof ( Server ).GetProperty( fieldName );
                if ( propertyInfo != null ) {
                    return propertyInfo.GetValue( this, null );
                }
                DocumentTableInfo tableInfo = Environment.Tables.FindByName( fieldName );
                if ( tableInfo != null ) {
                    return new ServerTable( tableInfo );
                }

                // When offline, no remote call is attempted and the result is null, the same as an
                // unknown name.
                if ( MainApp.Online == false ) return null;
                return MainApp.DataStorageService.InvokeServerMethod( fieldName );

            } catch {
                return null;
            }
        }

        /// <summary>
        /// Assignments from scripts are ignored, so all fields are read-only.
        /// </summary>
        [Intellisense( false )]
        public void SetField( string fieldName, object value ) {
        }

        /// <summary>
        /// <para xml:lang="en-US">Sends a message to a server. Server is supposed to forward it to the management interface.</para>
        /// <para xml:lang="ru-RU">Посылает сообщение на сервер. на сервере далее отображается в интерфейсе диспетчера.</para>
        /// </summary>
        [Intellisense( false )]
        public string SendMessage( Message message ) {
            return MessageCenter.Send( message );
        }

        /// <summary>
        /// <para xml:lang="en-US">Sends a message.</para>
        /// <para xml:lang="ru-RU">Отправляет сообщение на сервер.</para>
        /// </summary>
        /// <param name="strText">
        /// <para xml:lang="en-US">Message text.</para>
        /// <para xml:lang="ru-RU">Текст сообщения.</para>
        /// </param>
        /// <param name="strAppointment">
        /// <para xml:lang="en-US">A string to specify message appointment. If a message is a part of a request, the string must be a request number. Speciall message names are: '#clinternal'.</para>
        /// <para xml:lang="ru-RU">Строка для указания назначения сообщения. Если сообщение является частью запроса, то строка является номером запроса. Системные сообщения имеют указатель типа #clinternal.</para>
        /// </param>
        /// <param name="fIsError">
        /// <para xml:lang="en-US">True to specify an error.</para>
        /// <para xml:lang="ru-RU">True для посылки сообщения об ошибке.</para>
        /// </param>
        /// <param name="nTtl">
        /// <para xml:lang="en-US">Message life time is seconds. 0 means forewer.</para>
        /// <para xml:lang="ru-RU">Время жизни в сек., -1 бесконечно.</para>
        /// </param>
        /// <returns>
        /// <para xml:lang="en-US">Returns an unique message number.</para>
        /// <para xml:lang="ru-RU">Уникальный номер сообщения.</para>
        /// </returns>
        public string SendMessage( string strText, string strAppointment, bool fIsError, int nTtl ) {
            return MessageCenter.Send( strText, strAppointment, fIsError, nTtl );
        }

        /// <summary>
        /// <para xml:lang="en-US">Sends a system message to a server.</para>
        /// <para xml:lang="ru-RU">Отправляет системное сообщение на сервер.</para>
        /// </summary>
        /// <param name="strText">
        /// <para xml:lang="en-US">Message text.</para>
        /// <para xml:lang="ru-RU">Текст сообщения.</para>
        /// </param>
        /// <param name="fIsError">
        /// <para xml:lang="en-US">True to specify an error.</para>
        /// <para xml:lang="ru-RU">True для посылки сообщения об ошибке.</para>
        /// </param>
        /// <param name="nTtl">
        /// <para xml:lang="en-US">Message life time is seconds. 0 means forewer.</para>
        /// <para xml:lang="ru-RU">Время жизни в сек., -1 бесконечно.</para>
        /// </param>
        /// <returns>
        /// <para xml:lang="en-US">Returns an unique message number.</para>
        /// <para xml:lang="ru-RU">Уникальный номер сообщения.</para>
        /// </returns>
        public string SendSystemMessage( string strText, bool fIsError, int nTtl ) {
            // A system message is an ordinary message sent with the fixed appointment
            // "#clinternal".
            return MessageCenter.Send( strText, "#clinternal", fIsError, nTtl );
        }

        /// <summary>
        /// <para xml:lang="en-US">Returns a connection status.</para>
        /// <para xml:lang="ru-RU">Проверят наличие связи с каким-либо ресурсом.</para>
        /// </summary>
        [Intellisense( false )]
        public bool ConnectionEnabled( string connectionName ) {
            return false;
        }

        #region Processing Event Subscribers

        /// <summary>
        /// Returns three states. False means the folder-based exchange is in use and there is no
        /// remote side at all. Null means the answer is unknown, either because the client is
        /// offline or because the query threw and was logged. True or false otherwise comes from
        /// the server.
        /// </summary>
        private Nullable<bool> InvokeIsRemoteFunc( string eventName )
        {
            if ( MainApp.FolderBasedExchange ) return false;
            if ( MainApp.Online == false ) return null;
            try {
                return MainApp.DataStorageService.IsRemoteEventSubscribed( eventName );
            } catch ( Exception ex ) {
                Log.Write( string.Format( LR.Get( "Unable to determine whether the '{0}'call is being processed" ), eventName ), ex );
                return null;
            }
        }

        private Nullable<bool> isRemoteProductNotFound;
        [Intellisense( false )]
        public bool IsRemoteProductNotFound
        {
            get {
                // Only a definite answer is cached. A null result leaves the field empty, so the
                // server is asked again on the next read after the client comes back online. Until
                // then the property reports false. A cached answer is kept until Deinitialize
                // replaces the instance. The same pattern applies to every IsRemote property
                // below.
                if ( isRemoteProductNotFound.HasValue ) return isRemoteProductNotFound.Value;
                isRemoteProductNotFound = InvokeIsRemoteFunc( "ProductNotFound" );
                if ( !isRemoteProductNotFound.HasValue ) return false;
                return isRemoteProductNotFound.Value;
            }
        }

        private Nullable<bool> isRemoteGetDocumentsList;
        [Intellisense( false )]
        public bool IsRemoteGetDocumentsList
        {
            get 
            {
                if ( isRemoteGetDocumentsList.HasValue ) return isRemoteGetDocumentsList.Value;
                isRemoteGetDocumentsList = InvokeIsRemoteFunc( "GetDocumentsList" );
                if ( !isRemoteGetDocumentsList.HasValue ) return false;
                return isRemoteGetDocumentsList.Value;
            }
        }

        private Nullable<bool> isRemoteGetDocument;
        [Intellisense( false )]
        public bool IsRemoteGetDocument
        {
            get {
                if ( isRemoteGetDocument.HasValue ) return isRemoteGetDocument.Value;
                isRemoteGetDocument = InvokeIsRemoteFunc( "GetDocument" );
                if ( !isRemoteGetDocument.HasValue ) return false;
                return isRemoteGetDocument.Value;
            }
        }

        private Nullable<bool> isRemoteDocumentAdded;
        [Intellisense( false )]
        public bool IsRemoteDocumentAdded
        {
            get {
                if ( isRemoteDocumentAdded.HasValue ) return isRemoteDocumentAdded.Value;
                isRemoteDocumentAdded = InvokeIsRemoteFunc( "DocumentAdded" );
                if ( !isRemoteDocumentAdded.HasValue ) return false;
                return isRemoteDocumentAdded.Value;
            }
        }

        private Nullable<bool> isRemoteDocumentCompleted;
        [Intellisense( false )]
        public bool IsRemoteDocumentCompleted
        {
            get {
                if ( isRemoteDocumentCompleted.HasValue ) return isRemoteDocumentCompleted.Value;
                isRemoteDocumentCompleted = InvokeIsRemoteFunc( "DocumentCompleted" );
                if ( !isRemoteDocumentCompleted.HasValue ) return false;
                return isRemoteDocumentCompleted.Value;
            }
        }

        private Nullable<bool> isRemoteDocumentRemoved;
        [Intellisense( false )]
        public bool IsRemoteDocumentRemoved
        {
            get {
                if ( isRemoteDocumentRemoved.HasValue ) return isRemoteDocumentRemoved.Value;
                isRemoteDocumentRemoved = InvokeIsRemoteFunc( "DocumentRemoved" );
                if ( !isRemoteDocumentRemoved.HasValue ) return false;
                return isRemoteDocumentRemoved.Value;
            }
        }

        private Nullable<bool> isRemoteDocumentAppointed;
        [Intellisense( false )]
        public bool IsRemoteDocumentAppointed
        {
            get {
                if ( isRemoteDocumentAppointed.HasValue ) return isRemoteDocumentAppointed.Value;
                isRemoteDocumentAppointed = InvokeIsRemoteFunc( "DocumentAppointed" );
                if ( !isRemoteDocumentAppointed.HasValue ) return false;
                return isRemoteDocumentAppointed.Value;
            }
        }

        private Nullable<bool> isRemoteDocumentChanged;
        [Intellisense( false )]
        public bool IsRemoteDocumentChanged
        {
            get {
                if ( isRemoteDocumentChanged.HasValue ) return isRemoteDocumentChanged.Value;
                isRemoteDocumentChanged = InvokeIsRemoteFunc( "DocumentChanged" );
                if ( !isRemoteDocumentChanged.HasValue ) return false;
                return isRemoteDocumentChanged.Value;
            }
        }

        private Nullable<bool> isRemoteDocumentReleased;
        [Intellisense( false )]
        public bool IsRemoteDocumentReleased
        {
            get {
                if ( isRemoteDocumentReleased.HasValue ) return isRemoteDocumentReleased.Value;
                isRemoteDocumentReleased = InvokeIsRemoteFunc( "DocumentReleased" );
                if ( !isRemoteDocumentReleased.HasValue ) return false;
                return isRemoteDocumentReleased.Value;
            }
        }

        #endregion

        /// <summary>
        /// <para xml:lang="en-US">Checks connection to a server. Waits for a response for specified number of seconds.</para>
        /// <para xml:lang="ru-RU">Проверяет соединение с сервером обмена данными. Ожидает ответа в течение timeout секунд.</para>
        /// </summary>
        /// <param name="timeout">
        /// <para xml:lang="en-US">Maximum waiting time in seconds.</para>
        /// <para xml:lang="ru-RU">Максимальное время ожидания отклика в секундах.</para>
        /// </param>
        public bool CheckConnection( int timeout ) {
            // Any exception from the service, including a missing service, is reported as no
            // connection.
            try {
                return MainApp.DataStorageService.CheckConnection( timeout );
            } catch {
                return false;
            }
        }


        private AutoResetEvent _eventExchange = new AutoResetEvent( false );

        /// <summary>
        /// <para xml:lang="en-US">Starts a synchronous version of exchange.</para>
        /// <para xml:lang="ru-RU">Запускает синхронную версию обмена.</para>
        /// </summary>
        [Intellisense( false )]
        public void StartExchange( bool showProgress )
        {
            // Blocks the calling thread until the exchanger raises Aborted or Finished. The
            // handlers are attached before Exchange is called so a completion raised during the
            // call is still seen. If neither event is ever raised, this call never returns.
            AdvDataExchanger exchanger = AdvDataExchanger.CurrentExchanger;
            exchanger.Aborted += Exch_Complete;
            exchanger.Finished += Exch_Complete;
            exchanger.ExchangeStarted += Exch_ExchangeStarted;
            exchanger.UnblockDownloadAll();
            // The event is cleared before the exchange starts so that a leftover signal cannot
            // release the wait early. Only Exch_Complete sets it, after it has detached the
            // handlers.
            _eventExchange.Reset();
            exchanger.Exchange(); //start
            _eventExchange.WaitOne(); //wait
        }
        void Exch_ExchangeStarted( object sender, EventArgs e )
        {
            FormStack.Current.ShowWaitMessage( LR.Get( "An exchange is underway!" ), this, false );
        }
        /// <summary>
        /// Handles both Aborted and Finished, so every outcome releases the waiting StartExchange.
        /// It detaches all three handlers first; otherwise a later StartExchange would add a second
        /// set and each event would run twice.
        /// </summary>
        void Exch_Complete( object sender, EventArgs e )
        {
            AdvDataExchanger exchanger = AdvDataExchanger.CurrentExchanger;
            exchanger.ExchangeStarted -= Exch_ExchangeStarted;
            exchanger.Aborted -= Exch_Complete;
            exchanger.Finished -= Exch_Complete;
            // The wait message is hidden before the waiting thread is released, so the caller does
            // not resume while the message is still on screen.
            FormStack.Current.HideWaitMessage( this );
            _eventExchange.Set();
        }
    }
}
