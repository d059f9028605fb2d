/*
 * Plain settings holder for a yes/no prompt: a message and the direction names to follow for each
 * answer, all defaulting to empty strings. The class only stores these values and has no behaviour
 * of its own.
 */
using Alnotor.DataCollection;
using Alnotor.Execution;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	[Guid("b5857bd0-f1d3-4d24-9768-36451f62c4a8"), ClassInterface(ClassInterfaceType.AutoDual), ProgId("Alnotor.Warehouse.QuestionYesNoAction")]
	[Alnotor.Warehouse.Design.Designer("Alnotor.Warehouse.Design.QuestionYesNoActionDesigner, Alnotor.ZalvaVik.Design")] // joined from 115's copy: the designer's property grid takes this class's designer from it
	public class QuestionYesNoAction : VisualAction 
	{
		public QuestionYesNoAction() { }

		private string message = "";
		public string Message
		{
			get { return this.message; }
			set { this.message = value; }
		}

		private string yesDirection = "";
		public string YesDirection
		{
			get { return this.yesDirection; }
			set { this.yesDirection = value; }
		}

		private string noDirection = "";
		public string NoDirection
		{
			get { return this.noDirection; }
			set { this.noDirection = value; }
		}
	}
}
