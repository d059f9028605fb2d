/*
 * Carries the settings for printing the shift control total on a register as COM-visible Action
 * properties. There are three error values and the register with its settings. All five fields
 * start as empty strings, and the properties only store and return them.
 */
using System;
using System.Diagnostics;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>Печать на ККМ контрольного итога за смену.</summary>
	/// <group>ККМТ</group>
	[Guid("7DA55DA3-5794-407A-BEC9-7A676C60650A")]
	[ProgId("Alnotor.Warehouse.CRPrintTotalCalcStatus")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	internal class CRPrintTotalCalcStatus : Action
	{
		public string ErrorDirection
		{
			get { return errorDirection; }
			set { errorDirection = value; }
		}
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
	}
}
