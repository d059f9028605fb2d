/*
 * Manages the tree node for an InvokeMethodAction. It turns the action's connector, session
 * variable, method name and parameters into plain and colorized display text, and lets the user
 * edit the call. Plain text comes from GetFullText, which prefers the connector's own text and
 * otherwise builds "variable = Method(a, b)"; GetDisplayText then trims it to three lines and 240
 * characters. Colorized text is cached in RtfText and rebuilt after Edit copies a new class,
 * method and parameter list from the editor into the action. GetActionVariables publishes the
 * session variable with the result type reported by the connector.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using Alnotor.Warehouse;
using DevExpress.XtraTreeList.Nodes;
using DorriZa.SyntaxHighlightingTextBox;
using Alnotor.Connectivity;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Summary description for InvokeMethodActionManager.
	/// </summary>
	internal class InvokeMethodActionManager : ActionManager
	{
		public InvokeMethodActionManager(InvokeMethodAction action, DocumentTypesHost host) : base(action, host)
		{
		}

		public InvokeMethodAction InvokeAction 
		{
			get 
			{
				return Object as InvokeMethodAction; 
			}
		}
		
		private string GetMethodDeclaration()
		{
			string methodName = InvokeAction.MethodName + "(";
			int count = 0;
			// Parameter names are joined with ", ", and comparing the counter with
			// Parameters.Count - 1 avoids a trailing separator. For example, "Calc" with
			// parameters a and b gives "Calc(a, b)", and with no parameters it gives "Calc()".
			foreach (InvokeParameter invokeParameter in InvokeAction.Parameters)
			{
				methodName += invokeParameter.Name;
				if (count < InvokeAction.Parameters.Count - 1)
				{
					methodName += ", ";
				}
				count++;
			}
			methodName += ")";
			return methodName;
		}


        private string GetColorizeMethodDeclaration()
        {
			TextColorizer tt = TextColorizer.Current;
             // Braces are trimmed only from the ends. A null MethodName stays null through ?. and
             // is then shown as the error marker "???".
             string methodName = InvokeAction.MethodName?.Trim(new[] { '{', '}' });

            string stResult = "";
            if (string.IsNullOrEmpty(methodName))
				stResult = tt.ColorizeError("???");
			else
				stResult = tt.ColorizeFunction(methodName);

            stResult += "(";
            List<string> parameters = new List<string>();

            foreach (InvokeParameter invokeParameter in InvokeAction.Parameters)
            {
                // Each parameter shows its Value when one is set and its Name otherwise, with
                // braces trimmed from both ends.
                if (string.IsNullOrEmpty(invokeParameter.Value))
                    parameters.Add(invokeParameter.Name?.Trim(new[] { '{', '}' }));
                else
                    parameters.Add(invokeParameter.Value?.Trim(new[] { '{', '}' }));
            }

            // With no parameters, nothing is placed between the parentheses.
            if (parameters.Count > 0)
            {
                stResult += FindTokens.GetColorizeRtfText(string.Join(", ", parameters.ToArray()));
            }

            stResult += ")";
            return stResult;
        }


		public string GetFullText()
		{
			// Without a method name, the base display text is used and no connector is consulted.
			if (string.IsNullOrEmpty(InvokeAction.MethodName))
			{
				return base.GetDisplayText();
			}

            string prefix = "";
            // If no connector has this ID, or the one found is not an IConnector, the prefix stays
            // empty and the generic form is built.
            IConnector connector = Host.GetConnectors().FindById(InvokeAction.ConnectorId) as IConnector;
            if (connector != null)
                prefix = connector.GetDisplayTextForAction(InvokeAction);
            
            // Non-empty connector text replaces the whole generic call text.
            if (!string.IsNullOrEmpty(prefix))
                return prefix;

            // For example, SessionVariable "res", method "Calc" and parameters a and b give
            // FormatVariable("res") followed by " = Calc(a, b)". Without a session variable, only
            // "Calc(a, b)" is produced.
            string methodName = string.IsNullOrEmpty(InvokeAction.SessionVariable) ? "" : FormatVariable(InvokeAction.SessionVariable) + " = ";
			methodName += GetMethodDeclaration();

			if (string.IsNullOrEmpty(prefix))
				return methodName;
			else
				return prefix + ": " + methodName;
		}
		
		public override string GetDisplayText()
		{
			string str = GetFullText();
			if (string.IsNullOrEmpty(str))
				return str;

			// The text is split on Environment.NewLine, and empty lines are dropped from the
			// count.
			string[] splittetStr = str.Split(new string[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
			// Three or fewer non-empty lines: the original string is returned, including any empty
			// lines, and cut to 240 characters if it is longer.
			if(splittetStr.Length <= 3)
			{
				if (str.Length > 240)
					return str.Substring(0, 240);
				else
					return str;
			}

			StringBuilder outStr = new StringBuilder();
			// With more than three lines, only the first three are kept, and each ends with a
			// newline. For example, a five-line call shows lines one to three.
			for(int i = 0; i < 3; i++)
			{
				string line = splittetStr[i];
				
				outStr.AppendLine(line);
			}

			// The three-line result is also capped at 240 characters, so a cut can fall mid-line.
			if(outStr.Length > 240)
			{
				outStr.Remove(240, (outStr.Length - 240));
			}

			return outStr.ToString();
		}

        private string GetEmptyColorizeOrAuto(string str)
		{
			TextColorizer tt = TextColorizer.Current;
            string methodName = "";
            // An empty part is shown as the colorized error "???" instead of being left blank.
            if (string.IsNullOrEmpty(str))
				methodName = tt.ColorizeError("???");
			else
				methodName = tt.ColorizeVarAuto(str, true);

            return methodName;
        }

        private string GetRtfText()
        {
			TextColorizer tt = TextColorizer.Current;
            string methodName = string.IsNullOrEmpty(InvokeAction.SessionVariable) ? "" : FormatVariable(InvokeAction.SessionVariable);
            // Builds "variable = connector:Method(args)". Unlike the plain text, the variable and
            // connector parts always appear, as "???" when empty. The arguments show parameter
            // values where these are set.
            string stResult = GetEmptyColorizeOrAuto(methodName) + " = " + GetEmptyColorizeOrAuto(InvokeAction.ConnectorId) + ":" + GetColorizeMethodDeclaration();
            return stResult;
		}

		/// <summary>
		/// Cached colorized text; it is built on first request and cleared after an edit so that
		/// it is rebuilt.
		/// </summary>
		private string RtfText
		{
			get;
			set;
		}

		public override string GetColorizedDisplayText()
		{
			if (RtfText == null)
			{
				RtfText = GetRtfText();
			}
			return RtfText;
        }

        public override List<VarDescription> GetActionVariables()
		{
			List<VarDescription> vars = base.GetActionVariables();
			
			// This default type name is kept when no connector is found or the connector reports
			// no result type.
			string methodResultType = "InvokeResult";

            IConnector connector = Host.GetConnectors().FindById(InvokeAction.ConnectorId) as IConnector;
            if (connector != null)
            {
                Type type2 = connector.GetResultType(InvokeAction);
                if (type2 != null)
                    methodResultType = type2.Name;
            }

			// The translated description is concatenated directly with InvokeAction.ToString(),
			// with no separator between them.
			vars.Add(new VarDescription(InvokeAction.SessionVariable, MultiLang.TR.Translate("BLI4Og-1993", "result of function call") + InvokeAction.ToString(), methodResultType));
			return vars;
		}
	
		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			commands.Add(Commands.Edit, true);
			base.CollectCommands(commands, contextItem);
		}

		/// <summary>
		/// Overrides the one-argument ExecuteCommand, so Edit is handled whether or not a context
		/// item is involved, as long as the base routes it here.
		/// </summary>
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
			InvokeMethodActionDesigner designer = Host.EnvironmentHost.GetDesigner(Action) as InvokeMethodActionDesigner;
			// A missing designer, or an editor form type that is not set, ends the edit with true
			// and leaves the action unchanged.
			if (designer == null)
				return true;
			InvokeAllParams currParams = designer.InvokeParams;
			if (currParams.EditorFormType == null)
				return true;

			InvokeAllParams newParams = InvokeAllParamsEditor.CallEditForm(currParams);
			// A null result from the editor leaves the action unchanged.
			if (newParams == null)
				return true;

			InvokeMethodAction currentInvoke = InvokeAction;   
			currentInvoke.ClassName = newParams.ClassName;
			currentInvoke.MethodName = newParams.MethodName;

			// Parameters are replaced wholesale: the list is cleared, then the editor's parameter
			// objects are added in their order.
			currentInvoke.Parameters.Clear();
            foreach (InvokeParameter item in newParams.Parameters)
			{
				currentInvoke.Parameters.Add(item);
			}
			// The cache is cleared before notifying, so the next colorized request rebuilds the
			// text from the new call.
			RtfText = null;
			Host.NotifyChanged(this);
			return true;
		}

		public override bool OnDoubleClick()
		{
			return false;
		}


	}
}
