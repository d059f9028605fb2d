/*
 * Defines the cash register error codes as named constants of type long, and gives each member a
 * SimpleDescription attribute holding a Russian message. Zero means success. The negative members,
 * going by their descriptions, cover conditions such as a lost connection, an unexpected answer, a
 * missing print template name, and service or plugin timeouts. The positive members fall into
 * numeric bands: 1 to 241, 10001 to 10015, the single value 11011, 20001 to 20229, 30001 to 30248,
 * 40001 to 40055, 50001 to 50007 and 60001 to 60086. Any long can be cast to this enum, so a
 * number with no member becomes an unnamed value with no attribute, and callers that read
 * descriptions must cope with that case.
 */
using Alnotor.Compact.Common;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Коды ошибок кассы
	/// </summary>
	public enum CashRegisterError : long
	{
		/// <summary>
		/// Zero is the enum's default, so a default(CashRegisterError) or an unassigned field of
		/// this type reads as OK. A success check that compares only with OK treats every other
		/// member as a failure. That includes CTProcessedOK (1) and RAMRestoreOK (20147), whose
		/// descriptions report a successful outcome.
		/// </summary>
		[SimpleDescription("Ошибок нет")]                                       OK = 0,
		/// <summary>
		/// The negative members run from -1 down to -16. Enum.GetValues sorts members by the
		/// unsigned magnitude of their values. For this long-based enum that puts every negative
		/// member after all positive ones, ordered from -16 up to -1, so a listing of members ends
		/// with ConnectionError rather than placing it next to OK.
		/// </summary>
		[SimpleDescription("Нет связи")]                                        ConnectionError = -1,
		/// <summary>
		/// Unknown is a named member and is not the same as an unnamed value produced by casting an
		/// unlisted number. Enum.IsDefined returns true for -2 but false for -9. Any code that
		/// should fold unlisted numbers into Unknown has to do that mapping itself.
		/// </summary>
		[SimpleDescription("Неизвестная ошибка")]                               Unknown = -2,
		/// <summary>
		/// Unexpected replies have two members. This one, -3, is described as an unexpected answer
		/// from the register, and UnexpectedServiceAnswer, -11, as an unacceptable answer from a
		/// service. A check for a bad reply from either source has to test both values.
		/// </summary>
		[SimpleDescription("Неожиданный ответ от кассы")]                       UnexpectedAnswer = -3,
		/// <summary>
		/// UnsupportedReport (-4) is in the negative band, while InvalidReportType (163) in the
		/// first positive band also describes a wrong report type. The two values are distinct, so
		/// a comparison against one does not match the other.
		/// </summary>
		[SimpleDescription("Неподдерживаемый тип отчета")]                      UnsupportedReport = -4,
		/// <summary>
		/// TemplateFileNameEmpty (-5) and TemplatePrintError (-6) cover two separate template
		/// failures. By their descriptions, the first is a template file name that was never set
		/// and the second is a failure while printing the template.
		/// </summary>
		[SimpleDescription("Не задано имя файла шаблона печати")]               TemplateFileNameEmpty = -5,
		[SimpleDescription("Ошибка печати шаблона")]                            TemplatePrintError = -6,
		/// <summary>
		/// The attribute on this line applies to the member on the next line, here
		/// OnlyLastDocumentPrintAllowed with value -7. The same split layout recurs for long
		/// descriptions further down and does not affect any value. By its description, printing is
		/// allowed only for the most recently closed document.
		/// </summary>
		[SimpleDescription("Возможна печать только последнего закрытого документа")]
		OnlyLastDocumentPrintAllowed = -7,
		[SimpleDescription("Не реализованно в ZalvaVik")]                   NotImplemenetedInMS = -8,
		/// <summary>
		/// No member exists for -9: the values go from -8 to -10, so a cast of -9 gives a value
		/// that Enum.IsDefined rejects and whose ToString returns the digits. An over-long shift
		/// has three members in different bands: this one at -10, Shift24 at 136 and FMShift24 at
		/// 240. Code that reacts to a shift over 24 hours has to accept all three.
		/// </summary>
		[SimpleDescription("Невозможно выполнить операцию. Смена превысила 24 часа")]
		UnableExecuteOperationShift24 = -10,
		[SimpleDescription("Недопустимый ответ от сервиса")]                    UnexpectedServiceAnswer = -11,
		/// <summary>
		/// ErrorInitializingService (-12) is described as a failure to start a service. It stays
		/// separate from PluginServiceTimeout (-15), which is described as a wait for an answer
		/// from the plugin that ran out.
		/// </summary>
		[SimpleDescription("Ошибка инициализации сервиса.")]                    ErrorInitializingService = -12,
		/// <summary>
		/// ArgumentFfdNotVer105 (-13) and ArgumentFfdNull (-14) both concern the input used to
		/// build a receipt. By their descriptions, -13 covers parameters that are present but not
		/// enough for the ФФД 1.05 format, and -14 covers parameters that are missing altogether.
		/// </summary>
		[SimpleDescription("Недостаточно параметров для формирования чека ФФД 1.05.")]
		ArgumentFfdNotVer105 = -13,
		[SimpleDescription("Отсутствуют параметры для формирования чека.")]
		ArgumentFfdNull = -14,
		/// <summary>
		/// The two timeout members record where a wait ran out: -15 for the plugin supporting the
		/// register and -16 for the register itself. Other timeouts sit in other bands:
		/// CommandTimeoutExpired (60065), PrinterReadyWaitTimeout (30059), KMCheckTimeoutExpired
		/// (60084) and WebServiceErrorDocumentTimeout (50007). Code handling every timeout must
		/// list each value it cares about.
		/// </summary>
		[SimpleDescription("Превышено время ожидания ответа от плагина поддержки ККТ.")]
		PluginServiceTimeout = -15,
		[SimpleDescription("Превышено время ожидания ответа от ККТ.")]
		KKMConnectTimeout = -16,

		/// <summary>
		/// The first positive band starts here and runs up to 241, with gaps. Its lowest value, 1,
		/// is described as the control tape having been processed without errors, so in this band a
		/// positive number does not by itself mean failure.
		/// </summary>
		[SimpleDescription("Контрольная лента обработана без ошибок")]          CTProcessedOK = 1,
		/// <summary>
		/// Values 2 to 7, and 9, have no member, so the band goes from 1 to 8 and then to 10.
		/// Casting 9 to this enum still produces a valid value of the type, but one with no name
		/// and no SimpleDescription to show.
		/// </summary>
		[SimpleDescription("Неверная цена (сумма)")]                            InvalidSumOrPrice = 8,
		[SimpleDescription("Неверное количество")]                              InvalidQuantity = 10,
		[SimpleDescription("Переполнение счетчика наличности")]                 CashCounterOverflow = 11,
		/// <summary>
		/// UnableExecuteLastOperationStorno (12) and UnableExecuteStornoByCode (13) are both storno
		/// refusals. The description of 13 gives its cause: the receipt holds fewer units with that
		/// item code than the storno asks for. Other storno refusals appear later at 65, 67, 112
		/// and 150, each tied to quantity, presence or sum.
		/// </summary>
		[SimpleDescription("Невозможно сторно последней операции")]             UnableExecuteLastOperationStorno = 12,
		[SimpleDescription("Сторно по коду невозможно (в чеке зарегистрировано меньшее количество товаров с указанным кодом)")]
		UnableExecuteStornoByCode = 13,
		[SimpleDescription("Невозможен повтор последней операции")]             UnableRepeatLastOperation = 14,
		[SimpleDescription("Повторная скидка на операцию невозможна")]          UnableRepeatDiscount = 15,
		[SimpleDescription("Скидка/надбавка на предыдущую операцию невозможна")] UnableDiscountLastOperation = 16,
		[SimpleDescription("Неверный код товара")]                              InvalidWareCode = 17,
		[SimpleDescription("Неверный штрихкод товара")]                         InvalidWareBarcode = 18,
		[SimpleDescription("Неверный формат")]                                  InvalidFormat = 19,
		[SimpleDescription("Неверная длина")]                                   InvalidLength = 20,
		/// <summary>
		/// LockedByDateInput (21) and NeedDateInputAccept (22) both concern date entry on the
		/// register. No member has the value 23, and the band continues at 24.
		/// </summary>
		[SimpleDescription("ККТ заблокирована в режиме ввода даты")]            LockedByDateInput = 21,
		[SimpleDescription("Требуется подтверждение ввода даты")]               NeedDateInputAccept = 22,
		[SimpleDescription("Нет больше данных для передачи ПО ККТ")]            NoDataToSend = 24,
		[SimpleDescription("Нет подтверждения или отмены продажи")]             NoSellAcceptOrCancel = 25,
		/// <summary>
		/// UnbaleEnterModeDueClearReportBreak (26) ties a blocked mode entry to an interrupted
		/// clearing report. EnterModeLocked (30) describes a locked mode entry without naming a
		/// cause. Values 28 and 29 have no member.
		/// </summary>
		[SimpleDescription("Отчет с гашением прерван. Вход в режим невозможен.")]
		UnbaleEnterModeDueClearReportBreak = 26,
		[SimpleDescription("Отключение контроля наличности невозможно (не настроены необходимые типы оплаты).")]
		UnableDisableCashCheck = 27,
		[SimpleDescription("Вход в режим заблокирован")]                        EnterModeLocked = 30,
		/// <summary>
		/// CheckDateTime (31) is a general warning about the clock. DeviceDateTimeLessFMDateTime
		/// (32) names the specific case where the register's time is earlier than the time held in
		/// the ФН.
		/// </summary>
		[SimpleDescription("Проверьте дату и время")]                           CheckDateTime = 31,
		[SimpleDescription("Дата и время в ККТ меньше чем в ФН")]               DeviceDateTimeLessFMDateTime = 32,
		[SimpleDescription("Невозможно закрыть архив")]                         UnableCloseArchive = 33,
		/// <summary>
		/// The band jumps here from 33 to 61, so values 34 to 60 have no member. Members 61 to 67
		/// describe problems with items in the current receipt: not found, a weight barcode with
		/// the wrong quantity, buffer overflow, not enough stock, and storno mismatches.
		/// </summary>
		[SimpleDescription("Товар не найден")]                                  WareNotFound = 61,
		/// <summary>
		/// By its description, WeightBarcodeInvalidQuantity (62) is raised for a weight barcode
		/// registered with a quantity other than 1.000. A weight-barcode item is therefore expected
		/// with a quantity of exactly 1.000.
		/// </summary>
		[SimpleDescription("Весовой штрихкод с количеством <>1.000")]
		WeightBarcodeInvalidQuantity = 62,
		[SimpleDescription("Переполнение буфера чека")]                         ReceiptBufferOverflow = 63,
		[SimpleDescription("Недостаточное количество товара")]                 NotEnoughWareQuantity = 64,
		[SimpleDescription("Сторнируемое количество больше проданного")]
		InvalidStornoQuantity = 65,
		[SimpleDescription("Заблокированный товар не найден в буфере чека")]
		LockedWareNotFoundInReceiptBuffer = 66,
		[SimpleDescription("Данный товар не продавался в чеке, сторно невозможно")]
		StornoWareNotFoundInReceipt = 67,
		/// <summary>
		/// InvalidCommand (70) is followed by a jump to 102, so values 71 to 101 have no member.
		/// </summary>
		[SimpleDescription("Неверная команда от ККТ")]                          InvalidCommand = 70,
		[SimpleDescription("Команда не реализуется в данном режиме ККТ")]
		CommandNotImplementedInMode = 102,
		/// <summary>
		/// As a worked case, casting the long 103 gives NoPaper, and 104 gives
		/// NoConnectionWithReceiptPrinter. These two and PrinterHardwareError (105) are the printer
		/// members of this band. Other printer failures, such as PrinterHeadOverheat (209),
		/// CutterError (20113) and PrinterIsNotReady (30032), are in other bands.
		/// </summary>
		[SimpleDescription("Нет бумаги")]                                       NoPaper = 103,
		[SimpleDescription("Нет связи с принтером чеков")]
		NoConnectionWithReceiptPrinter = 104,
		[SimpleDescription("Механическая ошибка печатающего устройства")]
		PrinterHardwareError = 105,
		[SimpleDescription("Неверный тип чека")]                                InvalidReceiptType = 106,
		[SimpleDescription("Нет больше строк картинки/штрихкода")]
		NoMoreArrayStrings = 107,
		[SimpleDescription("Неверный номер регистра")]                          InvalidRegisterNumber = 108,
		[SimpleDescription("Недопустимое целевое устройство")]                  InvalidTargetDevice = 109,
		[SimpleDescription("Нет места в массиве картинок/штрихкодов")]
		NotEnoughMemoryInArray = 110,
		[SimpleDescription("Неверный номер картинки/штрихкода (картинка/штрихкод отсутствует)")]
		InvalidNumberInArray = 111,
		/// <summary>
		/// Members 112 to 115 compare payment sums with the receipt or the stored cash. The
		/// description of NonCashPaymentSumGreatrReceiptSum (113) matches that of
		/// NonCashPaymentSumGreaterReceiptSum (20077) in meaning, but the two are separate values.
		/// A test for non-cash payment exceeding the total therefore needs both 113 and 20077.
		/// </summary>
		[SimpleDescription("Сумма сторно больше, чем было получено данным типом оплаты")] InvalidStornoSum = 112,
		[SimpleDescription("Сумма не наличных платежей превышает сумму чека")]
		NonCashPaymentSumGreatrReceiptSum = 113,
		[SimpleDescription("Сумма платежей меньше суммы чека")]
		PaymentSumLessReceiptSum = 114,
		[SimpleDescription("Накопление меньше суммы возврата или аннулирования")]
		SumInBoxLessRefundSum = 115,
		[SimpleDescription("Переполнение суммы платежей")]                      PaymentSumOverflow = 117,
		[SimpleDescription("Предыдущая операция незавершена")]                  LastOperationNotFinished = 118,
		[SimpleDescription("Ошибка GSM-модуля")]                                GSMHardwareError = 119,
		[SimpleDescription("Данная модель ККТ не может выполнить команду")]
		CurrentModelInvalidCommand = 122,
		/// <summary>
		/// Values 116, 120 and 121 have no member, so the band goes 115, 117, and later 119, 122,
		/// 123. Discount members here, 123 and 124, describe a wrong discount or markup value and
		/// an operation that is blocked after one.
		/// </summary>
		[SimpleDescription("Неверная величина скидки / надбавки")] InvalidDiscountValue = 123,
		[SimpleDescription("Операция после скидки / надбавки невозможна")] UnableExecuteOperationAfterDiscount = 124,
		[SimpleDescription("Неверная секция")]                                  InvalidSection = 125,
		[SimpleDescription("Неверный вид оплаты")]                              InvalidPaymentType = 126,
		[SimpleDescription("Переполнение при умножении")]                       MultiplicationOverflow = 127,
		[SimpleDescription("Операция запрещена в таблице настроек")] OperationDisabledInSettings = 128,
		[SimpleDescription("Переполнение итога чека")]                          ReceiptSumOverflow = 129,
		/// <summary>
		/// Members 130, 135, 137, 154 and 155 each refuse an operation because of the receipt's
		/// state: an open annulment, refund or sale receipt, a closed receipt, or an open one. Code
		/// that handles any wrong receipt state in one place must list all of them, plus
		/// OpenDocumentOperationNotPossible (60030) and ClosedDocumentOperationNotPossible (60031).
		/// </summary>
		[SimpleDescription("Открыт чек аннулирования – операция невозможна")]   UnableExecuteOperationAnnulateReceiptIsOpened = 130,
		[SimpleDescription("Переполнение буфера контрольной ленты")]            CTOverflow = 132,
		[SimpleDescription("Вносимая клиентом сумма меньше суммы чека")]
		CustomerSumLessReceiptSum = 134,
		[SimpleDescription("Открыт чек возврата – операция невозможна")]
		UnableExecuteOperationRefundReceiptIsOpened = 135,
		[SimpleDescription("Смена превысила 24 часа")]                          Shift24 = 136,
		[SimpleDescription("Открыт чек продажи – операция невозможна")]
		UnableExecuteOperationSellReceiptIsOpened = 137,
		[SimpleDescription("Переполнение ФП")]                                  FMOverflow = 138,
		/// <summary>
		/// This band has two password members: InvalidPassword (140) for a wrong password and
		/// UnacceptablePassword (164) for one that is not allowed. Related values in later bands
		/// are PasswordEntering (40002) and InvalidPIN (40021).
		/// </summary>
		[SimpleDescription("Неверный пароль")]                                  InvalidPassword = 140,
		[SimpleDescription("Буфер контрольной ленты не переполнен")]            CTBufferIsNotOverflowed = 141,
		[SimpleDescription("Идет обработка контрольной ленты")]                 CTInProcessing = 142,
		[SimpleDescription("Обнуленная касса (повторное гашение невозможно)")]  DeviceCleared = 143,
		[SimpleDescription("Неверный номер таблицы")]                           InvalidTableNumber = 145,
		[SimpleDescription("Неверный номер ряда")]                              InvalidRowNumber = 146,
		[SimpleDescription("Неверный номер поля")]                              InvalidFieldNumber = 147,
		[SimpleDescription("Неверная дата")]                                    InvalidDate = 148,
		[SimpleDescription("Неверное время")]                                   InvalidTime = 149,
		[SimpleDescription("Сумма чека по секции меньше суммы сторно")]         SectionReceiptSumLessStornoSum = 150,
		[SimpleDescription("Подсчет суммы сдачи невозможен")]                   UnableExecuteChangeCalculation = 151,
		[SimpleDescription("В ККТ нет денег для выплаты")]                      NoMoneyInBox = 152,
		[SimpleDescription("Чек закрыт – операция невозможна")]                 UnableExecuteOperationReceiptIsClosed = 154,
		[SimpleDescription("Чек открыт – операция невозможна")]                 UnableExecuteOperationReceiptIsOpened = 155,
		/// <summary>
		/// Shift-state refusals are spread across bands: 156 here for an open shift, ShiftOpened
		/// (20021) and ShiftClosed (20022) in the 20001 band, and ClosedShiftOperationNotPossible
		/// (60002). The numbers differ, so each is matched only by its own value.
		/// </summary>
		[SimpleDescription("Смена открыта, операция невозможна")]
		UnableExecuteOperationShiftIsOpened = 156,
		/// <summary>
		/// HardwareNumberIsAlreadySetted (158) and HardwareNumberIsNotSetted (169) describe
		/// opposite states of the factory number. UnacceptableHardwareNumber (165) covers a number
		/// that is present but rejected.
		/// </summary>
		[SimpleDescription("Заводской номер уже задан")]                        HardwareNumberIsAlreadySetted = 158,
		[SimpleDescription("Неверный номер смены")]                             InvalidShiftNumber = 162,
		[SimpleDescription("Неверный тип отчета")]                              InvalidReportType = 163,
		[SimpleDescription("Недопустимый пароль")]                              UnacceptablePassword = 164,
		[SimpleDescription("Недопустимый заводской номер ККТ")]                 UnacceptableHardwareNumber = 165,
		[SimpleDescription("Недопустимый РНМ")]                                 UnacceptableHardwareRegistrationNumber = 166,
		/// <summary>
		/// UnacceptableINN (167) and InvalidINN (40003) have the same description text. The shown
		/// message cannot tell which band a code came from, but the numeric value can.
		/// </summary>
		[SimpleDescription("Недопустимый ИНН")]                                 UnacceptableINN = 167,
		/// <summary>
		/// DeviceIsNotFiscalized (168) and NotFiscalMode (30015) describe the same kind of
		/// condition, a register not working in fiscal mode, in two bands. A check for that
		/// condition needs both values.
		/// </summary>
		[SimpleDescription("ККТ не фискализирована")]                           DeviceIsNotFiscalized = 168,
		[SimpleDescription("Не задан заводской номер")]                         HardwareNumberIsNotSetted = 169,
		[SimpleDescription("Нет отчетов")]                                      NoReports = 170,
		[SimpleDescription("Режим не активизирован")]                           ModeIsNotActivated = 171,
		/// <summary>
		/// NoMoreRecordsInCT (173) is described as no further control tape records. That marks the
		/// end of a sequence, as do NoDataToSend (24) and NoMoreArrayStrings (107). A loop reading
		/// records can stop on these values instead of treating them like hardware faults.
		/// </summary>
		[SimpleDescription("Нет указанного чека в КЛ")]                         NoReceiptInCT = 172,
		[SimpleDescription("Нет больше записей КЛ")]                            NoMoreRecordsInCT = 173,
		[SimpleDescription("Некорректный код или номер кода защиты ККТ")]
		InvalidCodeOrProtectionCodeNumber = 174,
		[SimpleDescription("Отсутствуют данные в буфере ККТ")]                  NoDataInDeviceBuffer = 175,
		/// <summary>
		/// NeedTotalClear (176) is described as a general clearing being required before work
		/// continues. DeviceCleared (143) describes the opposite case: the register is already
		/// cleared, so clearing it again is refused.
		/// </summary>
		[SimpleDescription("Требуется выполнение общего гашения")]              NeedTotalClear = 176,
		[SimpleDescription("Команда не разрешена введенными кодами защиты ККТ")]
		UnacceptableCommandDueProtectionCode = 177,
		[SimpleDescription("Невозможна отмена скидки/надбавки")]                UnableCancelDiscount = 178,
		[SimpleDescription("Невозможно закрыть чек данным типом оплаты (в чеке присутствуют операции без контроля наличных)")]
		UnableCloseReceiptWithCurrentPaymentType = 179,
		/// <summary>
		/// Members 180 to 184 cover route, start zone, end zone, rate type and rate. Value 185 has
		/// no member, and the band continues at 186.
		/// </summary>
		[SimpleDescription("Неверный номер маршрута")]                          InvalidRouteNumber = 180,
		[SimpleDescription("Неверный номер начальной зоны")]                    InvalidStartZoneNumber = 181,
		[SimpleDescription("Неверный номер конечной зоны")]                     InvalidEndZoneNumber = 182,
		[SimpleDescription("Неверный тип тарифа")]                              InvalidRateType = 183,
		[SimpleDescription("Неверный тариф")]                                   InvalidRate = 184,
		/// <summary>
		/// FMExchangeError (186) is a general exchange failure with the fiscal module. The more
		/// specific FM members further on, 210 to 219 and 231 to 241, name the exact kind of
		/// failure where the register reports one.
		/// </summary>
		[SimpleDescription("Ошибка обмена с фискальным модулем")]               FMExchangeError = 186,
		[SimpleDescription("Необходимо провести профилактические работы")]      NeedPreventiveWork = 190,
		[SimpleDescription("Неверные номера смен в ККТ и ФН")]
		InvalidShiftNumbersInDeviceAndFM = 191,
		[SimpleDescription("Нет устройства, обрабатывающего данную команду")]
		NoDeviceToProcessCommand = 200,
		[SimpleDescription("Нет связи с внешним устройством")]
		ExternalDeviceConnectionError = 201,
		/// <summary>
		/// ErrorTRKState (202) and InvalidTRKNumber (204) both concern the TRK. InvalidTRKState
		/// (40025) in the 40001 band has a description close to that of 202 but a different value.
		/// </summary>
		[SimpleDescription("Ошибочное состояние ТРК")]                          ErrorTRKState = 202,
		[SimpleDescription("Больше одной регистрации в чеке")]
		MoreThenOneRegistrationInReceipt = 203,
		[SimpleDescription("Ошибочный номер ТРК")]                              InvalidTRKNumber = 204,
		[SimpleDescription("Неверный делитель")]                                InvalidDivider = 205,
		[SimpleDescription("Активация данного ФН в составе данной ККТ невозможна")]
		UnableActiveFMInCurrentDevice = 208,
		[SimpleDescription("Перегрев головки принтера")]                        PrinterHeadOverheat = 209,
		/// <summary>
		/// FMI2CError (210) is described as an I2C-level exchange failure with the ФН. The I2C
		/// failures in the 20001 band, PowerErrorWhileI2CAnswer (20106) and
		/// FMConnectionErrorI2CTimeout through FMConnectionErrorI2CCRCError (20128 to 20131), are
		/// separate values.
		/// </summary>
		[SimpleDescription("Ошибка обмена с ФН на уровне интерфейса I2C")]      FMI2CError = 210,
		[SimpleDescription("Ошибка формата передачи ФН")]                       FMFormatError = 211,
		[SimpleDescription("Неверное состояние ФН")]                            FMInvalidState = 212,
		/// <summary>
		/// FMCorrupted (213) is described as an unrecoverable ФН error. FMCheckSumError (214)
		/// concerns the КС inside the ФН.
		/// </summary>
		[SimpleDescription("Неустранимая ошибка ФН")]                           FMCorrupted = 213,
		[SimpleDescription("Ошибка КС ФН")]                                     FMCheckSumError = 214,
		/// <summary>
		/// FMExpired (215), FMKCExpired (234), FMStoringExpired (235) and
		/// FMSendMessageWaitResourceExpired (239) each describe a resource that has run out in the
		/// ФН, whether service life, КС, storage or message wait. They are four distinct values.
		/// </summary>
		[SimpleDescription("Закончен срок эксплуатации ФН")]                    FMExpired = 215,
		[SimpleDescription("Архив ФН переполнен")]                              FMArchiveOverflow = 216,
		[SimpleDescription("В ФН переданы неверная дата или время")]            FMInvalidDateTime = 217,
		[SimpleDescription("В ФН нет запрошенных данных")]                      FMDataAbsent = 218,
		[SimpleDescription("Переполнение ФН (итог чека)")]                      FMReceiptSumOverflow = 219,
		[SimpleDescription("Буфер переполнен")]                                 BufferOverflow = 220,
		[SimpleDescription("Невозможно напечатать вторую фискальную копию")]
		UnbalePrintSecondFiscalCopy = 221,
		[SimpleDescription("Требуется гашение ЭЖ")]                             NeedClearEZ = 222,
		[SimpleDescription("Сумма налога больше суммы регистраций по чеку и/или итога или больше суммы регистрации")]
		TaxSumGreaterReceiptSum = 223,
		[SimpleDescription("Начисление налога на последнюю операцию невозможно")]
		UnableApplyTaxToLastOperation = 224,
		[SimpleDescription("Неверный номер ФН")]                                InvalidFMNumber = 225,
		[SimpleDescription("Сумма сторно налога больше суммы зарегистрированного налога данного типа")]
		TaxStornoSumGreaterRegistredTaxSum = 228,
		[SimpleDescription("Операция невозможна, недостаточно питания")]
		UnableExecuteOperationLowPower = 230,
		[SimpleDescription("Некорректное значение параметров команды ФН")]      FMInvalidCommandParameter = 231,
		[SimpleDescription("Превышение размеров TLV данных ФН")]                FMTLVOverflow = 232,
		[SimpleDescription("Нет транспортного соединения ФН")]                  FMNoTransportConnection = 233,
		[SimpleDescription("Исчерпан ресурс КС ФН")]                            FMKCExpired = 234,
		[SimpleDescription("Исчерпан ресурс хранения ФН")]                      FMStoringExpired = 235,
		[SimpleDescription("Сообщение от ОФД не может быть принято ФН")]
		FMUnableProcessOFDMessage = 236,
		[SimpleDescription("В ФН есть неотправленные ФД")]                      FMHasNotSendedDocuments = 237,
		/// <summary>
		/// AskExtendedErrorCode (238) does not describe a failure by itself. Its description tells
		/// the reader to fetch an extended error code from register 55, so the actual cause comes
		/// from a second query and not from this value.
		/// </summary>
		[SimpleDescription("Запросить расширенный код ошибки в регистре 55")]   AskExtendedErrorCode = 238,
		[SimpleDescription("Исчерпан ресурс Ожидания передачи сообщения в ФН")]
		FMSendMessageWaitResourceExpired = 239,
		[SimpleDescription("Продолжительность смены ФН более 24 часов")]        FMShift24 = 240,
		/// <summary>
		/// FMInvalidOperationsDateTimeSpan (241) is the highest value in the first positive band.
		/// In source order the next band starts at 60001.
		/// </summary>
		[SimpleDescription("Неверная разница во времени между двумя операциями ФН")]
		FMInvalidOperationsDateTimeSpan = 241,

		/// <summary>
		/// The 60001 band is written in source before the 10001 to 50001 bands. Declaration order
		/// changes neither the values nor comparisons, and Enum.GetValues still returns the members
		/// in unsigned numeric order.
		/// </summary>
		[SimpleDescription("Идет обработка ЭЖ")]                                ProcessingEJ = 60001,
		/// <summary>
		/// ClosedShiftOperationNotPossible (60002) refuses work because the shift is closed.
		/// Together with 156, 20021 and 20022 it is one of four separate shift-state values.
		/// </summary>
		[SimpleDescription("Смена закрыта - операция невозможна")]              ClosedShiftOperationNotPossible = 60002,
		[SimpleDescription("Неверный тип счетчика")]                            InvalidCounterType = 60003,
		[SimpleDescription("Недопустимое значение режима работы с налогом")]    InvalidTaxModeValue = 60004,
		[SimpleDescription("Дублирование данных")]                              DataDuplication = 60005,
		[SimpleDescription("Ошибка чтения документа из ФН")]                    FNDocumentReadError = 60006,
		[SimpleDescription("ФН не найден")]                                     FNNotFound = 60007,
		[SimpleDescription("Невозможно записать реквизит агента")]              AgentAttributeWriteError = 60008,
		/// <summary>
		/// Members 60009, 60010, 60044 and 60052 name the attribute numbers involved in both their
		/// identifiers and their descriptions. InvalidAttributeCombination (60025) describes a
		/// disallowed combination without naming which attributes.
		/// </summary>
		[SimpleDescription("Недопустимое сочетания реквизитов 1002 и 1056")]
		InvalidAttributesCombination1002And1056 = 60009,
		[SimpleDescription("Недопустимое сочетания реквизитов 1002 и 1017")]
		InvalidAttributesCombination1002And1017 = 60010,
		[SimpleDescription("Кассир не зарегистрирован")]                        CashierNotRegistered = 60011,
		[SimpleDescription("Закрытие чека прервано")]                           CheckClosingInterrupted = 60012,
		[SimpleDescription("Получение документа из ФН прервано")]              FNDocumentRetrievalInterrupted = 60013,
		[SimpleDescription("Сбой часов")]                                       ClockMalfunction = 60014,
		[SimpleDescription("Сбой памяти")]                                      MemoryMalfunction = 60015,
		[SimpleDescription("Сбой микросхемы")]                                  MicrochipMalfunction = 60016,
		[SimpleDescription("Недопустимое значение MAC-адреса")]                 InvalidMACAddressValue = 60017,
		[SimpleDescription("Требуется перезагрузка ККТ")]                       KKTRebootRequired = 60018,
		[SimpleDescription("Подходящие лицензии не найдены")]                   SuitableLicensesNotFound = 60019,
		[SimpleDescription("Неверная версия ФФД")]                              InvalidFFDVersion = 60020,
		[SimpleDescription("Параметр доступен только для чтения")]              ParameterReadOnly = 60021,
		[SimpleDescription("Неверный тип кода товара")]                         InvalidProductCodeType = 60022,
		[SimpleDescription("Неверное значение GTIN")]                           InvalidGTINValue = 60023,
		[SimpleDescription("Отрицательный результат математической операции")]  NegativeMathOperationResult = 60024,
		[SimpleDescription("Недопустимое сочетание реквизитов")]                InvalidAttributeCombination = 60025,
		[SimpleDescription("Ошибка регистрации кассира")]                       CashierRegistrationError = 60026,
		[SimpleDescription("Данный канал Интернет отсутствует в ККТ")]          InternetChannelNotAvailableInKKT = 60027,
		[SimpleDescription("Дата и время не синхронизированы")]                 DateTimeNotSynchronizedError = 60028,
		[SimpleDescription("Ошибка электронного журнала")]                      EJournalError = 60029,
		[SimpleDescription("Документ открыт операция невозможна")]              OpenDocumentOperationNotPossible = 60030,
		[SimpleDescription("Документ закрыт операция невозможна")]              ClosedDocumentOperationNotPossible = 60031,
		/// <summary>
		/// CriticalErrorCancelDocumentRequired (60032) is described as requiring the current
		/// document to be cancelled, unlike most members, which only refuse a step.
		/// DocumentCancelled (60061) reports that the document was cancelled.
		/// </summary>
		[SimpleDescription("Произошла критичная ошибка, документ необходимо отменить")]
		CriticalErrorCancelDocumentRequired = 60032,
		[SimpleDescription("Регистры ККТ еще не инициализированы")]            RegistersNotInitialized = 60033,
		[SimpleDescription("Требуется регистрация итога")]                      TotalRegistrationRequired = 60034,
		[SimpleDescription("Сбой таблицы настроек")]                            SettingsTableFailure = 60035,
		[SimpleDescription("Сбой счетчиков и регистров ККТ")]                   CountersAndRegistersFailure = 60036,
		[SimpleDescription("Сбой пользовательской памяти")]                     UserMemoryFailure = 60037,
		[SimpleDescription("Сбой сервисных регистров")]                         ServiceRegistersFailure = 60038,
		[SimpleDescription("Сбой реквизитов ККТ")]                              KKTRemarksFailure = 60039,
		[SimpleDescription("ККТ уже в режиме обновления конфигурации")]
		KKTInConfigurationUpdateMode = 60040,
		[SimpleDescription("Конфигурация не прошла проверку")]                  ConfigurationCheckFailed = 60041,
		[SimpleDescription("Аппаратный канал отсутствует, выключен или ещё не проинициализирован")]
		HardwareChannelMissingOrDisabled = 60042,
		[SimpleDescription("Сетевой интерфейс не подключен, или на нём не получен IP-адрес")]
		NetworkInterfaceDisconnectedOrNoIPAddressReceived = 60043,
		[SimpleDescription("Недопустимое сочетание реквизитов 1212 и 1030")]
		InvalidCombinationOfRemarks1212And1030 = 60044,
		[SimpleDescription("Некорректный признак способа расчета")]             IncorrectPaymentMethodSign = 60045,
		[SimpleDescription("Некорректный признак предмета расчета")]            IncorrectPaymentObjectSign = 60046,
		[SimpleDescription("Сетевой интерфейс занят")]                          NetworkInterfaceBusy = 60047,
		[SimpleDescription("Архив ФН закрыт")]                                  FNArchiveClosed = 60048,
		[SimpleDescription("Нужно выполнить регистрацию / перерегистрацию")]
		RegistrationOrReRegistrationRequired = 60049,
		[SimpleDescription("Операция невозможна, идет обновление ПО ККТ")]
		OperationImpossibleDueToKKTSoftwareUpdate = 60050,
		[SimpleDescription("Неверный итог чека")]                               IncorrectCheckTotal = 60051,
		[SimpleDescription("Запрещена одновременная передача КМ и реквизита 1162")]
		SimultaneousTransmissionOfKMAndRemark1162Prohibited = 60052,
		/// <summary>
		/// Value 60054 has no member: IncorrectExciseSum is 60053 and IncorrectTaxSum on the next
		/// line is 60055. Enum.IsDefined returns false for 60054, and a cast of it has no
		/// description.
		/// </summary>
		[SimpleDescription("Некорректная сумма акциза")]                        IncorrectExciseSum = 60053,
		[SimpleDescription("Некорректная сумма налога")]                        IncorrectTaxSum = 60055,
		[SimpleDescription("Некорректное значение типа кода маркировки")]       IncorrectMarkingCodeType = 60056,
		[SimpleDescription("Аппаратная ошибка при сохранении лицензии")]        LicenseSaveHardwareError = 60057,
		/// <summary>
		/// License members are spread across the bands: SuitableLicensesNotFound (60019), the
		/// hardware, signature, fit and expiry members 60057 to 60060 here, and NoLicenseSeted
		/// (20017).
		/// </summary>
		[SimpleDescription("Подпись лицензии некорректна")]                     InvalidLicenseSignature = 60058,
		[SimpleDescription("Лицензия не подходит для данной ККТ")]              LicenseNotSuitableForKKT = 60059,
		[SimpleDescription("Срок действия лицензии истёк")]                    LicenseExpired = 60060,
		[SimpleDescription("Документ был отменен")]                            DocumentCancelled = 60061,
		[SimpleDescription("Длина клише превышает максимальное значение")]      SealLengthExceedsMaximumValue = 60062,
		[SimpleDescription("Ошибка чтения/записи данных кеша")]                 CacheDataReadWriteError = 60063,
		[SimpleDescription("Отсутствует позиция оплаты")]                       PaymentPositionMissing = 60064,
		[SimpleDescription("Таймаут выполнения команды истек")]                 CommandTimeoutExpired = 60065,
		[SimpleDescription("Режим ФР выключен")]                                FRModeOff = 60066,
		[SimpleDescription("Не найдена запись в OTP")]                          OTPRecordNotFound = 60067,
		[SimpleDescription("Подакцизный товар без акциза зарегистрирован в чеке")]
		ExciseTaxFreeGoodsRegisteredInCheck = 60068,
		[SimpleDescription("Ошибка соединения с сервером")]                     ServerConnectionError = 60069,
		/// <summary>
		/// Marking code members cluster at 60070 to 60075 and at 60081 to 60084. They cover the
		/// status value, the GS1 code, a ban or temporary block, a full storage table, a bad code,
		/// key updates, and a code not checked or timed out in the ФН.
		/// </summary>
		[SimpleDescription("Некорректное значение статуса КМ")]                 IncorrectKMStatusValue = 60070,
		[SimpleDescription("Неверный код GS1")]                                 InvalidGS1Code = 60071,
		[SimpleDescription("Запрещена работа с маркированным товарами")]
		MarkedGoodsOperationProhibited = 60072,
		[SimpleDescription("Работа с маркированными товарами временно заблокирована")]
		MarkedGoodsOperationTemporarilyBlocked = 60073,
		[SimpleDescription("Переполнена таблица хранения КМ")]                  KMStorageTableOverflow = 60074,
		[SimpleDescription("Некорректный код маркировки")]                      IncorrectMarkingCode = 60075,
		[SimpleDescription("Неверное состояние")]                               InvalidState = 60076,
		[SimpleDescription("Ошибка обмена с сервером ОФД или ИСМ")]             OFDorISMExchangeError = 60077,
		[SimpleDescription("Некорректное значение единиц измерения")]           IncorrectUnitOfMeasurementValue = 60078,
		[SimpleDescription("Операция не разрешена в данной версии ФФД")]        OperationNotAllowedInThisFFDVersion = 60079,
		[SimpleDescription("Операция не разрешена, при регистрации не был установлен признак ТМТ")]
		OperationNotAllowedTMTSymbolNotSetDuringRegistration = 60080,
		[SimpleDescription("Требуется повторное проведение процедуры обновления ключей")]
		RepeatKeyUpdateProcedureRequired = 60081,
		[SimpleDescription("Ошибка сервиса обновления ключей проверки КМ")]     KMCheckKeyUpdateServiceError = 60082,
		[SimpleDescription("КМ не проверен в ФН")]                              KMNotCheckedInFN = 60083,
		[SimpleDescription("Истёк таймаут проверки КМ")]                        KMCheckTimeoutExpired = 60084,
		[SimpleDescription("Ошибка парсинга чека / запроса")]                   ParsingError = 60085,
		/// <summary>
		/// ExecutionInterruptedDueToPreviousErrors (60086) closes this band. Its description says
		/// execution stopped because of earlier errors, so the actual cause is an earlier code and
		/// not this one.
		/// </summary>
		[SimpleDescription("Выполнение прервано из-за предыдущих ошибок")]      ExecutionInterruptedDueToPreviousErrors = 60086,

		/// <summary>
		/// The 10001 band covers, by its descriptions, login, session expiry, authorisation, access
		/// to an operation or a register, and register lookup and state. Values 10008 and 10011 to
		/// 10013 have no member.
		/// </summary>
		[SimpleDescription("Неверный логин или пароль")]                        InvalidLoginPassword = 10001,
		[SimpleDescription("Срок действия сессии истек")]                       SessionExpired = 10002,
		[SimpleDescription("Пользователь не авторизован")]                      NotAuth = 10003,
		[SimpleDescription("Нет доступа к операции")]                           AccessToOperationDenied = 10004,
		[SimpleDescription("Нет доступа к кассе")]                              AccessToBoxDenied = 10005,
		[SimpleDescription("Касса не найдена")]                                 BoxNotFound = 10006,
		[SimpleDescription("Касса заблокирована")]                              BoxIsLocked = 10007,
		/// <summary>
		/// DataValidationError (10009) describes a data validation failure.
		/// WebServiceErrorBadRequest (50004) describes validation errors or a failed signature
		/// check in the web service band. They stay two values.
		/// </summary>
		[SimpleDescription("Ошибка валидации данных")]                          DataValidationError = 10009,
		[SimpleDescription("Касса не активированна")]                          BoxIsNotActivated = 10010,
		/// <summary>
		/// DuplicatedExternalDocumentNumber (10014) is described as a duplicated source-system
		/// code. DataDuplication (60005) and WebServiceErrorConflict (50003) describe duplicates
		/// too, and each must be checked by its own value.
		/// </summary>
		[SimpleDescription("Дублирующийся код системы-источника")]              DuplicatedExternalDocumentNumber = 10014,
		[SimpleDescription("Смена открыта, операция невозможна")] UnableExecuteOperationShiftIsClosed = 10015,

		/// <summary>
		/// DatePeriodError (11011) is the only member between 10015 and 20001. Its description says
		/// the start date of a period may not be later than its end date.
		/// </summary>
		[SimpleDescription("Дата начала периода не может быть больше даты окончания периода")] DatePeriodError = 11011,


		/// <summary>
		/// The 20001 band starts here and runs to 20229, with gaps such as 20004, 20014 to 20016
		/// and 20018. A cast of any of these gap values gives an unnamed value.
		/// </summary>
		[SimpleDescription("Неисправен накопитель ФП 1, ФП 2 или часы")]        ErrorFM1FM2Clock = 20001,
		[SimpleDescription("Отсутствует ФП 1")]                                 FM1Absent = 20002,
		[SimpleDescription("Отсутствует ФП 2")]                                 FM2Absent = 20003,
		[SimpleDescription("Нет запрошенных данных")]                           NoRequestData = 20005,
		[SimpleDescription("ФП в режиме вывода данных")]                        FMInInputMode = 20006,
		[SimpleDescription("Некорректные параметры в команде для данной реализации ФП")]
		FMInvalidParameterInCurrentImplementation = 20007,
		[SimpleDescription("Команда не поддерживается в данной реализации ФП")]
		FMUnsuportedCommand = 20008,
		[SimpleDescription("Некорректная длина команды")]                       InvalidCommandLen = 20009,
		[SimpleDescription("Формат данных не BCD")]                             DataFormatIsNotBCD = 20010,
		[SimpleDescription("Неисправна ячейка памяти ФП при записи итога")]    FMMemoryCellCorrupted = 20011,
		[SimpleDescription("Переполнение необнуляемой суммы")]                 NonNullableSumOverflow = 20012,
		[SimpleDescription("Переполнение суммы итогов смен")]                   ShiftSumResultsOverflow = 20013,
		[SimpleDescription("Не введена лицензия")]                              NoLicenseSeted = 20017,
		[SimpleDescription("Текущая дата меньше даты последней записи в ФП")]
		CurrentDateLessThenInLastFMRecord = 20019,
		[SimpleDescription("Область сменных итогов ФП переполнена")]            ShiftSumAreaOverflow = 20020,
		/// <summary>
		/// ShiftOpened (20021) is described as a shift that is already open, and ShiftClosed
		/// (20022) as a shift that is not open. Each names the state found, which blocks an
		/// operation that needed the other state.
		/// </summary>
		[SimpleDescription("Смена уже открыта")]                                ShiftOpened = 20021,
		[SimpleDescription("Смена не открыта")]                                 ShiftClosed = 20022,
		[SimpleDescription("Номер первой смены больше номера последней смены")]
		FirstShiftNumberGreaterLastShiftNumber = 20023,
		[SimpleDescription("Дата первой смены больше даты последней смены")] FirstShiftDateGreaterLastShiftDate = 20024,
		[SimpleDescription("Область перерегистраций в ФП переполнена")]
		FMReregistrationAreaOverflow = 20026,
		[SimpleDescription("В заданном диапазоне есть поврежденная запись")]
		CorruptedRecordInCurrentInterval = 20028,
		[SimpleDescription("Повреждена последняя запись сменных итогов")]
		ShiftResultLastRecordCorrupted = 20029,
		[SimpleDescription("Запись фискализации (перерегистрации ККМ) в накопителе не найдена")]
		NoFiscalizationRecordInFM = 20030,
		[SimpleDescription("Отсутствует память регистров")]                     NoRegisterMemory = 20031,
		[SimpleDescription("Переполнение денежного регистра при добавлении")]  MoneyRegisterOverflow = 20032,
		[SimpleDescription("Вычитаемая сумма больше содержимого денежного регистра")]
		MoneyRegisterLessThenSubValue = 20033,
		[SimpleDescription("Нет записи активизации")]                          NoActivationRecord = 20035,
		[SimpleDescription("Область активизаций переполнена")]                 ActivationAreaOverflow = 20036,
		[SimpleDescription("Нет активизации с запрашиваемым номером")]         NoActivationWithCurrentNumber = 20037,
		[SimpleDescription("Признак несовпадения КС, з/н, перерегистраций или активизаций.")]
		InequalityFlagCheckSum = 20039,
		[SimpleDescription("Технологическая метка в накопителе присутствует")] TechMarkPresentStorage = 20040,
		[SimpleDescription("Технологическая метка в накопителе отсутствует, возможно накопитель пуст")]
		TechMarkAbsentInStorage = 20041,
		[SimpleDescription("Фактическая ёмкость микросхемы накопителя не соответствует текущей версии ПО")]
		CurrentStorageCapacityDiffersToSoftVersion = 20042,
		[SimpleDescription("Невозможно отменить предыдущую команду")]           UnableCancelLastCommand = 20043,
		[SimpleDescription("Не совпадает заводской номер ККМ в оперативной памяти ФП с номером в накопителе")]
		HardwareNumberInRAMNotEqualToStorage = 20047,
		[SimpleDescription("ККТ заблокирован, ждет ввода пароля налогового инспектора")]
		LockedWaitingTaxInstectorPassword = 20048,
		[SimpleDescription("Сигнатура емкости накопителя не соответствует текущей версии ПО")]
		StorageCapacitySignatureNotCorrespondToSoftVersion = 20049,
		[SimpleDescription("Некорректные параметры в команде")] InvalidCommandParameters = 20051,
		[SimpleDescription("Нет данных")]                      NoData = 20052,
		[SimpleDescription("Некорректный параметр при данных настройках")] InvalidParametersDueCurrentSettings = 20053,
		[SimpleDescription("Некорректные параметры в команде для данной реализации ККТ")]
		InvalidParametersBueCurrentImplementation = 20054,
		[SimpleDescription("Команда не поддерживается в данной реализации ККТ")]
		CommandUnsupportedInCurrentImplementation = 20055,
		[SimpleDescription("Ошибка в ПЗУ")] ROMError = 20056,
		[SimpleDescription("Внутренняя ошибка ПО ККТ")] InternalError = 20057,
		[SimpleDescription("Переполнение накопления по надбавкам в смене")] ShiftTotalMarkupOverflow = 20058,
		/// <summary>
		/// The 20058 to 20084 range mostly holds shift accumulation overflows, split by total,
		/// markup, section, discount, tax, cash and payment type. Each kind has its own value.
		/// </summary>
		[SimpleDescription("Переполнение накопления в смене")]               ShiftTotalSumOverflow = 20059,
		[SimpleDescription("Переполнение накопления по секциям в смене")]    ShiftTotalSectionOverflow = 20062,
		[SimpleDescription("Переполнение накопления по скидкам в смене")]    ShiftTotalDiscountOverflow = 20063,
		[SimpleDescription("Переполнение диапазона скидок")]                 DiscountIntervalOverflow = 20064,
		[SimpleDescription("Переполнение диапазона оплаты наличными")]       CashPaymentIntervalOverflow = 20065,
		/// <summary>
		/// PaymentOverflow1, 2 and 3 (20066 to 20068) are described as range overflows for payment
		/// types 2, 3 and 4. The digit in each name is one less than the type in its description,
		/// so payment type 2 maps to PaymentOverflow1 at 20066. Cash has its own member,
		/// CashPaymentIntervalOverflow (20065).
		/// </summary>
		[SimpleDescription("Переполнение диапазона оплаты типом 2")]         PaymentOverflow1 = 20066,
		[SimpleDescription("Переполнение диапазона оплаты типом 3")]         PaymentOverflow2 = 20067,
		[SimpleDescription("Переполнение диапазона оплаты типом 4")]         PaymentOverflow3 = 20068,
		[SimpleDescription("Не хватает наличности в кассе")]                 NoCashInBox = 20070,
		[SimpleDescription("Переполнение накопления по налогам в смене")]    ShiftTotalTaxOverflow = 20071,
		[SimpleDescription("Операция невозможна в открытом чеке данного типа")]
		UnableExecuteOperationInCurrentReceiptType = 20073,
		[SimpleDescription("Переполнение накопления по обороту налогов в смене")] ShiftTotalTaxSumOverflow = 20076,
		[SimpleDescription("Вносимая безналичной оплатой сумма больше суммы чека")]
		NonCashPaymentSumGreaterReceiptSum = 20077,
		[SimpleDescription("Идет печать результатов выполнения предыдущей команды")]
		PreviousCommandPrinting = 20080,
		[SimpleDescription("Переполнение накоплений наличными в смене")] ShiftTotalCashOverflow = 20081,
		/// <summary>
		/// ShiftTotalPayment2Overflow to ShiftTotalPayment4Overflow (20082 to 20084) use the same
		/// number as the payment type in their descriptions, unlike PaymentOverflow1 to 3 above. A
		/// mapping from payment type to member must therefore treat the two groups differently:
		/// type 2 goes to PaymentOverflow1 but to ShiftTotalPayment2Overflow.
		/// </summary>
		[SimpleDescription("Переполнение накоплений по типу оплаты 2 в смене")] ShiftTotalPayment2Overflow = 20082,
		[SimpleDescription("Переполнение накоплений по типу оплаты 3 в смене")] ShiftTotalPayment3Overflow = 20083,
		[SimpleDescription("Переполнение накоплений по типу оплаты 4 в смене")] ShiftTotalPayment4Overflow = 20084,
		[SimpleDescription("Нет документа для повтора")] NoDocumentToReply = 20086,
		[SimpleDescription("ЭКЛЗ: количество закрытых смен не совпадает с ФП")] EKLSShiftCountDiffersFromFM = 20087,
		/// <summary>
		/// WaitingContinuePrintingCommand (20088) describes a wait for the continue-printing
		/// command. PreviousCommandPrinting (20080) describes printing of an earlier command's
		/// result still in progress, and ContinuePrintOccured (20229) reports that the continue
		/// command was called.
		/// </summary>
		[SimpleDescription("Ожидание команды продолжения печати")] WaitingContinuePrintingCommand = 20088,
		[SimpleDescription("Документ открыт другим оператором")] DocumentIsOpenedByAnotherUser = 20089,
		[SimpleDescription("Скидка превышает накопления в чеке")] DiscountGreaterReceiptSum = 20090,
		[SimpleDescription("Переполнение диапазона надбавок")] MarkupIntervalOverflow = 20091,
		[SimpleDescription("Понижено напряжение 24В")] Voltage24Reduced = 20092,
		[SimpleDescription("Таблица не определена")] TableIsUndefined = 20093,
		[SimpleDescription("Неверная операция")] InvalidOperation = 20094,
		/// <summary>
		/// NegativeReceiptSum (20095), NegativeMarkupReceiptResult (20140),
		/// NegativeDiscountReceiptResult (20141) and ZeroRecieptSum (20142) each describe a receipt
		/// total that is not positive. A zero total has its own value and is not the same as a
		/// negative one.
		/// </summary>
		[SimpleDescription("Отрицательный итог чека")] NegativeReceiptSum = 20095,
		[SimpleDescription("Переполнение диапазона цены")] PriceIntervalOverflow = 20097,
		[SimpleDescription("Переполнение диапазона количества")] QuantityIntervalOverflow = 20098,
		[SimpleDescription("Переполнение диапазона отдела")] SectionIntervalOverflow = 20099,
		[SimpleDescription("ФП отсутствует")] FMAbsent = 20100,
		[SimpleDescription("Не хватает денег в секции")] NoMoneyInSection = 20101,
		[SimpleDescription("Переполнение денег в секции")] SectionMoneyOveflow = 20102,
		[SimpleDescription("Ошибка связи с ФП")] FMConnectionError = 20103,
		[SimpleDescription("Не хватает денег по обороту налогов")] TaxTrunNoMoney = 20104,
		[SimpleDescription("Переполнение денег по обороту налогов")] TaxTrunMoneyOverflow = 20105,
		[SimpleDescription("Ошибка питания в момент ответа по I2C")] PowerErrorWhileI2CAnswer = 20106,
		[SimpleDescription("Нет контрольной ленты")] NoCT = 20108,
		[SimpleDescription("Не хватает денег по налогу")] NoMoneyByTax = 20109,
		[SimpleDescription("Переполнение денег по налогу")] MoneyByTaxOverflow = 20110,
		[SimpleDescription("Переполнение по выплате в смене")] ShiftPayoutOverflow = 20111,
		[SimpleDescription("Ошибка отрезчика")] CutterError = 20113,
		[SimpleDescription("Команда не поддерживается в данном подрежиме")] CommandUnsupportedInSubMode = 20114,
		[SimpleDescription("Ошибка ОЗУ")] RAMError = 20116,
		[SimpleDescription("Ошибка питания")] PowerError = 20117,
		[SimpleDescription("Ошибка принтера: нет импульсов с тахогенератора")] PrinterErrorGenerator = 20118,
		[SimpleDescription("Ошибка принтера: нет сигнала с датчиков")] PrinterErrorNoSensorSignal = 20119,
		[SimpleDescription("Замена ПО")] SoftUpdate = 20120,
		[SimpleDescription("Замена ФП")] FMUpdate = 20121,
		[SimpleDescription("Поле не редактируется")] FieldIsReadonly = 20122,
		[SimpleDescription("Ошибка оборудования")] HardwareError = 20123,
		[SimpleDescription("Не совпадает дата")] DateDoesNotMatch = 20124,
		[SimpleDescription("Неверный формат даты")] DateInvalidFormat = 20125,
		[SimpleDescription("Неверное значение в поле длины")] InvalidValueInLengthField = 20126,
		[SimpleDescription("Переполнение диапазона итога чека")] ReceiptSumIntervalOverflow = 20127,
		[SimpleDescription("Ошибка связи с ФП (превышен таймаут I2C с контроллером)")] FMConnectionErrorI2CTimeout = 20128,
		[SimpleDescription("Ошибка связи с ФП (контроллер отсутствует!? (получен NAK по I2C) или принят неполный кадр от контроллера UART)")]
		FMConnectionErrorI2CNAK = 20129,
		[SimpleDescription("Ошибка связи с ФП (неверный формат данных в кадре I2C)")]
		FMConnectionErrorI2CInvalidDataFormat = 20130,
		[SimpleDescription("Ошибка связи с ФП (неверная контрольная сумма передаваемого кадра по I2C)")]
		FMConnectionErrorI2CCRCError = 20131,
		[SimpleDescription("Переполнение по продажам в смене")] ShiftSellOverflow = 20133,
		[SimpleDescription("Переполнение по покупкам в смене")] ShiftBuyOverflow = 20134,
		[SimpleDescription("Переполнение по возвратам продаж в смене")] ShiftRefundSellOverflow = 20135,
		[SimpleDescription("Переполнение по возвратам покупок в смене")] ShiftRefundBuyOverflow = 20136,
		[SimpleDescription("Переполнение по внесению в смене")] ShiftDepositOverflow = 20137,
		[SimpleDescription("Переполнение по надбавкам в чеке")] ShiftMarkupOverflow = 20138,
		[SimpleDescription("Переполнение по скидкам в чеке")] ShiftDiscountOverflow = 20139,
		[SimpleDescription("Отрицательный итог надбавки в чеке")] NegativeMarkupReceiptResult = 20140,
		[SimpleDescription("Отрицательный итог скидки в чеке")] NegativeDiscountReceiptResult = 20141,
		[SimpleDescription("Нулевой итог чека")] ZeroRecieptSum = 20142,
		[SimpleDescription("Поле превышает размер, установленный в настройках")] FieldValueGraterThenInSettings = 20144,
		[SimpleDescription("Выход за границу поля печати при данных настройках шрифта")] PrintingFieldOverflow = 20145,
		[SimpleDescription("Наложение полей")] FieldsIntersection = 20146,
		/// <summary>
		/// RAMRestoreOK (20147) is described as a successful RAM restore. Like CTProcessedOK (1),
		/// it is non-zero and does not equal OK.
		/// </summary>
		[SimpleDescription("Восстановление ОЗУ прошло успешно")] RAMRestoreOK = 20147,
		[SimpleDescription("Исчерпан лимит операций в чеке")] ReceiptOperatonCountExceeded = 20148,
		[SimpleDescription("Неизвестная ошибка ЭКЛЗ")] EKLZUnknownError = 20149,
		/// <summary>
		/// ExecuteZReport (20150) asks for a daily report with clearing. EKLZCannotStopZReport
		/// (20193) describes such a report in the ЭКЛЗ that cannot be interrupted.
		/// </summary>
		[SimpleDescription("Выполните суточный отчет с гашением")] ExecuteZReport = 20150,
		[SimpleDescription("Некорректное действие")] IncorrectAction = 20155,
		[SimpleDescription("Неверные данные в записе о товаре в базе товаров")] InvalidDataInWareRecord = 20157,
		[SimpleDescription("Неверный размер файла базы или регистров товаров")]
		InvalidSizeOfFileBaseOrWareRegister = 20158,
		/// <summary>
		/// ЭКЛЗ members are spread through this band: 20149, 20160 to 20178, 20182, 20187, 20193
		/// and 20204. EKLZError (30061) and EKLSShiftCountDiffersFromFM (20087) belong with them.
		/// No single range covers them all.
		/// </summary>
		[SimpleDescription("Ошибка связи с ЭКЛЗ")] EKLZConnectionError = 20160,
		[SimpleDescription("ЭКЛЗ отсутствует")] EKLZAnsent = 20161,
		[SimpleDescription("ЭКЛЗ: Некорректный формат или параметр команды")] EKLZInvalidParameter = 20162,
		[SimpleDescription("Некорректное состояние ЭКЛЗ")] EKLZInvalidState = 20163,
		[SimpleDescription("Авария ЭКЛЗ")] EKLZCorruption = 20164,
		[SimpleDescription("Авария КС в составе ЭКЛЗ")] EKLCCheckSumCorruption = 20165,
		[SimpleDescription("Исчерпан временной ресурс ЭКЛЗ")] EKLZTLE = 20166,
		[SimpleDescription("ЭКЛЗ переполнена")] EKLZOverflow = 20167,
		[SimpleDescription("ЭКЛЗ: Неверные дата и время")] EKLZInvalidDateTime = 20168,
		[SimpleDescription("ЭКЛЗ: Нет запрошенных данных")] EKLZNoRequestedData = 20169,
		[SimpleDescription("Переполнение ЭКЛЗ (отрицательный итог документа)")]
		EKLZOverflowNegativeDocuemntSum = 20170,
		[SimpleDescription("Некорректные значения принятых данных от ЭКЛЗ")] EKLZInvalidDataReceived = 20175,
		[SimpleDescription("ЭКЛЗ: Переполнение в параметре количество")] EKLZQuantityOverflow = 20176,
		[SimpleDescription("ЭКЛЗ: Переполнение в параметре сумма")] EKLZSumOverflow = 20177,
		[SimpleDescription("ЭКЛЗ: Уже активизирована")] EKLZAlreadyActivated = 20178,
		[SimpleDescription("Найденная запись фискализации (регистрации ККМ) повреждена")]
		FiscalizationCorrupted = 20180,
		[SimpleDescription("Запись заводского номера ККМ повреждена")] HardwareNumberCorrupted = 20181,
		[SimpleDescription("Найденная запись активизации ЭКЛЗ повреждена")] EKLZActivationCorrupted = 20182,
		[SimpleDescription("Записи сменных итогов в накопителе не найдены")] ShiftSumsAreAbsentInStorage = 20183,
		[SimpleDescription("Последняя запись сменных итогов не записана")] LastRecordShiftSumNotWrited = 20184,
		/// <summary>
		/// DataStructureSignatureVersionNotCorrespondToSoftVersion (20185) and
		/// StorageCapacitySignatureNotCorrespondToSoftVersion (20049) both describe a storage
		/// signature that does not match the current software version. One concerns the data
		/// structure and the other the capacity.
		/// </summary>
		[SimpleDescription("Сигнатура версии структуры данных в накопителе не совпадает с текущей версией ПО")]
		DataStructureSignatureVersionNotCorrespondToSoftVersion = 20185,
		[SimpleDescription("Структура накопителя повреждена")] StorageStructureCorruption = 20186,
		[SimpleDescription("Текущая дата+время меньше даты+времени последней записи активизации ЭКЛЗ")]
		CurrentDateTimeLessEKLZDateTime = 20187,
		[SimpleDescription("Текущая дата+время меньше даты+времени последней записи фискализации (перерегистрации ККМ)")]
		CurrentDateTimeLessLastFiscalizationRecord = 20188,
		[SimpleDescription("Текущая дата меньше даты последней записи сменного итога")]
		CurrentDateLessLastShiftSumRecord = 20189,
		[SimpleDescription("Команда не поддерживается в текущем состоянии")] CommandUnsupportedInCurrentState = 20190,
		[SimpleDescription("Инициализация накопителя невозможна")] UnableInitStorage = 20191,
		[SimpleDescription("ЭКЛЗ: суточный отчёт с гашением прервать нельзя")] EKLZCannotStopZReport = 20193,
		[SimpleDescription("Превышение напряжения в блоке питания")] PowerSupplyVoltageOverflow = 20194,
		[SimpleDescription("Несовпадение итогов чека и ЭКЛЗ")] ReceiptSummDiffersFromEKLZReceiptSum = 20195,
		[SimpleDescription("Несовпадение номеров смен")] ShiftNumbersDiffers = 20196,
		[SimpleDescription("Буфер подкладного документа пуст")] BedDocumentBufferIsEmpty = 20197,
		[SimpleDescription("Подкладной документ отсутствует")] BedDocuemntIsAbsent = 20198,
		[SimpleDescription("Поле не редактируется в данном режиме")] FieldIsReadOnlyInCurrentState = 20199,
		[SimpleDescription("Нет связи с принтером или отсутствуют импульсы от таходатчика")]
		PrinterConnectionErrorNoImpulse = 20200,
		[SimpleDescription("Температура вне условий эксплуатации")] TemperatureOverflow = 20202,
		[SimpleDescription("Неверный подытог чека")] InvalidReceiptSubSum = 20203,
		[SimpleDescription("Смена в ЭКЛЗ уже закрыта")] EKLZShiftAlreadyClosed = 20204,
		[SimpleDescription("Обратитесь в ЦТО: тест целостности архива ЭКЛЗ не прошел, код ошибки ЭКЛЗ можно запросить командой 10H")]
		ContactCTO = 20205,
		[SimpleDescription("Лимит минимального свободного объема ОЗУ или ПЗУ на ККМ исчерпан")]
		FreeRAMOrROWExceeded = 20206,
		[SimpleDescription("Отчет по контрольной ленте не распечатан!")] CTReportHasNotPrinted = 20208,
		[SimpleDescription("Критическая ошибка при загрузке ERRxx")] CriticalErrorWhileUploading = 20213,
		/// <summary>
		/// Bill acceptor members occupy 20224 to 20228: connection, busy, total mismatch with the
		/// receipt, a general error, and a non-zero acceptor total.
		/// </summary>
		[SimpleDescription("Ошибка связи с купюроприемником")] BillAcceptorConnectionError = 20224,
		[SimpleDescription("Купюроприемник занят")] BillAcceptorBusy = 20225,
		[SimpleDescription("Итог чека не соответствует итогу купюроприемника")] ReceiptSumDiffersFormBillAcceptorSum = 20226,
		[SimpleDescription("Ошибка купюроприемника")] BillAcceptorError = 20227,
		[SimpleDescription("Итог купюроприемника не нулевой")] BillAcceptorResultNotNull = 20228,
		/// <summary>
		/// ContinuePrintOccured (20229) is the highest value in the 20001 band. The next band
		/// starts at 30001.
		/// </summary>
		[SimpleDescription("Была вызвана команда продолжения печати")] ContinuePrintOccured = 20229,

		/// <summary>
		/// The 30001 band runs from here to 30248 with many gaps. It ends with two members at 30247
		/// and 30248.
		/// </summary>
		[SimpleDescription("Недопустимый идентификатор накопителя фискальной памяти")] FMIdError = 30001,
		[SimpleDescription("Ошибка записи в накопитель фискальной памяти")] FMWriteError = 30002,
		[SimpleDescription("Не установлен или не соответствует параметрам серийный номер ККМ")]
		InvalidSerialNumber = 30003,
		[SimpleDescription("Накопитель фискальной памяти не пуст")] FMEmpty = 30004,
		[SimpleDescription("Данные в накопителе фискальной памяти разрушены")] FMDataCorruped = 30005,
		[SimpleDescription("Команда в режиме принтера игнорируется")] CommandIgnoredInPrinterMode = 30006,
		[SimpleDescription("Отсутствует код оператора")] NoOperatorCode = 30007,
		[SimpleDescription("Не определен тип документа")] DocuementTypeNotDefined = 30008,
		[SimpleDescription("Несовпадение заводского номера ПФП/ККМ")] HardwareNumberInDeviceDiffersInFM = 30009,
		[SimpleDescription("Данные заводской регистрации ККМ в накопителе фискальной памяти разрушены")]
		HardwareRegistrationCorrupted = 30013,
		[SimpleDescription("ККМ работает в не фискальном режиме")] NotFiscalMode = 30015,
		[SimpleDescription("Перерегистрации ККМ исчерпаны")] ReficalizationOverflow = 30017,
		[SimpleDescription("Данные перерегистрации в накопителе фискальной памяти разрушены")]
		RefiscalizationDataCorrupted = 30018,
		[SimpleDescription("Слишком много товара в чеке")] ToMuchWaresInReceipt = 30021,
		[SimpleDescription("Данные закрытия смены в накопителе фискальной памяти разрушены")]
		ShiftCloseDataCorrupted = 30022,
		[SimpleDescription("Неверный формат документа")] InvalidDocumentFormat = 30023,
		[SimpleDescription("Перезапись текста документа")] DocumentTextRewritten = 30024,
		[SimpleDescription("Слишком много параметров документа")] TooManyDocumentParameters = 30025,
		[SimpleDescription("Недопустимый параметр документа")] InvalidDocumentParameter = 30026,
		[SimpleDescription("Недопустимое значение параметра документа")] InvalidDocumentParameterValue = 30027,
		[SimpleDescription("Описание несуществующего объекта")] DefiningAbsentObject = 30028,
		[SimpleDescription("Документ не был завершен")] DocumentWasNotFinished = 30029,
		[SimpleDescription("Описание товара или операции не полно")] WareOrOperationIsNotComplete = 30030,
		[SimpleDescription("Несоответствие контрольной суммы пакета")] PacketCheckSumError = 30031,
		[SimpleDescription("Принтер не готов")] PrinterIsNotReady = 30032,
		[SimpleDescription("Вложенные прерывания")] InternalExceptions = 30033,
		[SimpleDescription("Неверный байт подтверждения приема данных")] InvalidACKByte = 30034,
		[SimpleDescription("Неизвестная команда")] UnknownCommand = 30036,
		[SimpleDescription("Несовпадение контрольной суммы ОЗУ")] RAMCheckSumError = 30037,
		[SimpleDescription("Порт данных неисправен")] DataPortCorrupted = 30039,
		[SimpleDescription("Недопустимый порядок реквизитов чека")] InvalidDocumentNotesOrder = 30040,
		[SimpleDescription("Нулевые координаты для обязательного реквизита")]
		ZeroCoordinatesOfRequiredNote = 30041,
		[SimpleDescription("Недопустимая длина запроса")] InvalidRequestLength = 30042,
		[SimpleDescription("Разрядность числа больше допустимой")] NumberBitLengthGreaterAllowed = 30043,
		/// <summary>
		/// Overflow (30044), MathOverflow (30048), MultiplicationOverflow (127) and
		/// PaymentSumOverflow (117) all describe overflows in general terms. Each is a separate
		/// value with no shared base value.
		/// </summary>
		[SimpleDescription("Переполнение")] Overflow = 30044,
		[SimpleDescription("Нет числа")] NoNumber = 30045,
		[SimpleDescription("Нет ответа")] NoAnswer = 30046,
		[SimpleDescription("Ошибка передачи")] TransmitError = 30047,
		[SimpleDescription("Математическое переполнение")] MathOverflow = 30048,
		[SimpleDescription("ККМ не готова")] DeviceNotReady = 30050,
		[SimpleDescription("Принтер выключен")] PrinterDisabled = 30052,
		[SimpleDescription("Недостаточно памяти")] RAMLow = 30053,
		[SimpleDescription("Превышено время ожидания готовности принтера")]
		PrinterReadyWaitTimeout = 30059,
		[SimpleDescription("Ошибка ЭКЛЗ")] EKLZError = 30061,
		/// <summary>
		/// ErrorPrintingAcceptedData (30063) is described as data already recorded in the ЭКЛЗ and
		/// ФП, with printing having failed at the end of the receipt. So unlike most failures, the
		/// receipt's data are already stored when this value is returned.
		/// </summary>
		[SimpleDescription("Данные учтены в ЭКЛЗ и ФП, но возникли проблемы печати документа при завершении чека")]
		ErrorPrintingAcceptedData = 30063,
		/// <summary>
		/// RepeatLastcommand (30128) is described as a request to repeat the last command, not as a
		/// failure with a cause of its own.
		/// </summary>
		[SimpleDescription("Повторить последнюю команду")] RepeatLastcommand = 30128,
		[SimpleDescription("ФР ожидает готовности принтера")] WaitingPrinterReady = 30247,
		/// <summary>
		/// WaitingPrinterReady2 (30248) has the same description as WaitingPrinterReady (30247).
		/// The shown message therefore does not tell the two apart, and only the numeric value
		/// does.
		/// </summary>
		[SimpleDescription("ФР ожидает готовности принтера")] WaitingPrinterReady2 = 30248,
		/// <summary>
		/// The 40001 band starts here with ZeroPrice and runs to 40055 without gaps.
		/// </summary>
		[SimpleDescription("Нулевая цена")] ZeroPrice = 40001,
		[SimpleDescription("Ввод пароля")] PasswordEntering = 40002,
		[SimpleDescription("Недопустимый ИНН")] InvalidINN = 40003,
		[SimpleDescription("Аннулирование и возврат в одном чеке")]
		AnnulateAndRefundInSameDocument = 40004,
		[SimpleDescription("Идет печать отчета")] ReportPrinting = 40005,
		[SimpleDescription("Код защиты не введен")] NoProtectionCode = 40006,
		[SimpleDescription("Режим не поддерживается")] ModeIsUnsupported = 40007,
		[SimpleDescription("Неверный диапазон записей")] InvalidRecordInterval = 40008,
		[SimpleDescription("Неверный диапазон записей")] NoOrderWithThisNumber = 40009,
		[SimpleDescription("Снятие отчета прервано")] ReportBreaked = 40010,
		[SimpleDescription("Невозможно открыть файл или формат некорректный")] InvalidFile = 40011,
		[SimpleDescription("Сумма платежей меньше суммы сторно")] PaymentSumLessStorno = 40012,
		[SimpleDescription("Недопустимый параметр регистра")] InvalidRegisterParameter = 40013,
		[SimpleDescription("Ошибка интерфейса ЭКЛЗ/ФН")] FMInterfaceError = 40014,
		[SimpleDescription("Размер картинки слишком большой")] PictureTooHuge = 40015,
		[SimpleDescription("Переполнение буфера отложенного документа")]
		DelayDocumentBufferOverflow = 40016,
		[SimpleDescription("Невозможно напечатать второй фискальный оттиск")]
		UnablePrintSecondFiscalOtisc = 40017,
		[SimpleDescription("Буфер принтера пустой")] PrinterBufferEmpty = 40018,
		[SimpleDescription("Буфер принтера переполнен")] PrinterBufferOverflow = 40019,
		[SimpleDescription("Карта физически отсутсвует в картоприемнике")] CardAbsent = 40020,
		[SimpleDescription("Неверный PIN")] InvalidPIN = 40021,
		[SimpleDescription("Ячейка защищена от записи")] CellIsReadOnly = 40022,
		[SimpleDescription("Memo Plus 3 заблокировано с ПК")] MemoPlus3LockedFromPC = 40023,
		[SimpleDescription("Ошибка контрольной суммы таблицы настроек Memo Plus 3")]
		MemoPlus3SettingsTableCheckSumError = 40024,
		[SimpleDescription("Недопустимое состояние ТРК")] InvalidTRKState = 40025,
		[SimpleDescription("Принтер занят")] PrinterBusy = 40026,
		[SimpleDescription("Ошибка SD")] SDError = 40027,
		[SimpleDescription("Недопустимое количество регистраций")] InvalidRegistrationCount = 40028,
		[SimpleDescription("Некорректная СНО")] InvalidSNO = 40029,
		[SimpleDescription("Недопустимый номер ставки налога")] InvalidTaxRateNumber = 40030,
		[SimpleDescription("Недопустимый тип кода товара")] InvalidWareCodeType = 40031,
		[SimpleDescription("Недопустима регистрация подакцизного товара")] InvalidAkcizWareRegistration = 40032,
		[SimpleDescription("Ошибка программирования реквизита")] ErrorWritingNote = 40033,
		[SimpleDescription("Невозможно начислить скидку")] UnableCalcDiscount = 40034,
		[SimpleDescription("Ошибка GSM")] GSMError = 40035,
		[SimpleDescription("Модем выключен")] ModemDisabled = 40036,
		[SimpleDescription("GSM модуль не готов")] GSMNotReady = 40037,
		[SimpleDescription("Ошибка подключения к GSM модулю")] GSMConnectionError = 40038,
		[SimpleDescription("Ошибка подключения к GSM модулю")] BufferEmpty = 40039,
		[SimpleDescription("Порт недоступен")] PortUnavailable = 40040,
		[SimpleDescription("Ключ защиты не найден")] NoProtectionKey = 40041,
		/// <summary>
		/// OperationCanceledByUser (40042) is described as the driver's work being stopped by the
		/// user. It is a cancellation, not a device fault.
		/// </summary>
		[SimpleDescription("Работа драйвера прервана пользователем")] OperationCanceledByUser = 40042,
		[SimpleDescription("Недопустимое значение")] InvalidValue = 40043,
		[SimpleDescription("Невозможно добавить устройство")] UnableAddDevice = 40044,
		[SimpleDescription("Невозможно удалить устройство")] UnableDeleteDevice = 40045,
		[SimpleDescription("Устройство не найдено")] DeviceNotFound = 40046,
		[SimpleDescription("Неверная последовательность команд")] InvalidCommandSequence = 40047,
		[SimpleDescription("Устройство не включено")] DeviceNotEnabled = 40048,
		[SimpleDescription("Не поддерживается в данной версии оборудования")]
		NotSupportedInDeviceVersion = 40049,
		[SimpleDescription("Драйвер не смог загрузить необходимые модули")] UnableLoadModules = 40050,
		[SimpleDescription("Порт занят")] PortBusy = 40051,
		[SimpleDescription("Некорректные данные от устройства")] InvalidDataFromDevice = 40052,
		/// <summary>
		/// ConnectionLost (40053), NoAnswerFromDevice (40055), NoAnswer (30046),
		/// ExternalDeviceConnectionError (201) and ConnectionError (-1) each describe a lost or
		/// silent link, in different bands. Code that treats a dead link as one case must list
		/// every one of these values.
		/// </summary>
		[SimpleDescription("Соединение с ККТ потеряно")] ConnectionLost = 40053,
		[SimpleDescription("Не поддерживается в данном режиме устройства")] NotSupportedInThisMode = 40054,
		/// <summary>
		/// NoAnswerFromDevice (40055) is the highest value in the 40001 band.
		/// </summary>
		[SimpleDescription("Нет ответа от устройства")] NoAnswerFromDevice = 40055,

		/// <summary>
		/// The 50001 band covers, by its descriptions, web service outcomes: a general failure,
		/// certificate rejection, a duplicate receipt, bad data or signature, a full queue and a
		/// document timeout.
		/// </summary>
		[SimpleDescription("Ошибка работы веб-сервиса")]
		WebServiceError = 50001,
		/// <summary>
		/// WebServiceErrorUnauthorized (50002) is described as a client certificate that failed
		/// verification. It is separate from NotAuth (10003) in the 10001 band.
		/// </summary>
		[SimpleDescription("Клиентский сертификат не прошел проверку")] WebServiceErrorUnauthorized = 50002,
		/// <summary>
		/// WebServiceErrorConflict (50003) is described as a receipt with the same identifier
		/// already created in the system.
		/// </summary>
		[SimpleDescription("Чек с данным идентификатором уже был создан в системе")]
		WebServiceErrorConflict = 50003,
		[SimpleDescription("Переданные данные содержат ошибки валидации, либо подпись не прошла проверку")]
		WebServiceErrorBadRequest = 50004,
		/// <summary>
		/// WebServiceErrorUnavailable (50005) is described as a full document queue. Value 50006
		/// has no member, so the band goes from 50005 to 50007.
		/// </summary>
		[SimpleDescription("Очередь документов переполнена")] WebServiceErrorUnavailable = 50005,
		/// <summary>
		/// WebServiceErrorDocumentTimeout (50007) is described as a timeout while waiting for the
		/// document to be processed on the register. The description adds that the document may
		/// still be processed automatically later, so this value alone does not mean the document
		/// was rejected.
		/// </summary>
		[SimpleDescription("Превышен таймаут ожидания проведения документа на кассе. Возможно документ будет проведен автоматически позже.")]
		WebServiceErrorDocumentTimeout = 50007
	}
}
