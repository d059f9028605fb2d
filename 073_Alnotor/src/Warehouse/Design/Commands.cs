/*
 * Defines a fixed catalog of editor commands as static Command instances, built by static field
 * initializers when the class is first used. They are exposed through static getters or public
 * readonly fields. Each entry passes a name string, a caption (usually from TR.Translate), a
 * further text, a group string such as "edit", "debug" or "connector", and a number. Most entries
 * also pass a WinForms Shortcut and a CommandApplication value, and some add a CommandPlace and an
 * extra translated text. Two settable static BarButtonItem properties hold button instances
 * assigned by other code.
 */
using System.Windows.Forms;
using DevExpress.XtraBars;
using System;
using MultiLang;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Field initializers run in textual order when the type is initialized, so every TR.Translate
	/// call in this class runs once at that moment rather than on each property access, and each
	/// caption reflects whatever TR returns at first use.
	/// </summary>
	public sealed class Commands
	{
		/// <summary>
		/// Uses the longest constructor form seen here: name, a caption translated from a key plus
		/// English text, a Russian text, group "edit", no shortcut, number 100, SingletargetOnly
		/// and CommandPlace.Toolbar.
		/// </summary>
		static Command saveItem = new Command(
			"SaveItem",
			TR.Translate("BLJfeA-2381", "Save the item"),
			"Сохранить элемент",
			"edit",
            Shortcut.None,
			100,
			CommandApplication.SingletargetOnly, CommandPlace.Toolbar);

		/// <summary>
		/// The private constructor, together with sealed, means the class is never instantiated or
		/// subclassed; it serves only as a container of static members.
		/// </summary>
		Commands()
		{
		}

		public static Command SaveItem {
			get {
				return saveItem;
			}
		}

		/// <summary>
		/// Both slots hold null, the default, until some caller assigns them, so readers should
		/// check before use.
		/// </summary>
		public static BarButtonItem SaveItemButtonFile { get; set; }
		public static BarButtonItem SaveItemButton { get; set; }

		/// <summary>
		/// Adds a ninth argument, a second translated text whose English form spans two lines
		/// through an embedded \r\n; its number, 101, follows SaveItem's 100 in the same "edit"
		/// group.
		/// </summary>
		static Command uploadItem = new Command(
			"UploadItem",
			TR.Translate("BLJfqA-2382", "Unload an element"),
			"Закачать на сервер",
			"edit",
            Shortcut.None,
			101,
			CommandApplication.SingletargetOnly,
            CommandPlace.Toolbar,
			TR.Translate("BLJfsA-2383", "Allows you to upload only part of the data to any server, for example,\r\nusers and groups, the structure of warehouses or a separate operation."));

		public static Command UploadItem {
			get {
				return uploadItem;
			}
		}

		/// <summary>
		/// Cut and Copy take CommandApplication.Multitarget, while Paste takes SingletargetOnly;
		/// the clipboard trio uses numbers 201 to 203 with the standard Ctrl+X, Ctrl+C and Ctrl+V
		/// shortcuts.
		/// </summary>
		static Command cut = new Command(
			"Cut",
			TR.Translate("BLIKZw-1376", "Cut"),
			"Вырезать",
			"edit",
            Shortcut.CtrlX,
			201,
			CommandApplication.Multitarget);

		public static Command Cut {
			get {
				return cut;
			}
		}

		static Command copy = new Command(
			"Copy",
			TR.Translate("BLIKZw-1375", "Copy"),
			"Копировать",
			"edit",
            Shortcut.CtrlC,
			202,
			CommandApplication.Multitarget);

		public static Command Copy {
			get {
				return copy;
			}
		}

		static Command paste = new Command(
			"Paste",
			TR.Translate("BLIKZA-1350", "Paste"),
			"Вставить",
			"edit",
            Shortcut.CtrlV,
			203,
			CommandApplication.SingletargetOnly);

		public static Command Paste {
			get {
				return paste;
			}
		}

		/// <summary>
		/// Remove stays in the "edit" group and its numbering run (204), but takes
		/// CommandApplication.Singletarget without the Only suffix and binds Shortcut.CtrlDel.
		/// </summary>
		static Command remove = new Command(
			"Remove",
			TR.Translate("BLIKZg-1368", "Remove"),
			"Удаление",
			"edit",
            Shortcut.CtrlDel, 
			204,
			CommandApplication.Singletarget);

		public static Command Remove {
			get {
				return remove;
			}
		}

		/// <summary>
		/// GroupAction uses the group string "ident", shared with the indent commands, and is the
		/// only command here that passes CommandApplication.MultitargetOnly.
		/// </summary>
		static Command groupAction = new Command(
			"GroupAction",
			TR.Translate("BLJfyQ-2384", "Group"),
			"Группировка действий",
			"ident",
            Shortcut.None,
			205,
			CommandApplication.MultitargetOnly);

		public static Command GroupAction {
			get {
				return groupAction;
			}
		}

		static Command increaseIndent = new Command(
			"IncreaseIndent",
			TR.Translate("BLJfzQ-2385", "Magnified. indent"),
			"Увелич. отступ",
			"ident",
            Shortcut.None, 
			300,
			CommandApplication.Singletarget);

		public static Command IncreaseIndent {
			get {
				return increaseIndent;
			}
		}

		static Command decreaseIndent = new Command(
			"DecreaseIndent",
			TR.Translate("BLJf0g-2386", "Reduced. indent"),
			"Уменьш. отступ",
			"ident",
            Shortcut.None,
			301,
			CommandApplication.Singletarget);

		public static Command DecreaseIndent {
			get {
				return decreaseIndent;
			}
		}

		/// <summary>
		/// The navigate commands and Undo/Redo are public static readonly fields rather than
		/// private fields behind getters. Their second argument is a plain English string, and the
		/// translated text comes last. They take the numbers 0 to 3 within "navigate".
		/// </summary>
		public static readonly Command NavigateBackward = new Command(
			"NavigateBackward",
			"Navigate backward",
			"NavigateBackwards",
			"navigate",
            Shortcut.AltLeftArrow,
			0,
			CommandApplication.Multitarget, CommandPlace.Toolbar,
			TR.Translate("BLJf4Q-2387", "Back"));

		public static readonly Command NavigateForward = new Command(
			"NavigateForward",
			"Navigate forward",
			"NavigateForward",
			"navigate",
            Shortcut.AltRightArrow,
			1,
			CommandApplication.Multitarget, CommandPlace.Toolbar,
			TR.Translate("BLJf5Q-2388", "Forward"));

		public static readonly Command Undo = new Command(
			"Undo",
			"Undo",
			"Undo",
			"navigate",
            Shortcut.CtrlZ,
			2,
			CommandApplication.Multitarget, CommandPlace.Toolbar,
			TR.Translate("BLJf7g-2389", "Cancel"));

		public static readonly Command Redo = new Command(
			"Redo",
			"Redo",
			"Redo",
			"navigate",
            Shortcut.CtrlY,
			3,
			CommandApplication.Multitarget, CommandPlace.Toolbar,
			TR.Translate("BLJf8A-2390", "Return"));

		/// <summary>
		/// Edit, EditData, Clear and MailLogs form the "context" group with numbers 400 to 402;
		/// only MailLogs is also placed on the toolbar through CommandPlace.Toolbar.
		/// </summary>
		static Command edit = new Command(
			"Edit",
			TR.Translate("BLJcAg-2295", "Open"),
			"Редактировать",
			"context",
            Shortcut.CtrlE,
			400,
			CommandApplication.SingletargetOnly);
        static Command editData = new Command(
            "EditData",
            TR.Translate("BLJf_A-2392", "Open Data"),
            "Редактировать",
            "context",
            Shortcut.CtrlE,
            400,
            CommandApplication.SingletargetOnly);

		static Command clear = new Command(
			"Clear",
			TR.Translate("BLIKdQ-1494", "Clear"),
			"Action - Очистка данных",
			"context",
            Shortcut.None,
            401,
			CommandApplication.SingletargetOnly);

		static Command mailLogs = new Command(
			"MailLogs",
			TR.Translate("BLLl_A-2393", "Send logs"),
			"mail",
			"context",
            Shortcut.None,
			402,
			CommandApplication.SingletargetOnly, CommandPlace.Toolbar);

		public static Command Edit {
			get {
				return edit;
			}
		}

        public static Command EditData
        {
            get
            {
                return editData;
            }
        }

		public static Command Clear {
			get {
				return clear;
			}
		}

		public static Command MailLogs {
			get {
				return mailLogs;
			}
		}

		/// <summary>
		/// Every add command from Add through AddField binds Shortcut.Ins under the "creating"
		/// group. Each uses number 0 except AddKey and AddSubAction, which use 1. The folder and
		/// label add commands further down pass Shortcut.None instead.
		/// </summary>
		static Command add = new Command(
			"Add",
			TR.Translate("BLIKZg-1367", "Add"),
			"Новый элемент",
			"creating",
            Shortcut.Ins,
            0,
			CommandApplication.SingletargetOnly);

		static Command addDocumentType = new Command(
			"AddDocumentType",
			TR.Translate("BLLmAg-2394", "Add a document type"),
			"Новый элемент",
			"creating",
			Shortcut.Ins,
			0,
			CommandApplication.SingletargetOnly);

		static Command addOperation = new Command(
			"AddOperation",
			TR.Translate("BLLmBA-2395", "Add Operation"),
			"Новый элемент",
			"creating",
			Shortcut.Ins,
			0,
			CommandApplication.SingletargetOnly);
		
		static Command addCell = new Command(
			"AddCell",
			TR.Translate("BLLmBw-2396", "Add a cell"),
			"Новый элемент",
			"creating",
			Shortcut.Ins,
			0,
			CommandApplication.SingletargetOnly);

		static Command addUser = new Command(
			"AddUser",
			TR.Translate("BLLmCQ-2397", "Add a user"),
			"Новый элемент",
			"creating",
			Shortcut.Ins,
			0,
			CommandApplication.SingletargetOnly);

		static Command addKey = new Command(
			"AddKey",
			TR.Translate("BLLmCw-2398", "Add a handler"),
			"Новый элемент",
			"creating",
			Shortcut.Ins,
			1,
			CommandApplication.SingletargetOnly);


		static Command addClassifier = new Command(
			"AddClassifier",
			TR.Translate("BLLmDQ-2399", "Add a feature"),
			"Новый элемент",
			"creating",
			Shortcut.Ins,
			0,
			CommandApplication.SingletargetOnly);

		static Command addSubAction = new Command(
			"AddSubAction",
			TR.Translate("BLLmDw-2400", "Add an action to a group..."),
			"Новый элемент",
			"creating",
			Shortcut.Ins,
			1,
			CommandApplication.SingletargetOnly);

		static Command addField = new Command(
			"AddField",
			TR.Translate("BLLmEg-2401", "Add a field"),
			"Новый элемент",
			"creating",
			Shortcut.Ins,
			0,
			CommandApplication.SingletargetOnly);

		/// <summary>
		/// Declared among the add commands, but it carries its own group string, "finding", and no
		/// shortcut.
		/// </summary>
		static Command findReferences = new Command(
			"FindReferences",
			TR.Translate("BLLmFg-2402", "Find all links"),
			"Поиск",
			"finding",
            Shortcut.None,
			0,
			CommandApplication.SingletargetOnly);

		static Command addDir = new Command(
			"AddDir",
			TR.Translate("BLLmGw-2403", "Add a folder (printer model)"),
			"Новый элемент",
			"creating",
            Shortcut.None,
            0,
			CommandApplication.SingletargetOnly);

		static Command addDirFields = new Command(
			"AddDirFields",
			TR.Translate("BLLmHA-2404", "Add a folder"),
			"Новый элемент",
			"creating",
            Shortcut.None,
			0,
			CommandApplication.SingletargetOnly);

		static Command addLabelText = new Command(
			"AddLabelText",
			TR.Translate("BLLmHw-2405", "Add a RAW label (in the printer language)"),
			"Новый элемент",
			"creating",
            Shortcut.None,
			0,
			CommandApplication.SingletargetOnly);

		static Command addLabelXml = new Command(
			"AddLabelXml",
			TR.Translate("BLLmIw-2406", "Add an LBL label (visual editor)"),
			"Новый элемент",
			"creating",
            Shortcut.None,
			0,
			CommandApplication.SingletargetOnly);

		static Command addLabelXaml = new Command(
			"AddLabelXaml",
			TR.Translate("BLLmJg-2407", "Add a XAML label (visual editor)"),
			"Новый элемент",
			"creating",
            Shortcut.None,
			0,
			CommandApplication.SingletargetOnly);

		public static Command Add {
			get {
				return add;
			}
		}

		public static Command AddDocumentType {
			get {
				return addDocumentType;
			}
		}

		public static Command AddOperation {
			get {
				return addOperation;
			}
		}

		public static Command AddCell {
			get {
				return addCell;
			}
		}

		public static Command AddUser {
			get {
				return addUser;
			}
		}

		public static Command AddKey {
			get {
				return addKey;
			}
		}

		public static Command AddClassifier {
			get {
				return addClassifier;
			}
		}

		public static Command AddSubAction {
			get {
				return addSubAction;
			}
		}

		public static Command AddField {
			get {
				return addField;
			}
		}

		public static Command FindReferences {
			get {
				return findReferences;
			}
		}

		public static Command AddDir {
			get {
				return addDir;
			}
		}

		public static Command AddDirFields {
			get {
				return addDirFields;
			}
		}

		public static Command AddLabelText {
			get {
				return addLabelText;
			}
		}

		public static Command AddLabelXml {
			get {
				return addLabelXml;
			}
		}

		public static Command AddLabelXaml {
			get {
				return addLabelXaml;
			}
		}

		/// <summary>
		/// Up and Down use a shorter five-argument constructor form: name, translated caption,
		/// Russian text, group "move" and a number, with no shortcut, CommandApplication or
		/// CommandPlace passed.
		/// </summary>
		static Command up = new Command(
			"Up",
			TR.Translate("BLIKZg-1369", "Up"),
			"Вверх",
			"move",
            500);

		static Command down = new Command(
			"Down",
			TR.Translate("BLIKZg-1370", "Down"),
			"Вниз",
			"move",
            501);

		public static Command Up {
			get {
				return up;
			}
		}

		public static Command Down {
			get {
				return down;
			}
		}

		/// <summary>
		/// The connector commands use the same five-argument form, numbered 100 to 106 under
		/// "connector"; Run and Stop pass "StartConnector" and "StopConnector" as the third
		/// argument, where their siblings pass Russian text.
		/// </summary>
		static Command update = new Command(
			"Update",
			TR.Translate("BLIKaA-1384", "Update"),
			"Обновить",
			"connector",
            100);

		static Command enableConnetor = new Command(
			"Enable",
			TR.Translate("BLLmOQ-2408", "Allow"),
			"Разрешить",
			"connector",
            101);

		static Command disableConnetor = new Command(
			"Disable",
			TR.Translate("BLLmOg-2409", "Prohibit"),
			"Запретить",
			"connector",
            102);

		static Command runConnetor = new Command(
			"Run",
			TR.Translate("BLLmPw-2410", "Start"),
			"StartConnector",
			"connector",
            103);

		static Command pauseConnetor = new Command(
			"Pause",
			TR.Translate("BLLmSA-2412", "Pause"),
			"Пауза",
			"connector",
            104);

		static Command stopConnetor = new Command(
			"Stop",
			TR.Translate("BLLmRw-2411", "Stop"),
			"StopConnector",
			"connector",
            105);

		static Command testConnetor = new Command(
			"Test",
			TR.Translate("BLLmUg-2413", "Check..."),
			"Проверка",
			"connector",
            106);

		public static Command Update {
			get {
				return update;
			}
		}

		public static Command EnableConnetor {
			get {
				return enableConnetor;
			}
		}

		public static Command DisableConnetor {
			get {
				return disableConnetor;
			}
		}

		public static Command RunConnetor {
			get {
				return runConnetor;
			}
		}

		public static Command PauseConnetor {
			get {
				return pauseConnetor;
			}
		}

		public static Command StopConnetor {
			get {
				return stopConnetor;
			}
		}

		public static Command TestConnetor {
			get {
				return testConnetor;
			}
		}

		/// <summary>
		/// The debug group runs from 700 to 706 and is all placed on the toolbar. It binds F5,
		/// Shift+F5, F9, F10, F11 and Shift+F11, plus a Ctrl+Alt+Pause combination built below.
		/// </summary>
		static Command debuggerConnect = new Command(
			"DebuggerConnect",
			TR.Translate("BLLmVA-2414", "Connect to the debugger"),
			"Запустить",
			"debug",
            Shortcut.F5,
			700,
			CommandApplication.Multitarget, CommandPlace.Toolbar);

		/// <summary>
		/// Shortcut has no named member for Ctrl+Alt+Pause, so the value is built from Keys flags
		/// and cast. This works because each WinForms Shortcut value equals the matching Keys
		/// combination; for example, Shortcut.CtrlX equals Keys.Control | Keys.X. The field must
		/// stay above debuggerBreak, because initializers run in textual order and a later
		/// declaration would pass 0, Shortcut.None.
		/// </summary>
		static readonly Shortcut SHORTCUT_CTRL_ALT_BREAK = (Shortcut)(Keys.Control | Keys.Alt | Keys.Pause);

		/// <summary>
		/// DebuggerBreak and DebuggerDisconnect reuse the translation keys and English texts of
		/// PauseConnetor and StopConnetor, so each pair of captions comes from one translation
		/// entry.
		/// </summary>
		static Command debuggerBreak = new Command(
			"DebuggerBreak",
			TR.Translate("BLLmSA-2412", "Pause"),
			"Пауза",
			"debug",
			SHORTCUT_CTRL_ALT_BREAK,
			701,
			CommandApplication.Multitarget, CommandPlace.Toolbar);

		static Command debuggerDisconnect = new Command(
			"DebuggerDisconnect",
			TR.Translate("BLLmRw-2411", "Stop"),
			"Остановить",
			"debug",
            Shortcut.ShiftF5,
			702,
			CommandApplication.Multitarget, CommandPlace.Toolbar);

		/// <summary>
		/// SetBreakPoint takes Singletarget, the three step commands take SingletargetOnly, and
		/// Connect, Break and Disconnect take Multitarget.
		/// </summary>
		static Command setBreakPoint = new Command(
			"SetBreakPoint",
			TR.Translate("BLLmWw-2415", "Breakpoint"),
			"Точка останова",
			"debug",
			Shortcut.F9,
			703,
			CommandApplication.Singletarget, CommandPlace.Toolbar);

		static Command debuggerStepInto = new Command(
			"DebuggerStepInto",
			TR.Translate("BLLmXw-2416", "Step with entry"),
			"Шаг",
			"debug",
            Shortcut.F11,
			704,
			CommandApplication.SingletargetOnly, CommandPlace.Toolbar);

		static Command debuggerStepOver = new Command(
			"DebuggerStepOver",
			TR.Translate("BLLmYA-2417", "Step without entering"),
			"Шаг без захода",
			"debug",
            Shortcut.F10,
			705,
			CommandApplication.SingletargetOnly, CommandPlace.Toolbar);

		static Command debuggerStepOut = new Command(
			"DebuggerStepOut",
			TR.Translate("BLLmYw-2418", "Step with exit"),
			"Шаг с выходом",
			"debug",
            Shortcut.ShiftF11,
			706,
			CommandApplication.SingletargetOnly, CommandPlace.Toolbar);

		public static Command DebuggerConnect {
			get {
				return debuggerConnect;
			}
		}

		public static Command DebuggerBreak {
			get {
				return debuggerBreak;
			}
		}

		public static Command DebuggerDisconnect {
			get {
				return debuggerDisconnect;
			}
		}

		public static Command SetBreakPoint {
			get {
				return setBreakPoint;
			}
		}

		public static Command DebuggerStepInto {
			get {
				return debuggerStepInto;
			}
		}

		public static Command DebuggerStepOver {
			get {
				return debuggerStepOver;
			}
		}

		public static Command DebuggerStepOut {
			get {
				return debuggerStepOut;
			}
		}

		/// <summary>
		/// The help-group commands count down from 900: ShowHelp 900, Comment 899 and Show 898.
		/// Comment and Show pass CommandPlace.ContextMenu, and ShowHelp binds F1.
		/// </summary>
		static Command showHelp = new Command(
			"ShowHelp",
			TR.Translate("BLLmZg-2419", "Reference"),
			"help",
			"help",
            Shortcut.F1,
			900,
			CommandApplication.SingletargetOnly);

		static Command comment = new Command(
			"Comment",
			TR.Translate("BLLmbw-2421", "Comment..."),
			"help",
			"help",
            Shortcut.None,
			899,
			CommandApplication.SingletargetOnly, CommandPlace.ContextMenu);

		/// <summary>
		/// Exposed as a public readonly field rather than through a getter; readonly stops the
		/// field from being reassigned once type initialization is done.
		/// </summary>
		public static readonly Command Show = new Command(
			"Show",
			TR.Translate("BLLmbg-2420", "Show..."),
			"help",
			"help",
            Shortcut.None,
			898,
			CommandApplication.SingletargetOnly, CommandPlace.ContextMenu);

		/// <summary>
		/// Internal, so only code in the same assembly can reach it; it sits under "advanced" with
		/// number 303.
		/// </summary>
		internal static Command GenerateCode = new Command(
			"GenerateCode",
			TR.Translate("BLLmcw-2422", "Generate Code"),
			"",
			"advanced",
            Shortcut.None,
			303,
			CommandApplication.Multitarget);

		public static Command ShowHelp {
			get {
				return showHelp;
			}
		}

		public static Command Comment {
			get {
				return comment;
			}
		}

		/// <summary>
		/// The server task commands reuse the first arguments "Run", "Enable" and "Disable", and
		/// the Enable and Disable translation keys, of the connector commands; the group string
		/// "serverTask" sets them apart from those entries.
		/// </summary>
		static Command runServerTask = new Command(
			"Run",
			TR.Translate("BLLmdg-2423", "To run"),
			"Запустить",
			"serverTask",
			101);

		static Command enableServerTask = new Command(
			"Enable",
			TR.Translate("BLLmOQ-2408", "Allow"),
			"Разрешить",
			"serverTask",
			101);

		/// <summary>
		/// Grouped under "serverTask" and numbered 102, after Run and Enable.
		/// </summary>
		static Command disableServerTask = new Command(
			"Disable",
			TR.Translate("BLLmOg-2409", "Prohibit"),
			"Запретить",
			"serverTask",
			102);

		public static Command RunServerTask {
			get {
				return runServerTask;
			}
		}

		public static Command EnableServerTask {
			get {
				return enableServerTask;
			}
		}

		public static Command DisableServerTask {
			get {
				return disableServerTask;
			}
		}
	}
}
