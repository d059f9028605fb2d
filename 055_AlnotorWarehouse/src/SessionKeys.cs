using System;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Key names for session variables; the values are the strings actually stored, so renaming a
	/// value breaks any workflow that refers to it by text.
	/// </summary>
	public class SessionKeys
	{
		/// <summary>
		/// true: локальное действие завершено. Используется реализациями Loop и Story.
		/// </summary>
		public const string LocalFinished = "localfinished";
		/// <summary>
		/// true: глобальное действие завершено. Используется реализациями Loop и Story.
		/// </summary>
		public const string GlobalFinished = "globalfinished";
		/// <summary>
		/// true: Loop игнорорует Repeat="1000" и прерывает работу.
		/// </summary>
		public const string ImmediatelyFinished = "immediatelyfinished";
		/// <summary>
		/// true: Story немедленно завершается 
		/// </summary>
		public const string ImmediatelyAborted = "immediatelyaborted";
		/// <summary>
		/// Устарело, использовать HeaderText и Message
		/// </summary>
		public const string Result = "result";

		/// <summary>
		/// The document the session works on (ActionSession keeps it under "Document").
		/// </summary>
		public const string Document = "Document";
		/// <summary>
		/// Текст информационного сообщения. Выводится в заголовке страницы или как сообщение.
		/// </summary>
		public const string Message = "message";
		/// <summary>
		/// Текст сообщения об ошибке. Выводится если есть ошибка.
		/// </summary>
		public const string ErrorMessage = "errormessage";
		/// <summary>
		/// Последняя колонка с заявленным количеством на экране подтверждения
		/// </summary>
		public const string LastSummaryDeclared = "lastsummarydeclared";
		/// <summary>
		/// Последняя колонка с фактическим заявленным количеством на экране подтверждения
		/// </summary>
		public const string LastSummaryCurrent = "lastsummarycurrent";
		/// <summary>
		/// Последняя колонка с разницей заявленного и фактического на экране подтверждения
		/// </summary>
		public const string LastDifference = "lastdifference";

		/// <summary>
		/// Сюда помещается отсканированный EAN 128 при его разборе
		/// </summary>
		public const string EAN128 = "ean128";

		/// <summary>
		/// Первое хранилище, необходимое для выполнения операции. Значение не выставляется в сессию автоматически.
		/// </summary>
		public static readonly string FirstStorage = "firststorage";
		/// <summary>
		/// Второе хранилище, необходимое для выполнения операции. Значение не выставляется в сессию автоматически.
		/// </summary>
		public static readonly string SecondStorage = "secondstorage";
		/// <summary>
		/// Выбранный товар. Выставляется в сессию после выполнения действий SelectProduct,
		/// ScanBarcode, VisualInput и EnumListSelect с параметром VariableName
		/// не установленным в значение "" (при этом имя переменной нужно установить в
		/// значение SelectedProduct).
		/// </summary>
		public static readonly string SelectedProduct = "selectedproduct";
		/// <summary>
		/// Выбранная паллета. Выставляется в сессию после выполнения действия
		/// SelectPallet. Также, может выставляться в сессию при выполнении DataBinding,
		/// если такое действие проходит вместе с SelectProduct.
		/// </summary>
		public static readonly string SelectedPallet = "selectedpallet";

		/// <summary>
		/// Значение SSCC паллеты при работе с EAN128.
		/// </summary>
		public static readonly string SSCCPallet = "ssccpallet";

		/// <summary>
		/// Выбранный документный объект. Выставляется в сессию после выполнения
		/// действия SelectedLine, а также, может выставляться в сессию при
		/// выполнении DataBinding, если такое действие проходит вместе с
		/// SelectedLine.
		/// </summary>
		public static readonly string SelectedLine = "selectedline";
		/// <summary>
		/// Краткое описание операции документа. Выставляется в сессию после
		/// выполнения действия SelectedLine.
		/// </summary>
		public static readonly string DocumentDescription = "documentdescription";
		/// <summary>
		/// Выбранные документные объекты. Выставляется в сессию после выполнения
		/// действия SelectedLines, а также, может выставляться в сессию при
		/// выполнении DataBinding, если такое действие проходит вместе с
		/// SelectedLines.
		/// </summary>
		public static readonly string Buffer = "buffer";
		/// <summary>
		/// Хакерский способ выхода из цикла workflow. Копить в ЯП как есть в планах, но пока
		/// его никто не реализовал - не надо использовать.
		/// </summary>
		public static readonly string WorkflowFinishedOnError = "workflowfinishedonerror";
		/// <summary>
		/// Аналогично localfinished, но работает аналогично  всей работе цикла обработки документов
		/// </summary>
		public static readonly string GroupFinished = "cyclefinished";
		/// <summary>
		/// Значение штрихкода, полученное при сканировании.
		/// Выставляется в сессию после выполнения действия BarcodeInput. 
		/// </summary>
		public static readonly string ScannedBarcode = "scannedbarcode";
		/// <summary>
		/// InnerText элемента собственно документа.
		/// </summary>
		public static readonly string BarcodeData = "barcodedata";

		/// <summary>
		/// Default key used by SelectDocumentLinesAction when its SessionVariable is empty.
		/// </summary>
		public static readonly string SelectedLines = "selectedlines";

	}
}
