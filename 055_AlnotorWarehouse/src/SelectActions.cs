/*
 * Two workflow actions run their DocumentQuery against the session and store the result in it. One
 * stores a single line and the other a set of lines. Each writes under its SessionVariable, or
 * under the matching SessionKeys name when the variable is null or empty. Both finish at once,
 * returning NextDirection with a Normal state and an empty message.
 */
using System;
using Alnotor.Execution;
using Alnotor.Parsing;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Выбирает документную позицию и помещает ее в session[SessionVariable]
	/// </summary>
	[System.Runtime.InteropServices.Guid("D966C68B-0F91-4a10-9655-5A912E609F14")]
	[System.Runtime.InteropServices.ProgId("Alnotor.Warehouse.SelectDocumentLineAction")]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class SelectDocumentLineAction : Action, ISynchronousAction
	{
		/// <summary>
		/// Each action has its own query, which is read-only and configured through its properties.
		/// </summary>
		DocumentQuery query = new DocumentQuery();
		/// <summary>
		/// The default name differs in case from the fallback key "selectedline", which is used
		/// only when this is set to null or empty.
		/// </summary>
		string sessionVariable = "SelectedLine";

		public SelectDocumentLineAction() : base()
		{
		}

		[Alnotor.DataCollection.Xml.XmlSerializable(Alnotor.DataCollection.Xml.XmlSerializationType.All)]
		public DocumentQuery Query
		{
			get { return this.query; }
		}

		/// <summary>
		/// Выбирает документную позицию и помещает её в session[SessionVariable]
		/// </summary>
		public string SessionVariable
		{
			get { return this.sessionVariable; }
			set { this.sessionVariable = value; }
		}

		public ActionResult Begin(ActionSession session, SimpleApplication parentApp)
		{
			// Null or empty variable names fall back to SessionKeys.SelectedLine, so the result is
			// always stored somewhere.
			if (this.sessionVariable == null || this.sessionVariable == "")
				session[Alnotor.Warehouse.SessionKeys.SelectedLine] = query.SelectLine(session);
			else
				session[SessionVariable] = query.SelectLine(session);

			return new ActionResult(NextDirection, ApplicationState.Normal, "");
		}
	}


	/// <summary>
	/// Выбирает документные позиции и помещает их в session[SessionVariable]
	/// </summary>
	[System.Runtime.InteropServices.Guid("C942F768-8CAC-4a99-9966-2295467195B6")]
	[System.Runtime.InteropServices.ProgId("Alnotor.Warehouse.SelectDocumentLinesAction")]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class SelectDocumentLinesAction : Action, ISynchronousAction
	{
		DocumentQuery query = new DocumentQuery();
		/// <summary>
		/// The default name differs in case from the fallback key SessionKeys.SelectedLines
		/// ("selectedlines").
		/// </summary>
		string sessionVariable = "SelectedLines";

		public SelectDocumentLinesAction()
			: base()
		{
		}

		[Alnotor.DataCollection.Xml.XmlSerializable(Alnotor.DataCollection.Xml.XmlSerializationType.All)]
		public DocumentQuery Query
		{
			get { return this.query; }
		}

		/// <summary>
		/// Работа с переменной с заданным именем. По умолчанию - SelectedLines
		/// </summary>
		public string SessionVariable
		{
			get { return this.sessionVariable; }
			set { this.sessionVariable = value; }
		}

		public ActionResult Begin(ActionSession session, SimpleApplication parentApp)
		{

			// Null or empty variable names fall back to SessionKeys.SelectedLines.
			if (this.sessionVariable == null || this.sessionVariable == "")
				session[Alnotor.Warehouse.SessionKeys.SelectedLines] = query.SelectLines(session);
			else
				session[SessionVariable] = query.SelectLines(session);

			return new ActionResult(NextDirection, ApplicationState.Normal, "");
		}
	}

}
