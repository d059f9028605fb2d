/*
 * Carries the settings for a cash-in or cash-out operation on a register as COM-visible Action
 * properties. These are the operation kind, the sum as text, the register and its settings, and
 * three error values. Each property only stores and returns its field, with no checks or
 * conversion.
 */
using System;
using System.Diagnostics;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>Внесение или выплата суммы на ККМТ.</summary>
	/// <group>ККМТ</group>
	[Guid("5F8874AC-5F81-464B-B9D7-E12D6BAD5E5A")]
	[ProgId("Alnotor.Warehouse.CRCashboxAction")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	internal class CRCashboxAction : Action
	{
		/// <summary>
		/// An unset operation type reads as the zero value of CBOperationType, because the field
		/// has no initializer.
		/// </summary>
		public CBOperationType OperationType
		{
            [DebuggerStepThrough]
            get { return operationType; }
            [DebuggerStepThrough]
			set { operationType = value; }
		}
		private CBOperationType operationType;
		
		/// <summary>
		/// The sum is raw text; its format is not checked here and it is null until set.
		/// </summary>
		public string OperationSum
		{
			get { return operationSum; }
			set { operationSum = value; }
		}
		private string operationSum;
		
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
		/// The only field here that starts as an empty string; the others start null.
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
