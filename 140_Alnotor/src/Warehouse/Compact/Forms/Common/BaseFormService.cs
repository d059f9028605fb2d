using System;
using System.Threading;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;

using Alnotor;
using Alnotor.Warehouse.Compact.Forms.Common;
using Alnotor.Warehouse.Compact.Infrastructure.AppSelection;
using Alnotor.Warehouse.Compact.Log;
using Alnotor.Warehouse.Compact.MVVM;
using Alnotor.Warehouse.Compact.Sql;
using Alnotor.Warehouse.Compact.UI;


namespace Alnotor.Warehouse.Compact.Forms.Common
{
  /// <summary>
  /// Explicit values keep the button codes stable if they are stored or compared as integers.
  /// </summary>
  public enum ButtonClickState
  {
    Abort = 0,
    Retry = 1,
    Done  = 2
  }

  /// <summary>
  /// Codes are grouped by hundreds per check: 0 success, 50s abort and ping, 100s network, 200s
  /// server files, 300s version, 400s app identity. Code 206 is not used.
  /// </summary>
  public enum CloudLiteConnectionDiagnosticsStatus
  {
    #region Коды возвращаемые при успешном диагностировании

    /// <summary>
    ///Успейшная работа без ошибок
    /// </summary>
    OK = 0, 

    #endregion


    #region  Коды возвращаемые при получении сигнала от кнопки отмены

    /// <summary>
    /// Успешная отмена операции
    /// </summary>
    OperationAborted = 50,

    #endregion


    #region Коды возвращаемые при диагностировании компонента пинг
    /// <summary>
    /// Успешное выполнение пинг теста
    /// </summary>
    PingSuccess = 51,

    /// <summary>
    /// Ошибка выполнения теста пинг
    /// </summary>
    PingFailed = 52,
    #endregion


    #region Коды возвращаемые при диагностировании соединения с Wi-Fi

    /// <summary>
    /// Устройство не подключено к сети Wi-Fi
    /// </summary>
    NotConnectedToNetwork = 100, 

    /// <summary>
    /// Устройство подключено к сети Wi-Fi
    /// </summary>
    ConnectToNetworkOk = 101,

    /// <summary>
    /// Нет доступу в интернет
    /// </summary>
    NoInternetAccess = 102,

    /// <summary>
    /// Не удалось получить значение IP-адреса доступа
    /// </summary>
    GetDeviceIpAddressFailed = 103,

    /// <summary>
    /// Удачное получение  значения IP-адреса доступа
    /// </summary>
    GetDeviceIpAddressOk = 104,
    #endregion

    #region Коды возвращаемые при диагностировании соединения с сервером CloudLite

    /// <summary>
    /// Установлено соединение с сервером CloudLite
    /// </summary>
    ConnectionToCloudLiteOk = 200, 

    /// <summary>
    /// Соединение с сервером CloudLite не установленно
    /// </summary>
    NoConnectionToCloudLite = 201,

    /// <summary>
    /// Доступ к файлам имининистрирования и хранения данных на сервере CloudLite получен
    /// </summary>
    CloudLiteAccessConfirmed = 202,

    /// <summary>
    /// Доступ к файлам CloudLite запрещен
    /// </summary>
    CloudLiteAccessDeclined = 203,

    /// <summary>
    /// Доступ к файлам CloudLite не подтвержден
    /// </summary>
    CloudLiteAccessNotConfirmed = 204,

    /// <summary>
    /// Поврежденные локальные файлы CloudLite
    /// </summary>
    CloudLiteLocalFilesCorrupted = 205,

    /// <summary>
    /// Доступ к общим файлам CloudLite подтвержден
    /// </summary>
    CloudLiteSharedFilesOk = 207,

    /// <summary>
    /// Файлы на сервере CloudLite либо отсутствуют, либо повреждены
    /// </summary>
    CloudLiteFoundSharedFilesError = 208,

    /// <summary> 
    /// Доступ к локальным файлам CloudLite подтвержден
    /// </summary>
    CloudLiteLocalFilesOk = 209,

    #endregion

    #region Коды возвращаемые при диагностировании совместимости версии с сервером CloudLite

    /// <summary>
    /// Версия приложения совместима с сервером CloudLite
    /// </summary>
    VersionCompatibleOk = 300,

    /// <summary>
    /// Версия приложения не совместима с сервером CloudLite
    /// </summary>
    VersionCompatibleNotOk = 301,

    /// <summary>
    /// Для совместимости необходимо обновить  приложение
    /// </summary>
    VersionCompatibleUpdateApp = 302, 

    /// <summary>
    /// Невозможно обновить приложение в автоматическом режиме. Необходимо скачать дистрибутив.
    /// </summary>
    VersionCompatibleCannotUpdate = 303,

    /// <summary>
    /// Невозможно соединиться с сервером json файлов api
    /// </summary>
    VersionCompatibleCannotConnect = 304,

    /// <summary>
    /// Для совместимости необходимо установить  приложение
    /// </summary>
    VersionCompatibleInstallApp = 305,

    /// <summary>
    /// Версии схем данных приложения и сервера различаются.
    /// </summary>
    AppSchemaNotOk = 306,

    /// <summary>
    /// Режим оффлайн. Обновление приложения невозможно. Необходимо установить версию приложения вручную.
    /// </summary>
    VersionCompatibleCannotUpdateOffline = 307,

    #endregion

    #region Коды возвращаемые при диагностировании совпадения идентификатора приложения и конфигурации

    /// <summary>
    /// Идентификатор приложения не соответствует установленной конфигурации.
    /// </summary>
    AppIdNotOk = 400,

    /// <summary>
    /// Идентификатор приложения соответствует установленной конфигурации.
    /// </summary>
    AppIdOk = 401
    #endregion

  }

