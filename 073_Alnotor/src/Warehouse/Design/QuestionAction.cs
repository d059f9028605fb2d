/*
 * Manages tree nodes for QuestionAction menus, in which each button leads to a target.
 * GetDirections lists one ButtonDirection per button text, then the key bindings, then directions
 * taken from the header, welcome and footer texts. ButtonDirection.SetNewTarget writes a new
 * target back into the matching Buttons entry. The colorized text previews up to three button
 * captions. Edit opens a dialog over the designer's Buttons and stores the result only when the
 * dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alnotor.Warehouse;
using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Summary description for QuestionActionManager.
	/// </summary>
	internal class QuestionActionManager : VisualActionManager
	{
		public QuestionActionManager(QuestionAction qAction, DocumentTypesHost host) : base(qAction, host)
		{
		}
		
		public override List<ActionDirection> GetDirections()
		{
			QuestionAction sAction = Action as QuestionAction;
			// Any action type other than QuestionAction throws here.
			if (sAction == null) throw new Exception(
				MultiLang.TR.Translate("BLI38g-1986", "The manager is designed for the QuestionAction action, not for ") + Action.GetType().Name);
			List<ActionDirection> directions = new List<ActionDirection>();
			// Button directions are indexed by position in ButtonTexts, from 0 to Count - 1.
			for(int i = 0; i < sAction.ButtonTexts.Count; i++)
			{
				ButtonDirection ad = new ButtonDirection(Action as QuestionAction, i);
				directions.Add(ad);
			}
			// The final order is buttons, then key bindings, then header, welcome and footer
			// texts.
			AddKeyActionDirections(directions);
			AddDirectionsFromText("HeaderText", directions);
            AddDirectionsFromText("WelcomeText", directions);
			AddDirectionsFromText("FooterText", directions);
			return directions;
		}

		public override string GetDisplayText()
		{
			string actionName = Action.Name;
			// A non-empty action name is appended to displayName after a colon; otherwise the base
			// text is used.
			if (!string.IsNullOrEmpty(actionName))
				return displayName + ": " + actionName;
						
			return base.GetDisplayText();
		}

		public override string GetColorizedDisplayText()
		{
			QuestionAction sAction = Action as QuestionAction;
			string text = TextColorizer.Current.ColorizeBold(MultiLang.TR.Translate("BLI36w-1984", "Menu:"));
			// Zero buttons show "without points". More than three show the first two and then
			// "\t...", so five buttons give two lines plus "...". One to three buttons are all
			// shown, each on its own tab-indented line.
			if (sAction.ButtonTexts.Count == 0)
				text += TemplateTextBox.GetRtfString(MultiLang.TR.Translate("BLI37Q-1985", "without points"));
			else if (sAction.ButtonTexts.Count > 3)
				text
					+= string.Format("\t{0}\r\n\t{1}\r\n\t...", PrepareButtonText(sAction.ButtonTexts[0]),
						PrepareButtonText(sAction.ButtonTexts[1]));
			else
				text
					+= "\t" + string.Join("\r\n\t", sAction.ButtonTexts.ToArray().Select(x => PrepareButtonText(x)).ToArray());
			return TextColorizer.Current.PrepareText(text);
		}

		private string PrepareButtonText(string text)
		{
			// Line breaks are flattened to spaces. A caption longer than 40 characters is cut to
			// 37 characters plus "...", so a 50-character caption becomes exactly 40 characters.
			text = text.Replace("\r\n", " ").Replace("\n", " ");

            if (text.Length > 40)
        		text = text.Substring(0, 37) + "...";
			return TextColorizer.Current.ColorizeBold("[") + DorriZa.SyntaxHighlightingTextBox.FindTokens.GetColorizeRtfText(text) + TextColorizer.Current.ColorizeBold("]");
		}
		
		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			commands.Add(Commands.Edit, true);
			base.CollectCommands(commands, contextItem);
		}

		public override bool ExecuteCommand(Command command)
		{
			if (command == Commands.Edit)
			{
				return Edit();
			}
			else
			{
				return base.ExecuteCommand(command);
			}
		}

		private bool Edit()
		{
			bool actionIsVisible = Host.EnvironmentHost.IsActionInDocument(Action);
			// The names of the available directions are passed to the form together with the
			// current buttons.
			string[] arrs1 = Host.GetAvaibleDirections(Action);
			IActivity activity = Host.GetActivityByAction(Action);
			QuestionActionDesigner qaDesigner = Host.EnvironmentHost.GetDesigner(Action) as QuestionActionDesigner;
			ButtonActionsEditorForm form = new ButtonActionsEditorForm(activity, Host.EnvironmentHost, actionIsVisible);
			form.SetKeyToActionCollection(qaDesigner.Buttons, arrs1);
			// Any result other than OK ends the edit with true and leaves the buttons unchanged.
			if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				return true;
			// The edited collection replaces the designer's Buttons before the host is notified.
			qaDesigner.Buttons = form.GetKeyToActionCollection();
			Host.NotifyChanged(this);
			return true;
		}
		
		public override bool OnDoubleClick()
		{
			return false;
		}
	}

	/// <summary>
	/// A direction for one button of a QuestionAction, identified by its index and by its caption,
	/// which is kept in Alias.
	/// </summary>
	public class ButtonDirection : ActionDirection
	{
		private QuestionAction questionAction
		{
			get
			{
				return this.Action as QuestionAction;
			}
		}

		/// <summary>
		/// Remains -1 until the constructor stores the button's position.
		/// </summary>
		private int index = -1;

		/// <param name="action">QuestionAction</param>
		/// <param name="index">Index of button</param>
		public ButtonDirection(QuestionAction action, int index) : base(action)
		{
			this.index = index;
			// An index beyond either list yields an empty string. For example, with three texts
			// but two directions, button 2 gets Direction "".
			Direction = (action.ButtonDirections.Count > index) ? action.ButtonDirections[index] : "";
			Alias = (action.ButtonTexts.Count > index) ? action.ButtonTexts[index] : "";
		}

		public override void SetNewTarget(string targetName)
		{
			int i = 0;
			// Walks Buttons and sets the target on the first entry whose Alias equals this caption
			// or whose position equals index. An earlier button with the same caption therefore
			// wins. With no match, nothing changes.
			foreach(KeyToAction kta in questionAction.Buttons)
			{
				if (kta.Alias == Alias ||
					i == index)
				{
					kta.Action = targetName;
					return;
				}
				i++;
			}
		}

	}

}
