/*
 * Adds one DateTime variable to the variables inherited from the base action manager. Its name is
 * "Date" followed by the action's DateNumber, so DateNumber 2 gives "Date2", with a translated
 * description that carries the same number.
 */
using System;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Design
{
	class DateTimeActionManager : VisualActionManager
	{
		public DateTimeActionManager(DateTimeAction action, DocumentTypesHost host)
			: base(action, host)
		{               
		}

		public override List<VarDescription> GetActionVariables()
		{
			var a = this.Action as DateTimeAction;
           	
			List<VarDescription> vars = base.GetActionVariables();
			vars.Add(new VarDescription(@"Date" + a.DateNumber.ToString(),
				MultiLang.TR.Translate(@"BLJbOA-2275", @"variable with date no.") + a.DateNumber.ToString(),
				@"DateTime"));
			return vars;
		}
	}
}
