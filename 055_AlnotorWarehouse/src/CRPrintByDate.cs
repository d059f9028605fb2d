/*
 * Carries the settings for printing a register report over a date range as COM-visible Action
 * properties. These are error values, the register and its settings, two report flags and the
 * range bounds. Nothing here parses or validates the values; the properties only store and return
 * them.
 */
using System;
using System.Diagnostics;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>Печать отчета на ККМТ(Z или X) за период.</summary>
	/// <group>ККМТ</group>
	[Guid("61E67194-CABF-4BE9-8A3E-7F8B3AEE0772")]
	[ProgId("Alnotor.Warehouse.CRPrintByDate")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	internal class CRPrintByDate : Action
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
		/// The bounds are free text with no date format or order enforced here. A range whose start
		/// is later than its end is stored as given, and both bounds are null until set.
		/// </summary>
		public string DateFrom
		{
			get { return dateFrom; }
			set { dateFrom = value; }
		}
		private string dateFrom;

		public string DateTo
		{
			get { return dateTo; }
			set { dateTo = value; }
		}
		private string dateTo;
	}
}
