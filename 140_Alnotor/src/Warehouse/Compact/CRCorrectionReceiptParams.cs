/*
 * Carries the parameters of a correction receipt: its correction type, a name, and the date and
 * number of the source document it refers to. It only stores values and checks nothing, so the
 * date stays DateTime.MinValue and the strings stay null until they are set.
 */
using System;

namespace Alnotor.Warehouse.Compact
{
	public class CRCorrectionReceiptParams
	{
		#region Private Fields
		private CRCorrectionType _correctionReceiptType;
		private string _correctionReceiptName;
		private DateTime _correctionReceiptSourceDocDate;
		private string _correctionReceiptSourceDocNumber;
		#endregion

		#region Public Properties
		public CRCorrectionType CorrectionReceiptType
		{
			get { return _correctionReceiptType; }
			set { _correctionReceiptType = value; }
		}

		public string CorrectionReceiptName
		{
			get { return _correctionReceiptName; }
			set { _correctionReceiptName = value; }
		}

		public DateTime CorrectionReceiptSourceDocDate
		{
			get { return _correctionReceiptSourceDocDate; }
			set { _correctionReceiptSourceDocDate = value; }
		}

		public string CorrectionReceiptSourceDocNumber
		{
			get { return _correctionReceiptSourceDocNumber; }
			set { _correctionReceiptSourceDocNumber = value; }
		} 
		#endregion
	}
}
