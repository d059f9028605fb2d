/*
 * Carries the settings for printing a copy of a register document by its number as COM-visible
 * Action properties. The three error properties carry a designer editor and a type converter for
 * action references. Register, RegisterSettings and DocumentNumber use the plain string editor,
 * and the document number is kept as text.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>Печать копии чека по включенному фискальному принтеру.</summary>
	/// <group>ККМТ</group>
	[Guid("B4463C3A-75F4-43AD-BBA5-CCADD89B6206")]
	[ProgId("Alnotor.Warehouse.CRPrintTotalCalcStatus")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	internal class CRPrintDocumentByNumber : Action
	{
		/// <summary>
		/// This pair of attributes makes the designer edit the value with the named
		/// action-reference editor and converter instead of a free-text editor. Both are looked up
		/// by name at design time.
		/// </summary>
		[Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		[TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
		public string ErrorDirection
		{
			get
			{
				return errorDirection;
			}
			set
			{
				errorDirection = value;
			}
		}
		/// <summary>
		/// The error, register and settings fields start empty rather than null.
		/// </summary>
		private string errorDirection = "";

		[Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		[TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
		public string ErrorCRNotSelected
		{
			get
			{
				return errorCRNotSelected;
			}
			set
			{
				errorCRNotSelected = value;
			}
		}
		private string errorCRNotSelected = "";

		[Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		[TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
		public string ErrorCRSettingsNotSelected
		{
			get
			{
				return errorCRSettingsNotSelected;
			}
			set
			{
				errorCRSettingsNotSelected = value;
			}
		}
		private string errorCRSettingsNotSelected = "";

		/// <summary>
		/// Uses the plain string editor, unlike the three error properties above.
		/// </summary>
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string Register
		{
			get
			{
				return register;
			}
			set
			{
				register = value;
			}
		}
		private string register = "";

		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string RegisterSettings
		{
			get
			{
				return registerSettings;
			}
			set
			{
				registerSettings = value;
			}
		}
		private string registerSettings = "";

		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string DocumentNumber
		{
			get
			{
				return documentNumber;
			}
			set
			{
				documentNumber = value;
			}
		}
		/// <summary>
		/// The only field here without an initializer, so it reads null until set; any text is
		/// accepted as a number.
		/// </summary>
		private string documentNumber;
	}
}
