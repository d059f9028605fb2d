/*
 * Carries the settings for closing a register shift as COM-visible Action properties. These are an
 * auto-close flag, the register and its settings, three error values and a text slot for Z-report
 * data. The properties only store and return their fields, in any order.
 */
using System;
using System.Diagnostics;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>Закрыть смену в ККМ с печатью отчета о закрытии смены.</summary>
	/// <group>ККМТ</group>
	[Guid("8D27E732-D278-479F-9521-86DAFD605C95")]
	[ProgId("Alnotor.Warehouse.CRCloseShiftAction")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	internal class CRCloseShiftAction : Action
	{
		
		/// <summary>
		/// Defaults to false because the field has no initializer.
		/// </summary>
		public bool AutoCloseShift
		{
			get { return autoCloseShift; }
			set { autoCloseShift = value; }
		}
		private bool autoCloseShift;
		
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
		/// Starts empty, while ErrorDirection and ErrorCRNotSelected start null.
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

		/// <summary>
		/// Null until assigned; the class does not fill this value itself.
		/// </summary>
		public string DataZReport
		{
			get { return dataZReport; }
			set { dataZReport  = value; }
		}
		private string dataZReport;
	}
}
