/*
 * Designer manager for an RFID write action. It shows the raw RfidCommand, marks it "?" in error
 * colour when the command is empty, and opens that command's editor on double click.
 */
using MultiLang;
namespace Alnotor.Warehouse.Design
{
	internal class RfidWriteActionManager : VisualActionManager
	{
		public RfidWriteActionManager(RfidWriteAction action, DocumentTypesHost host)
			: base(action, host)
		{
		}

		public override string GetDisplayText()
		{
			var action = Action as RfidWriteAction;
			return action.RfidCommand;
		}

		public override string GetColorizedDisplayText()
		{
			var action = Action as RfidWriteAction;
			// An empty or null command shows the error marker instead of the code text.
			if (string.IsNullOrEmpty(action.RfidCommand))
				return TextColorizer.Current.ColorizeError("?");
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
	}
}
