/*
 * Supplies the tree-list manager for warehouse action objects. It builds plain and RTF display
 * text for each kind of action and, while the debugger is connected, answers tooltips by finding
 * the word under the mouse and looking it up in the debug session. It also handles indent,
 * breakpoint, help, rename, paste, clone and remove commands, mostly by calling back into the
 * host. The colorized texts are cached in RtfText and reused while that value is non-null.
 * GetDirections reflects over action properties edited by ActionReferenceEditor and wraps each one
 * in an ActionDirection. PropertyGridExtensions walks every grid item so EditPropertyValue can
 * open a property's editor by its name.
 */
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using Special.Design;
using DorriZa.SyntaxHighlightingTextBox;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Manager for one Action node in the design tree; Object is the edited action and Host
	/// supplies the tree, the property grid and name checks.
	/// </summary>
	internal class ActionManager : DcmtObjectManager
	{
		/// <summary>
		/// Hidden text box, created on the first tooltip request and then reused, that maps a mouse
		/// point to a character index with the same font, width and word wrapping as the row.
		/// </summary>
		private TextBox _textBox;
		private ToolTipController toolTip;
		/// <summary>
		/// Candidate name held only while Validate checks a rename; it is reset in a finally block,
		/// and while it is non-null a nested Name validation is refused.
		/// </summary>
		private string newName;
		/// <summary>
		/// Type label taken from DisplayTypeNameAttribute, or from the runtime type name; every
		/// display text is built on it.
		/// </summary>
		protected string displayName = "";
		/// <summary>
		/// Stored as "FullName, AssemblyName" and matched by exact string equality against
		/// EditorAttribute.EditorTypeName in GetDirections.
		/// </summary>
		private static string actionReferenceEditorTypeName =
			typeof (ActionReferenceEditor).FullName + ", " + typeof (ActionReferenceEditor).Assembly.GetName().Name;

		#region Initialization

		public ActionManager(object editObject, DocumentTypesHost host)
			: base(editObject, host)
		{
			// Inherited attributes count as well, and only the first one returned is used.
			object[] attrs = editObject.GetType().GetCustomAttributes(typeof (DisplayTypeNameAttribute), true);
			if (attrs != null && attrs.Length > 0)
			{
				displayName = (attrs[0] as DisplayTypeNameAttribute).DisplayName;
			}
			else
			{
				displayName = editObject.GetType().Name;
			}

			// Removing the handler before adding it leaves at most one subscription of this
			// handler on the object.
			if (editObject is INotifyPropertyChanged)
			{
				(editObject as INotifyPropertyChanged).PropertyChanged -= ActionManager_PropertyChanged;
				(editObject as INotifyPropertyChanged).PropertyChanged += ActionManager_PropertyChanged;
			}
		}

		/// <summary>
		/// Refreshes the property grid only when it shows this action, either directly or wrapped
		/// in a ComponentPropertiesWrapper; other selections are left alone.
		/// </summary>
		void ActionManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (Host.EnvironmentHost.PropertyGrid != null)
			{
				object obj = Host.EnvironmentHost.PropertyGrid.SelectedObject;
				if (obj == this.Object)
				{
					Host.EnvironmentHost.PropertyGrid.Refresh();
				}
				else if (obj is ComponentPropertiesWrapper && (obj as ComponentPropertiesWrapper).Component == this.Object)
				{
					Host.EnvironmentHost.PropertyGrid.Refresh();
				}
			}
		}

		#endregion

		#region Properties

		public Action Action
		{
			get { return Object as Action; }
		}

		/// <summary>
		/// Actions of the listed types are drawn in bold by GetFont; subclasses can override the
		/// list.
		/// </summary>
		public virtual bool IsImportant
		{
			get
			{
				return (Object is ScanAction || Object is RfidReadAction || Object is RfidWriteAction || Object is GroupAction || Object is FillBufferAction
				|| Object is AcceptInDocumentAction || Object is AcceptBufferAction || Object is SimpleQuantityAction || Object is OperationAction);
			}
		}

		#endregion

		#region Methods

		protected override string GetAddText()
		{
			return MultiLang.TR.Translate("BLI5rw-2030", "action...");
		}

		/// <summary>
		/// The box is not placed on any form; it is only sized to the hit row so that
		/// GetCharIndexFromPosition matches the wrapping drawn in the tree.
		/// </summary>
		private TextBox GetTextBox(int nWidth, int nHeight)
		{
			// The cached box is reused; its font, size and text are refreshed, since importance
			// can change the weight.
			if (_textBox != null)
			{
				_textBox.Font = GetFont();
				_textBox.SetBounds(0, 0, nWidth, nHeight, BoundsSpecified.Size);
				_textBox.Text = GetDisplayText();
				return _textBox;
			}

			_textBox = new TextBox();
			// Multiline textbox is very important
			_textBox.Multiline = true;
			_textBox.WordWrap = true;
			_textBox.Font = GetFont();
			_textBox.SetBounds(0, 0, nWidth, nHeight, BoundsSpecified.Size);
			_textBox.Text = GetDisplayText();
			_textBox.Invalidate();
			return _textBox;
		}

		/// <summary>
		/// Returns the tree font when it is already bold; otherwise each call creates a new bold
		/// Font from it.
		/// </summary>
		private Font GetFont()
		{
			if (!IsImportant)
			{
				return Host.TreeList.Font;
			}
			else
			{
				if ((Host.TreeList.Font.Style & FontStyle.Bold) == FontStyle.Bold)
				{
					return Host.TreeList.Font;
				}
				else
				{
					return new Font(Host.TreeList.Font, FontStyle.Bold);
				}
			}
		}

		/// <summary>
		/// Finds the word under the pointer and shows its debug value. Example: FullIndent 2 gives
		/// a 32 px text offset; with a row left edge of 10 and a mouse X of 100, the text starts at
		/// 42 and the local X is 58.
		/// </summary>
		public override string GetToolTipInfo(DevExpress.XtraTreeList.TreeListHitInfo hit)
		{
			// Values are shown only while the debugger is connected.
			if (!Debugger.Instance.Connected)
				return null;

			// Check where we hit
			int nLeft = Action.FullIndent * 16;
			int nCheckLeft = hit.Bounds.Left + nLeft;
			if (hit.MousePoint.X < nCheckLeft)
				return null;


			// Get exact char
			int nRealX = hit.MousePoint.X - nCheckLeft;
			int nRealY = hit.MousePoint.Y - hit.Bounds.Top;

			Point pos = new Point(nRealX, nRealY);
			TextBox ctrl = GetTextBox(hit.Bounds.Width, hit.Bounds.Height);
			// The returned index is the character nearest the point, so a point past the end of
			// the text can map to the last character.
			int nCharIndex = ctrl.GetCharIndexFromPosition(pos);

			// Get variable in char
			string strText = GetDisplayText();
			if (string.IsNullOrEmpty(strText))
				return null;

			// Clamps the index into the text so that the parse helpers never read past the end.
			if (nCharIndex >= strText.Length)
				nCharIndex = strText.Length - 1;

			if (nCharIndex == -1)
				return null;

			// Example: for "Qty = Doc.Count" with the pointer at index 11, ParseBackward stops at
			// the space and returns 6, ParseForward runs to 15, and the substring is "Doc.Count".
			int nCheckFirstIndex = ParseBackward(strText, nCharIndex);
			int nCheckLastIndex = ParseForward(strText, nCharIndex);
			// When the pointer is on a separator such as a space, backward returns the index plus
			// one and forward returns the index itself, so last < first and no tooltip is shown.
			if (nCheckLastIndex < nCheckFirstIndex)
				return null;

			string strExpression = strText.Substring(nCheckFirstIndex, nCheckLastIndex - nCheckFirstIndex).Trim();

			// Evaluate variable
			if (string.IsNullOrEmpty(strExpression))
				return null;

			// Get value
			object val = null;

			// Evaluate only variables.
			// So when mouse moving over text "Закрыта Отгрузка" - it doesn't show tooltip.
			if (Debugger.Instance.SessionControl.Session.Contains(strExpression))
			{
				// A name found in the session wins; only other text is passed to the debugger's
				// expression evaluator.
				val = Debugger.Instance.SessionControl.Session[strExpression];
			}
			else
			{
				// Try to evaluate expression
				val = Debugger.Instance.EvaluateExpression(strExpression);
			}

			if (val == null)
				return null;

			string strValue = val.ToString();
			if (string.IsNullOrEmpty(strValue))
				return null;

			// when we have constant: "Закрыта Отгрузка" - exlude tooltip.
			if (string.Equals(strValue, strExpression, StringComparison.OrdinalIgnoreCase))
				return null;

			// Shown as "expression: value", using the value's ToString.
			return string.Format("{0}: {1}", strExpression, val);
		}

		/// <summary>
		/// Move forward with symbols and numbers
		/// </summary>
		/// <param name="strText"></param>
		/// <param name="nIndex"></param>
		/// <returns></returns>
		private int ParseForward(string strText, int nIndex)
		{
			// The scan begins at the character under the pointer, so nIndex must be inside the
			// text. The result is the exclusive end of the token: the first non-matching index, or
			// the text length.
			do
			{
				char chCheck = strText[nIndex];
				if (!CheckChar(chCheck))
				{
					return nIndex;
				}
				nIndex++;
			}
			while (nIndex < strText.Length);

			return strText.Length;
		}

		/// <summary>
		/// Move backward with symbols and numbers
		/// </summary>
		/// <param name="strText"></param>
		/// <param name="nIndex"></param>
		/// <returns></returns>
		private int ParseBackward(string strText, int nIndex)
		{
			// The result is the inclusive start of the token: one past the first non-matching
			// character found to the left, or 0 at the start of the text.
			do
			{
				char chCheck = strText[nIndex];
				if (!CheckChar(chCheck))
				{
					return nIndex + 1;
				}
				nIndex--;
			} while (nIndex >= 0);

			return 0;
		}

		/// <summary>
		/// Unicode letters and digits plus '.' form a token, so dotted paths stay whole, while
		/// underscores and other symbols split them.
		/// </summary>
		private bool CheckChar(char c)
		{
			if (char.IsLetterOrDigit(c))
				return true;

			if (c == '.')
				return true;

			return false;
		}

		// Get display text of the action in tree.
		public override string GetDisplayText()
		{
			// Builds the plain tree text from displayName with per-type details; the first
			// matching type check wins, and a non-Action object throws.
			Action action = Object as Action;
			if (action == null)
				throw new Exception("Action cannot be null.");

			// Default name of object
			string newDisplayName = displayName;

			// Default name of the action in the properties. If we rename it we have to change object's property.
			string strActionName;
			if (this.newName != null)
			{
				// take new name from edits
				strActionName = this.newName;
			}
			else
			{
				// take the saved name in the object
				strActionName = action.Name;
			}


			if (action is ClearSessionAction)
			{
				ClearSessionAction csAction = action as ClearSessionAction;
				if (csAction.All)
				{
					// All flag set: the key list is ignored.
					newDisplayName = MultiLang.TR.Translate("BLI5rQ-2028", "Clearing: all fields");
				}
				else
				{
					newDisplayName = MultiLang.TR.Translate("BLI5rg-2029", "Clearing:");
					// Keys are joined with ", " after the prefix with no space. Example: keys A
					// and B give "Clearing:A, B".
					for (int i = 0; i < csAction.KeyNames.Count; i++)
					{
						newDisplayName += csAction.KeyNames[i];

						if (i < csAction.KeyNames.Count - 1)
						{
							newDisplayName += ", ";
						}
					}
				}
			}

			else if (action is FieldEditAction)
			{
				FieldEditAction fAction = action as FieldEditAction;
				newDisplayName = displayName + ": " + fAction.FieldName;
			}

			else if (action is MultilineFieldEditAction)
			{
				MultilineFieldEditAction fAction = action as MultilineFieldEditAction;

				string allFields = "";

				// FormatVariable turns a null or empty path into "", so an empty line still adds
				// its separator. Example: paths X, empty, Y give "X, , Y".
				foreach (FieldEditLine line in fAction.Lines)
				{
					if (allFields == "")
						allFields = FormatVariable(line.Path);
					else
						allFields += ", " + FormatVariable(line.Path);
				}
				newDisplayName = displayName + ": " + allFields;
			}

			else if (action is RemoveDocumentLineAction)
			{
				RemoveDocumentLineAction fAction = action as RemoveDocumentLineAction;
				newDisplayName = displayName + ": " + FormatVariable(fAction.SessionVariable);
			}

			else if (action is ItemsViewAction)
			{
				ItemsViewAction fAction = action as ItemsViewAction;
				// A named ViewItems source takes precedence; otherwise the query's ToString is
				// shown in parentheses.
				if (!string.IsNullOrEmpty(fAction.ViewItems))
				{
					newDisplayName = displayName + ": " + FormatVariable(fAction.ViewItems);
				}
				else
				{
					newDisplayName = displayName + ": (" + fAction.Query.ToString() + ")";
				}
			}

			else if (action is AcceptBufferAction)
			{
				newDisplayName = MultiLang.TR.Translate("BNLKdg-2522", "(LastChangedDeclaredItems, LastChangedCurrentItems) = Buffer entry in the document");
			}

			else if (action is FillBufferAction)
			{
				FillBufferAction fAction = action as FillBufferAction;
				// An empty BufferName is shown as the default text "Buffer".
				newDisplayName = string.Format(MultiLang.TR.Translate("BLI5lQ-2021", "SelectedProduct entry in {0}"), FormatVariable(fAction.BufferName, "Buffer"));
			}

			else if (action is CellSelectAction)
			{
				CellSelectAction sAction = action as CellSelectAction;
				// At this point newDisplayName still equals displayName, so the text reads
				// "storage = label by scanning".
				newDisplayName = string.Format(MultiLang.TR.Translate("BLI5lg-2022", "{0} = {1} by scanning"), sAction.SelectingStorage, newDisplayName);
			}

			else if (action is PalletSelectAction)
			{
				PalletSelectAction sAction = action as PalletSelectAction;
				newDisplayName = string.Format(MultiLang.TR.Translate("BLI5lg-2022", "{0} = {1} by scanning"), sAction.SelectingStorage, newDisplayName);
			}

			return newDisplayName;
		}

		/// <summary>
		/// Returns the cached RtfText while it is set, so the colorized string is built once per
		/// cache.
		/// </summary>
		private string GetColorizedDisplayTextForPrintLabelAction()
		{
			if (RtfText != null)
				return RtfText;

			PrintLabelAction action = Object as PrintLabelAction;

			// Default name of object
			TextColorizer colorizer = TextColorizer.Current;
			string res = colorizer.ColorizeBold(string.Format("{0} ", displayName), true);

			// Curly braces are trimmed from the label name before it is quoted; a null name gives
			// a pair of empty quotes.
			res += FindTokens.GetColorizeRtfText($"\"{action.LabelName?.Trim('{', '}')}\"", false);

			// The "by lines" and "to the printer" parts are appended only when their values are
			// non-empty.
			if (!string.IsNullOrEmpty(action.ItemsForPrint))
				res += $" {FindTokens.GetColorizeRtfText($"{MultiLang.TR.Translate("BLI5mw-2023", "by lines")} {action.ItemsForPrint.Trim('{', '}')}", false)}";

			if (!string.IsNullOrEmpty(action.Printer))
				res += $" {FindTokens.GetColorizeRtfText($"{MultiLang.TR.Translate("BLI5nA-2024", "to the printer")} {action.Printer.Trim('{', '}')}", false)}";

			RtfText = res;
			return RtfText;
		}

		private string GetColorizedDisplayTextForRemoveDocumentLineAction()
		{
			if (RtfText != null)
				return RtfText;

			RemoveDocumentLineAction action = Object as RemoveDocumentLineAction;

			// Default name of object
			TextColorizer colorizer = TextColorizer.Current;
			string res = colorizer.ColorizeBold(string.Format("{0}: ", displayName), true);
			// A null or empty session variable is turned into "" before colorizing.
			res += colorizer.ColorizeVarAuto(FormatVariable(action.SessionVariable?.Trim('{', '}')));

			RtfText = res;
			return RtfText;
		}

		private string GetColorizedDisplayTextForPhotoAction()
		{
			if (RtfText != null)
				return RtfText;

			PhotoAction action = Object as PhotoAction;

			// Default name of object
			TextColorizer colorizer = TextColorizer.Current;
			string res = colorizer.ColorizeBold(displayName, true);

			// With no path template only the bold name is shown.
			if (!string.IsNullOrEmpty(action.PathTemplate))
			{
				// When ToMemory is set, the path is shown as the target variable ("var = name");
				// otherwise it is appended as a saving-path phrase.
				if (action.ToMemory)
					res = colorizer.ColorizeVarAuto(action.PathTemplate.Trim('{', '}')) + " = " + res;
				else
					res += TemplateTextBox.GetRtfString(string.Format(MultiLang.TR.Translate("BLI5oA-2025", "with saving along the {0}path"), action.PathTemplate), true);
			}

			RtfText = res;
			return RtfText;
		}

		private string GetColorizedDisplayTextForSignAction()
		{
			if (RtfText != null)
				return RtfText;

			SignAction action = Object as SignAction;

			// Default name of object
			TextColorizer colorizer = TextColorizer.Current;
			string res = colorizer.ColorizeBold(displayName, true);
			// A missing PictureResult is shown as an error-colored "???" target, so an unset
			// result stands out in the tree.
			if (!string.IsNullOrEmpty(action.PictureResult))
				res = colorizer.ColorizeVarAuto(action.PictureResult.Trim('{', '}')) + " = " + res;
			else
				res = colorizer.ColorizeError("???", false) + " = " + res;

			RtfText = res;
			return RtfText;
		}

		// Get RTF display text of the action in tree with variables highlighted.
		public override string GetColorizedDisplayText()
		{
			Action action = Object as Action;
			if (action == null)
				throw new Exception("Action cannot be null.");

			string newDisplayName = "";

			if (action is CellSelectAction || action is PalletSelectAction)
			{
				CellSelectAction csAction = action as CellSelectAction;
				newDisplayName = TextColorizer.Current.ColorizeVarAuto(csAction.SelectingStorage.ToString()) + " = " + TextColorizer.Current.ColorizeBold(string.Format(MultiLang.TR.Translate("BLI5pg-2026", "{0} by scanning"), displayName), true);
			}

			else if (action is ItemsViewAction)
			{
				ItemsViewAction grAction = action as ItemsViewAction;

				// Same caching rule as the helper methods, kept inline: the RTF text is built once
				// and then reused.
				if (RtfText == null)
				{
					string eq = " = ";
					// Without a SelectedItem the " = " separator is dropped, so the text starts
					// with the bold name.
					if (string.IsNullOrEmpty(grAction.SelectedItem))
						eq = "";
					newDisplayName = TextColorizer.Current.ColorizeVarAuto(grAction.SelectedItem?.Trim('{', '}'), true) + eq + TextColorizer.Current.ColorizeBold("" + displayName.Trim('{', '}') + ": ", true);

					// ViewItems wins over Query, as in GetDisplayText; Query text is colorized
					// with the flag set to true.
					if (!string.IsNullOrEmpty(grAction.ViewItems))
						newDisplayName += FindTokens.GetColorizeRtfText(FormatVariable(grAction.ViewItems).Trim('{', '}'), false);
					else
						newDisplayName += FindTokens.GetColorizeRtfText(grAction.Query.ToString()?.Trim('{', '}'), true);

					RtfText = newDisplayName;
				}
				else
					newDisplayName = RtfText;
			}

			else if (action is PrintLabelAction printAction)
			{
				newDisplayName = GetColorizedDisplayTextForPrintLabelAction();
			}

			else if (action is RemoveDocumentLineAction removeAction)
			{
				newDisplayName = GetColorizedDisplayTextForRemoveDocumentLineAction();
			}

			else if (action is PhotoAction photoAction)
			{
				newDisplayName = GetColorizedDisplayTextForPhotoAction();
			}

			else if (action is SignAction signAction)
			{
				newDisplayName = GetColorizedDisplayTextForSignAction();
			}

			else
			{
				// All other action types use the base class colorizing.
				newDisplayName = base.GetColorizedDisplayText();
			}

			// Callers always receive a string, never null.
			if (newDisplayName == null)
				newDisplayName = "";

			return newDisplayName;
		}

		/// <summary>
		/// Returns defName only for a null or empty varName; any other value is returned unchanged.
		/// </summary>
		protected string FormatVariable(string varName, string defName)
		{
			if (string.IsNullOrEmpty(varName))
				return defName;
			else
				return varName;
		}

		protected string FormatVariable(string varName)
		{
			return FormatVariable(varName, "");
		}

		/// <summary>
		/// Icon comes from the first IconAttribute, including inherited ones; without one a fixed
		/// default icon name is used.
		/// </summary>
		public override string GetIconName()
		{
			object[] attrs = base.Object.GetType().GetCustomAttributes(typeof(IconAttribute), true);
			string strName = null;

			if (attrs != null && attrs.Length > 0)
			{
				strName = (attrs[0] as IconAttribute).IconName;
			}

			if (strName == null)
				strName = "Action - Обычный";

			return strName;
		}

		/// <summary>
		/// True only when the debugger is connected, has a debug document, and that document's type
		/// name equals the name of the activity that owns this action.
		/// </summary>
		protected bool IsDebugCurrentDoc
		{
			get
			{
				if (!Debugger.Instance.Connected)
					return false;

				if (Debugger.Instance.DebugDocument == null)
					return false;

				IActivity act = Host.GetActivityByAction(Action);
				if (Debugger.Instance.DebugDocument.DocumentTypeName != act.Name)
					return false;

				return true;
			}
		}

		#region Commands
		/// <summary>
		/// Paste, move-down and move-up are disabled while this action's document is being
		/// debugged; otherwise the base decides.
		/// </summary>
		protected override bool ShouldPasteCommandBeEnabled()
		{
			if (IsDebugCurrentDoc)
				return false;

			return base.ShouldPasteCommandBeEnabled();
		}

		protected override bool ShouldDownCommandBeEnabled()
		{
			if (IsDebugCurrentDoc)
				return false;

			return base.ShouldDownCommandBeEnabled();
		}

		protected override bool ShouldUpCommandBeEnabled()
		{
			if (IsDebugCurrentDoc)
				return false;

			return base.ShouldUpCommandBeEnabled();
		}

		/// <summary>
		/// Indent commands are offered only outside debugging of this document; Remove is always
		/// listed, with its flag taken from the same check.
		/// </summary>
		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			IActivity act = Host.GetActivityByAction(Action);

			if (!IsDebugCurrentDoc)
			{
				commands.Add(Commands.IncreaseIndent);
				commands.Add(Commands.DecreaseIndent);
			}

			commands.Add(Commands.SetBreakPoint);
			commands.Add(Commands.ShowHelp);
			commands.Add(Commands.Remove, !IsDebugCurrentDoc);
			base.CollectCommands(commands, contextItem);
		}

		public override bool CanBeCopied
		{
			get { return true; }
		}

		public ActivityManager ActivityManager
		{
			get
			{
				IActivity act = Host.GetActivityByAction(Action);
				return Host.MainHost.GetManager(act) as ActivityManager;
			}
		}

		/// <summary>
		/// Handles the five commands added in CollectCommands; any other command goes to the base
		/// class.
		/// </summary>
		public override bool ExecuteCommand(Command command)
		{
			if (command == Commands.IncreaseIndent)
			{
				return IncreaseIdent();
			}

			if (command == Commands.DecreaseIndent)
			{
				return DecreaseIdent();
			}

			if (command == Commands.SetBreakPoint)
				return SetBreakPoint();

			if (command == Commands.ShowHelp)
				return ShowHelp();

			if (command == Commands.Remove)
			{
				return RemoveAction();
			}

			return base.ExecuteCommand(command);
		}

		/// <summary>
		/// Returns true even when there is no help text, so the command counts as handled either
		/// way.
		/// </summary>
		private bool ShowHelp()
		{
			string actionTypeName = this.Action.GetType().Name;
			string state = EnvironmentHost.GetActionHelpFromXml(actionTypeName);
			if (state == null || state == string.Empty)
				return true; // No help text for this action.

			ActionToolTip tooltip = new ActionToolTip();
			// The popup opens 2 px below the row's data area, or at the tree's location when the
			// row has no view info.
			DevExpress.XtraTreeList.ViewInfo.RowInfo rowInfo = ObjectNode.TreeList.ViewInfo.RowsInfo[ObjectNode];
			if (rowInfo != null)
				tooltip.Location = ObjectNode.TreeList.PointToScreen(new Point(rowInfo.DataBounds.Left,
					rowInfo.DataBounds.Bottom + 2));
			else
				tooltip.Location = ObjectNode.TreeList.PointToScreen(ObjectNode.TreeList.Location);
			Image image = EnvironmentHost.GetActionImage(actionTypeName);
			tooltip.Image = image;
			tooltip.Text = state;
			tooltip.Show();
			return true;
		}

		/// <summary>
		/// Measures the tooltip text wrapped at 300 px and adds 22 px to the height.
		/// </summary>
		private void toolTip_CalcSize(object sender, ToolTipControllerCalcSizeEventArgs e)
		{
			Size size = Size.Empty;
			Graphics graphics = null;
			try
			{
				Control controlHost = new Control();
				graphics = controlHost.CreateGraphics();
				size = graphics.MeasureString(e.ToolTip, toolTip.Style.Font, 300).ToSize();
				size.Height += 22;
			}
			finally
			{
				if (graphics != null)
					graphics.Dispose();
			}
			e.Size = size;
		}

		/// <summary>
		/// Toggles the breakpoint on this action, then invalidates the node so its marker is
		/// redrawn.
		/// </summary>
		private bool SetBreakPoint()
		{
			if (Debugger.Instance.IsBreakpoint(this.Action))
			{
				Debugger.Instance.RemoveBreakpoint(this.Action);
			}
			else
			{
				Debugger.Instance.AddBreakpoint(this.Action);
			}

			Host.TreeList.InvalidateNode(ObjectNode);

			return true;
		}

		/// <summary>
		/// No upper limit is enforced here. The host is notified before the view is refreshed.
		/// </summary>
		protected virtual bool IncreaseIdent()
		{
			Action.Indent++;
			Host.NotifyChanged(this);
			this.UpdateView();
			return true;
		}

		protected virtual bool DecreaseIdent()
		{
			// Indent never goes below 0; the command still reports success when nothing changes.
			if (Action.Indent <= 0)
				return true;

			Action.Indent--;
			Host.NotifyChanged(this);
			this.UpdateView();
			return true;
		}

		#endregion

		#region Action Events
		public override bool OnDoubleClick()
		{
			return true;
		}
		#endregion

		#region Actions editing

		public override bool NameEditable
		{
			get { return true; }
		}

		public override bool NameEditableInIndicator
		{
			get { return this.NameEditable; }
		}

		public virtual bool ValueEditableAsText
		{
			get { return false; }
		}

		public virtual string GetEditableText()
		{
			return "";
		}

		public override string GetName()
		{
			Action action = Object as Action;
			if (action == null)
				throw new Exception("Action cannot be null.");

			return action.Name;
		}

		/// <summary>
		/// An unchanged name succeeds at once. Otherwise the name is assigned only after Validate
		/// passes the uniqueness check and the host's rename check.
		/// </summary>
		public override bool SetName(string name, string oldName)
		{
			if (name == oldName)
				return true;

			bool bValidated = Validate("Name", name, oldName);
			if (bValidated == true)
			{
				this.Action.Name = name;
				this.Host.NotifyChanged(this);
				this.UpdateView();
				return true;
			}

			return false;
		}

		public override bool OnChanged()
		{
			// Refreshes this node in the tree before the base change handling runs.
			this.Host.UpdateTreeList(this.ObjectNode);
			return base.OnChanged();
		}
		#endregion

		#region Drag and drop
		public override void OnPasted()
		{
			// A pasted copy gets a fresh Guid so that it does not share an Id with its source.
			Action.Id = Guid.NewGuid().ToString();
		}
		#endregion

		#region Add, Remove, Edit
		/// <summary>
		/// Create a new action and insert it after this one
		/// </summary>
		protected void AddAction()
		{
			// A null result from the dialog means nothing was created; otherwise the new node is
			// inserted right after this one under the same parent.
			Action action = CreateActionForm.CreateAction(this.Host.ImageStorage);
			if (action == null)
				return;

			ActionManager actMan = this.Host.CreateObjectManager(action) as ActionManager;

			int nIndex = ObjectNode.TreeList.GetNodeIndex(ObjectNode);
			TreeListNode actNode = Host.AddNode(actMan, ObjectNode.ParentNode, nIndex + 1);
			Host.SelectNewNode(actNode);
		}

		public override TreeListNode Paste(object obj)
		{
			return Paste(obj as Action);
		}

		public override void Paste(IObjectManager om)
		{
			Paste(om, this.Host);
		}

		protected override void Paste(IObjectManager om, DesignHost host)
		{
			base.Paste(om, host);
		}

		protected bool RemoveAction()
		{
			TreeListNode parent = ObjectNode.ParentNode;
			TreeListNode node = ObjectNode;
			TreeList treelist = Host.TreeList;

			// The debugger is told about the removal first, then the host is told the name goes to
			// null, and only then is the node removed.
			if (Debugger.Instance.Connected)
			{
				// Send command "Action Removed" to managed doc editor.
				Debugger.Instance.ActionRemove(this);
			}

			Host.ActionNameChanging(ObjectNode, Action, null, Action.Name);
			Host.RemoveNode(ObjectNode);

			return true;
		}

		protected TreeListNode Paste(Action action)
		{
			if (action == null)
				return null;

			// A numeric suffix is always appended, starting at 1, until the name is unique among
			// the siblings. Example: "Scan" becomes "Scan1", or "Scan2" if "Scan1" is taken. Empty
			// or null names are left unchanged.
			if (action.Name != null && action.Name != string.Empty)
			{
				int index = 1;
				while (true)
				{
					string name = action.Name + index.ToString();
					if (Host.IsUniqueName(action, name, "Name", this.ObjectNode.ParentNode.Nodes))
					{
						action.Name = name;
						break;
					}
					index++;
				}
			}

			ActionManager actMan = this.Host.CreateObjectManager(action) as ActionManager;

			int nIndex = this.ObjectNode.TreeList.GetNodeIndex(this.ObjectNode);
			// The pasted action is inserted right after this node under the same parent.
			TreeListNode actNode = this.Host.AddNode(actMan, this.ObjectNode.ParentNode, nIndex + 1);

			// For container actions the host also builds their child nodes under the new node.
			if (action is GroupAction)
			{
				this.Host.FillGroupAction(action as GroupAction, this.ObjectNode.TreeList, actMan.ObjectNode);
			}
			else if (action is ConditionAction)
			{
				Host.FillConditionAction(action as ConditionAction, this.ObjectNode.TreeList, actMan.ObjectNode);
			}
			else if (action is VisualAction)
			{
				Host.FillVisualAction(action as VisualAction, this.ObjectNode.TreeList, actMan.ObjectNode);
			}

			return actNode;
		}

		public override object Clone()
		{
			// LinkAction runs before base.Clone, and the copy then receives a new Id.
			Host.LinkAction(Object as Action, ObjectNode);
			Action action = base.Clone() as Action;

			// Generate new IDs for action
			action.Id = Guid.NewGuid().ToString();
			return action;
		}

		public override bool Validate(string propertyName, object newValue, object oldValue)
		{
			bool bValidate = true;
			try
			{
				// Only the Name property gets this custom check; every other property is passed to
				// the base.
				if (propertyName == "Name")
				{
					try
					{
						// A rename that is already being validated blocks a second, nested one,
						// which returns false.
						if (this.newName != null)
						{
							bValidate = false;
							return bValidate; // Do not nest validators.
						}

						// Setting newName and refreshing lets the tree display the candidate name
						// while it is checked.
						this.newName = newValue as string;
						UpdateView();

						// Check if name is unique
						if (this.newName != null && this.newName != string.Empty
						    && !Host.IsUniqueName(this.Action, this.newName, "Name", this.ObjectNode.ParentNode.Nodes))
						{
							Host.ShowBallon(ObjectNode,
								MultiLang.TR.Translate("BLI2UA-1960", "The name must be unique!"));
							bValidate = false;
							return bValidate;
						}

						bValidate = Host.ActionNameChanging(ObjectNode, Action, this.newName, oldValue as string);
					}
					finally
					{
						// Always clears the candidate name and refreshes, so the tree falls back
						// to the saved name whatever the outcome.
						newName = null;
						UpdateView();
					}
				}
				else
				{
					bValidate = base.Validate(propertyName, newValue, oldValue);
				}
			}
			finally
			{
			}
			return bValidate;
		}
		#endregion
		#region Directions
		/// <summary>
		/// Get '->' directions from the action
		/// </summary>
		/// <returns>Direction descriptions</returns>
		public virtual List<ActionDirection> GetDirections()
		{
			if (Action == null)
				throw new Exception("Action cannot be null.");

			List<ActionDirection> res = new List<ActionDirection>();
			List<ActionDirection> res2 = new List<ActionDirection>();

			// Collects each public property whose first EditorAttribute names
			// ActionReferenceEditor and that is not marked Browsable(false). Properties with
			// DefaultEmptyDirectionAttribute are placed after all others; otherwise reflection
			// order is kept.
			PropertyInfo[] props = Action.GetType().GetProperties();
			foreach (PropertyInfo pi in props)
			{
				object[] attrs = pi.GetCustomAttributes(typeof (EditorAttribute), true);
				if (attrs != null && attrs.Length > 0)
				{
					EditorAttribute ea = attrs[0] as EditorAttribute;
					if (ea.EditorTypeName == ActionManager.actionReferenceEditorTypeName)
					{
						// 'Browsable' attribute does not allow component modify property.
						object[] aBrowsable = pi.GetCustomAttributes(typeof (BrowsableAttribute), true);
						if (aBrowsable == null || aBrowsable.Length ==0 || (aBrowsable[0] as BrowsableAttribute).Browsable == true)
						{
							ActionDirection directionDef = new ActionDirection(Action);
							directionDef.Property = pi;
							directionDef.Alias = EnvPropertyDescriptor.GetPropertyDisplayName(pi);
							directionDef.Direction = pi.GetValue(Action, null) as string;

							object[] attr2 = pi.GetCustomAttributes(typeof(DefaultEmptyDirectionAttribute), true);
							if (attr2 != null && attr2.Length > 0)
							{
								directionDef.DontWorkIfEmpty = true;
							}

							if (directionDef.DontWorkIfEmpty == true)
								res2.Add(directionDef);
							else
								res.Add(directionDef);
						}
					}
				}
			}
			res.AddRange(res2);

			return res;
		}
		#endregion


		// Get variables that define action. This need for python variables autocompleter.
		public virtual List<VarDescription> GetActionVariables()
		{
			return new List<VarDescription>();
		}


		/// <summary>
		/// Finds a grid item by property name across the whole grid, selects it, and calls the
		/// item's non-public EditPropertyValue by reflection, passing the grid view control found
		/// by its type name.
		/// </summary>
		internal void EditPropertyValue(string propertyName)
		{
			PropertyGrid propertyGrid = this.Host.EnvironmentHost.PropertyGrid;
			var item = propertyGrid.EnumerateAllItems().FirstOrDefault(i => i.PropertyDescriptor != null && i.PropertyDescriptor.Name == propertyName);
			if (item == null)
				return;

			propertyGrid.SelectedGridItem = item;
			var view = propertyGrid.Controls.OfType<object>().Where(x => x.GetType().Name == "PropertyGridView").FirstOrDefault();
			var method = item.GetType().GetMethod("EditPropertyValue", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			method.Invoke(item, new object[] { view });
		}
		#endregion
	}

	/// <summary>
	/// One outgoing "-&gt;" link of an action: the property that holds the target name, its display
	/// alias and its current value.
	/// </summary>
	public class ActionDirection
	{
		public ActionDirection(Action action)
		{
			this.Action = action;
			this.BaseColor = System.Drawing.Color.Navy;
		}

		public Action Action { get; set; }
		/// <summary>
		/// Writes the new target name through reflection and mirrors it in Direction; does nothing
		/// when Property is null.
		/// </summary>
		public virtual void SetNewTarget(string targetName)
		{
			if (Property != null)
			{
				Property.SetValue(Action, targetName, null);
				Direction = targetName;
			}
		}

		public string Alias { get; set; }
		public PropertyInfo Property { get; set; }
		public Color BaseColor { get; set; }
		public bool DontWorkIfEmpty { get; set; }

		/// <summary>
		/// Example: DirectionPriority 5 on a DontWorkIfEmpty property gives 5 + 1000 = 1005;
		/// without the attribute the result is 999, or 1999.
		/// </summary>
		public virtual int Priority
		{
			get
			{
				if (Property != null)
				{
					object[] attrs = Property.GetCustomAttributes(typeof(DirectionPriorityAttribute), true);
					if (attrs != null && attrs.Length > 0)
						return (attrs[0] as DirectionPriorityAttribute).Priority + AddinPriority;
				}
				return 999 + AddinPriority;
			}
		}

		public virtual int AddinPriority
		{
			get
			{
				if (DontWorkIfEmpty)
					return 1000;
				return 0;
			}
		}

		public string Direction { get; set; }
		public override string ToString()
		{
			return Alias;
		}
	}

	public static class PropertyGridExtensions
	{
		/// <summary>
		/// Climbs from the selected item up to the root, then yields the whole tree depth-first,
		/// each parent before its children.
		/// </summary>
		public static IEnumerable<GridItem> EnumerateAllItems(this PropertyGrid grid)
		{
			if (grid == null) yield break;
			var item = grid.SelectedGridItem;
			while (item.Parent != null) item = item.Parent;
			foreach (var i in item.EnumerateAllItems()) yield return i;
		}

		/// <summary>
		/// Yields the item itself and then each child subtree in turn, recursively.
		/// </summary>
		public static IEnumerable<GridItem> EnumerateAllItems(this GridItem item)
		{
			if (item == null) yield break;
			yield return item;
			foreach (GridItem g in item.GridItems)
			{
				foreach (GridItem child in g.EnumerateAllItems()) yield return child;
			}
		}
	}
}
