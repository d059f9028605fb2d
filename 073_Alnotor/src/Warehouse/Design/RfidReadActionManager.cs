/*
 * Designer manager for an RFID read action. It shows the action as "tag = command" and marks it
 * "???" in error colour when no command is set. Double-click opens the RfidCommand editor, and it
 * adds the action's output variables to those of the base class.
 */
using MultiLang;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Design
{
	internal class RfidReadActionManager : VisualActionManager
	{
		public RfidReadActionManager(RfidReadAction action, DocumentTypesHost host)
			: base(action, host)
		{
		}

		public override string GetDisplayText()
		{
			var action = Action as RfidReadAction;
			// Braces are stripped from the tag name, e.g. "{Tag}" is shown as "Tag".
			return string.Format("{0} = {1}", action.ScannedTag.Trim('{', '}'), action.RfidCommand);
		}

		public override string GetColorizedDisplayText()
		{
			var action = Action as RfidReadAction;
			if (string.IsNullOrEmpty(action.RfidCommand))
			{
				return TextColorizer.Current.ColorizeError("???");
			}
			return GetCodeRtfText();
		}

		public override bool AllContentIsExpression()
		{
			return true;
		}

		public override bool OnDoubleClick()
		{
			EditPropertyValue("RfidCommand");
			return true;
		}

		public override List<VarDescription> GetActionVariables()
		{
			var action = Action as RfidReadAction;

			var result = base.GetActionVariables();
			// A single-tag variable of type RfidTag and a collection variable of type
			// RfidTagCollection are each added only when their name is set.
			if (!string.IsNullOrEmpty(action.ScannedTag))
			{
				var scannedVar = new VarDescription(action.ScannedTag.Trim('{', '}'), TR.Translate("BLLnWw-2439", "read label"), "RfidTag");
				result.Add(scannedVar);
			}
			if (!string.IsNullOrEmpty(action.ScannedTags))
			{
				var scannedVar = new VarDescription(action.ScannedTags.Trim('{', '}'), TR.Translate("BLLnVg-2438", "read labels"), "RfidTagCollection");
				result.Add(scannedVar);
			}
			return result;
		}
	}
}