  /// <summary>
  /// Same grouping as the CloudLite codes, but several values differ: ping success is 53 here, and
  /// the app identity codes start at 402. Convert between the two enums by name, not by number.
  /// </summary>
  public enum LocalConnectionDiagnosticsStatus
  {
    #region Коды возвращаемые при успешном диагностировании

    /// <summary>
    ///Успейшная работа без ошибок
    /// </summary>
    OK = 0,

    #endregion


    #region  Коды возвращаемые при получении сигнала от кнопки отмены

    /// <summary>
    /// Успешная отмена операции
    /// </summary>
    OperationAborted = 50,

    #endregion

    #region Коды возвращаемые при диагностировании компонента пинг

    /// <summary>
    /// Состояние тестирования конфигурации файлов - неисповедимый стейт
    /// </summary>
    Default = 51,

    /// <summary>
    /// Ping failure is 52 in both enums.
    /// </summary>
    PingFailed = 52,

    PingSuccess = 53,

    #endregion

    #region Коды возвращаемые при диагностировании соединения с Wi-Fi

    /// <summary>
    /// Устройство не подключено к сети Wi-Fi
    /// </summary>
    NotConnectedToNetwork = 100,

    /// <summary>
    /// Устройство подключено к сети Wi-Fi
    /// </summary>
    ConnectToNetworkOk = 101,

    /// <summary>
    /// Не удалось получить значение IP-адреса доступа
    /// </summary>
    GetDeviceIpAddressFailed = 102,

    /// <summary>
    /// Удачное получении значения  IP-адреса доступа
    /// </summary>
    GetDeviceIpAddressOk = 103,

    /// <summary>
    /// Хост устройства не принадлежит ни одной из подсетей
    /// </summary>
    HostNotInAnySubnet = 150,

    #endregion

    #region Коды возвращаемые при диагностировании соединения с сервером приложения

    /// <summary>
    /// Адрес сервера приложения не корректный
    /// </summary>
    AppServerAddressNotOk = 200, 

    /// <summary>
    /// Адрес сервера приложения корректный
    /// </summary>
    AppServerAddressOk = 201,


    /// <summary>
    /// Порт доступен
    /// </summary>
    AppServerPortAvailable = 202,


    /// <summary>
    /// Порт не доступен
    /// </summary>
    AppServerPortNotAvailable = 203,

    #endregion

    #region Коды возвращаемые при диагностировании совместимости версии с сервером приложения

    /// <summary>
    /// Версия приложения совместима с сервером QA
    /// </summary>
    VersionCompatibleOk = 300,

    /// <summary>
    /// Версия приложения не совместима с сервером QA
    /// </summary>
    VersionCompatibleNotOk = 301,

    /// <summary>
    /// Для совместимости необходимо обновить  приложение
    /// </summary>
    VersionCompatibleUpdateApp = 302,

    /// <summary>
    /// Невозможно обновить приложение в автоматическом режиме. Необходимо скачать дистрибутив.
    /// </summary>
    VersionCompatibleCannotUpdate = 303,

    /// <summary>
    /// Невозможно соединиться с сервером json файлов api
    /// </summary>
    VersionCompatibleCannotConnect = 304,


    /// <summary>
    /// Для совместимости необходимо установить  приложение
    /// </summary>
    VersionCompatibleInstallApp = 305,

    /// <summary>
    /// Версии схем данных приложения и сервера различаются.
    /// </summary>
    AppSchemaNotOk = 306,


    /// <summary>
    /// Режим оффлайн. Обновление приложения невозможно. Необходимо установить вресию приложения вручную.
    /// </summary>
    VersionCompatibleCannotUpdateOffline = 307,
    #endregion

    #region Коды возвращаемые при диагностировании соединения с мобильным приложением

    /// <summary>
    /// Соединение с приложением сервера не корректно
    /// </summary>
    AppNotOk = 400, 

    /// <summary>
    /// Соединение с приложением сервера корректно
    /// </summary>
    AppOk = 401,

    /// <summary>
    /// Идентификатор приложения соответствует установленной конфигурации
    /// </summary>
    AppIdOk = 402,

    /// <summary>
    /// Идентификатор приложения не соответствует установленной конфигурации
    /// </summary>
    AppIdNotOk = 403,

    /// <summary>
    /// Статус сервера приложения активен
    /// </summary>
    AppStatusOk = 404,

    /// <summary>
    /// Доступ запрещен (в случае запроса проверки статуса
    /// сервера приложения при выключенной настройке
    /// "Block inactive handlers" )
    /// </summary>
    AppUnauthorize = 405,

    /// <summary>
    /// Статус сервера приложения неактивен
    /// </summary>
    AppStatusNotOk = 406

    #endregion
  }

  public enum TitleForm
  {
    SubTitle = 0,
    Title = 1
  }

  /// <summary>
  /// Builds each stage of the diagnostic screen; every view takes the token so building can stop
  /// when the run is cancelled.
  /// </summary>
  public interface IConnectionDiagnosticFormProvider
  {
    void Initialize(Context context);

    LinearLayout GetWaitContentView(CancellationToken token);

    LinearLayout GetDiagnosticResultView(CancellationToken token);

    LinearLayout GetAbortedDiagnosticView(CancellationToken token);

    LinearLayout GetViewAfterCompleteDiagnostic(CancellationToken token);

    /// <summary>
    /// Reports Abort, Retry or Done from the form buttons to the diagnostic flow.
    /// </summary>
    event Action<ButtonClickState>  ButtonClicked;

    /// <summary>
    /// Carries the new text and whether it belongs to the title or the subtitle.
    /// </summary>
    event Action<string, TitleForm> TitleFormChanged;
  }
}
