/*
 * Carries the settings for printing a shift report on a register as COM-visible Action properties:
 * error values, the register and its settings, and the shift number as text. Each property only
 * stores and returns its field.
 */
using System;
using System.Diagnostics;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>Печать отчета на ККМТ(Z или X) за смену.</summary>
	/// <group>ККМТ</group>
	[Guid("74D39B8C-C37F-4816-9429-87C0E42547AB")]
	[ProgId("Alnotor.Warehouse.CRPrintShiftTotal")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	internal class CRPrintShiftTotal : Action
	{
		public string ErrorDirection
		{
			get { return errorDirection; }
			set { errorDirection = value; }
		}
		/// <summary>
		/// The error, register and settings fields start empty rather than null.
		/// </summary>
		private string errorDirection = "";

		public string ErrorCRNotSelected
		{
			get { return errorCRNotSelected; }
			set { errorCRNotSelected = value; }
		}
		private string errorCRNotSelected = "";

		public string ErrorCRSettingsNotSelected
		{
			[DebuggerStepThrough]
			get { return errorCRSettingsNotSelected; }
			[DebuggerStepThrough]
			set { errorCRSettingsNotSelected = value; }
		}

		private string errorCRSettingsNotSelected = "";

		public string Register
		{
            get { return register; }
            set { register = value; }
		}
		private string register = "";

		public string RegisterSettings
		{
            get { return registerSettings; }
            set { registerSettings = value; }
		}
		private string registerSettings = "";


		public string ShiftNumber
		{
			get { return shiftNumber; }
			set { shiftNumber = value; }
		}
		/// <summary>
		/// Starts empty, so an unset shift number reads as an empty string, not null. It is not
		/// checked to be numeric.
		/// </summary>
		private string shiftNumber = "";
	}
}
