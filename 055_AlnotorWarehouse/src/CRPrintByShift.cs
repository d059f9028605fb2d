/*
 * Carries the settings for printing a register report over a range of shifts as COM-visible Action
 * properties. These are error values, the register and its settings, two report flags and the
 * shift bounds. Like the date-range variant, the properties only store and return their fields.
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
	[Guid("A955EDB7-7067-4649-8872-DACAF1122523")]
	[ProgId("Alnotor.Warehouse.CRPrintByShift")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	internal class CRPrintByShift : Action
	{
		public string ErrorDirection
		{
			get { return errorDirection; }
			set { errorDirection = value; }
		}
		/// <summary>
		/// The error, register and settings fields all start empty rather than null.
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

		/// <summary>
		/// Both report flags default to false.
		/// </summary>
		public bool FullReport
		{
			get { return fullReport; }
			set { fullReport = value; }
		}
		private bool fullReport;

		public bool BySectionOrShift
		{
			get { return bySectionOrShift; }
			set { bySectionOrShift = value; }
		}
		private bool bySectionOrShift;

		/// <summary>
		/// Shift bounds are kept as text, so a non-numeric value or a reversed range is not
		/// rejected here. Both bounds are null until set.
		/// </summary>
		public string ShiftFrom
		{
			get { return shiftFrom; }
			set { shiftFrom = value; }
		}
		private string shiftFrom;

		public string ShiftTo
		{
			get { return shiftTo; }
			set { shiftTo = value; }
		}
		private string shiftTo;
	}
}
