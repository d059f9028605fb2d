/*
 * Defines a visual yes/no question action that holds a message and two target directions, one for
 * each answer. All three strings start empty and are edited through designer types named by string
 * in the attributes. The inherited NextDirection is kept but hidden from the property browser.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using Alnotor.Warehouse.Design;
using MultiLang;
using Alnotor.Forms;

namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	[ml_DisplayTypeName("BLL8GA-494", "Yes/No")]
	[Icon("Action - Выбор Да_Нет")]
	[Alnotor.Warehouse.Design.Designer("Alnotor.Warehouse.Design.QuestionYesNoActionDesigner, Alnotor.ZalvaVik.Design")]
	[ml_DisplayGroup("BLL74A-485", "Visual")]
	public class QuestionYesNoAction : VisualAction
	{
		public QuestionYesNoAction() { }
		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string Message
		{
			get { return message; }
			set { message = value; }
		}
		private string message = "";

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
		public string YesDirection
		{
			get { return yesDirection; }
			set { yesDirection = value; }
		}
		private string yesDirection = "";

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
		public string NoDirection
		{
			get { return noDirection; }
			set { noDirection = value; }
		}
		private string noDirection = "";

		/// <summary>
		/// Passes straight through to the base. Its only effect is the Browsable(false) attribute,
		/// which hides it in the property browser while YesDirection and NoDirection stay visible.
		/// </summary>
		[Browsable(false)]
		public override string NextDirection
		{
			get
			{
				return base.NextDirection;
			}
			set
			{
				base.NextDirection = value;
			}
		}
	}
}
