/*
 * A visual action for a signature form that adds a welcome text and a PictureResult name to the
 * screen settings inherited from VisualAction.
 */
using Alnotor.Collections;
using Alnotor.Parsing;
using Alnotor.Execution;
using System.Windows.Forms;
using Alnotor.Warehouse;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Выполняет отображение формы с подписью.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class SignAction : VisualAction
	{
		public SignAction()
			: base()
		{
		}

		public string WelcomeText
		{
			get;
			set;
		}

		public string PictureResult
		{
			get;
			set;
		}

	}
}
