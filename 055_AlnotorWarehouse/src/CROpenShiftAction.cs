/*
 * Carries the settings for opening a register shift as COM-visible Action properties: an auto-open
 * flag, the register and its settings, and three error values. Each property just stores and
 * returns its field.
 */
using System;
using System.Diagnostics;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>Открыть смену на ККМ.</summary>
	/// <group>ККМТ</group>
	[Guid("20C66AAA-5A28-4CC8-8FDC-0B21CDD236E4")]
	[ProgId("Alnotor.Warehouse.CROpenShiftAction")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	internal class CROpenShiftAction : Action
	{
		
		/// <summary>
		/// Defaults to false because the field has no initializer.
		/// </summary>
		public bool AutoOpenShift
		{
			get { return autoOpenShift; }
			set { autoOpenShift = value; }
		}
		private bool autoOpenShift;
		
		public string ErrorDirection
		{
			get { return errorDirection; }
			set { errorDirection = value; }
		}
		private string errorDirection;

		public string ErrorCRNotSelected
		{
			get { return errorCRNotSelected; }
			set { errorCRNotSelected = value; }
		}
		private string errorCRNotSelected;

		public string ErrorCRSettingsNotSelected
		{
			[DebuggerStepThrough]
			get { return errorCRSettingsNotSelected; }
			[DebuggerStepThrough]
			set { errorCRSettingsNotSelected = value; }
		}

		/// <summary>
		/// Starts empty, while the other error and register fields start null.
		/// </summary>
		private string errorCRSettingsNotSelected = "";

		public string Register
		{
            get { return register; }
            set { register = value; }
		}
		private string register;

		public string RegisterSettings
		{
            get { return registerSettings; }
            set { registerSettings = value; }
		}
		private string registerSettings;
	}
}
