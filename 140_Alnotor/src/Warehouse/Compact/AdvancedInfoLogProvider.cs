/*
 * Builds a one-line context string for log entries from the current app's name, the active
 * session's document name and type, and the globally current action. Each segment appears only
 * when its source is non-null, and it returns an empty string when there is no current app, for
 * example "Main.Document=D1(Order).Action=Scan".
 */
using System;
using System.Text;

namespace Alnotor.Warehouse.Compact {
	public class AdvancedInfoLogProvider : Alnotor.IAdvancedInfoLogProvider {
		public string CurrentAdditionalInfo {
			get {
				var sb = new StringBuilder();
				if( MainApp.CurrentApp == null )
					return "";
				sb.Append( MainApp.CurrentApp.Name ).Append( "." );
				var currDoc = ActionSession.ActiveSession != null ? ActionSession.ActiveSession.Document : null;
				if( ActionSession.ActiveSession != null && currDoc != null ) {
					sb.Append( "Document=" ).Append( currDoc.NameOrId ).Append( "(" ).Append( currDoc.DocumentTypeName ).Append( ")" ).Append( "." );
				}
				if( ActionsApplication.GlobalCurrentAction != null ) {
					sb.Append( "Action=" ).Append( ActionsApplication.GlobalCurrentAction.NameOrId );
				}
				return sb.ToString();
			}
		}
	}
}
