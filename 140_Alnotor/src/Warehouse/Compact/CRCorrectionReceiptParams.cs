using System;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// The parameters of a correction receipt: its type, name and source document.
	/// </summary>
	public class CRCorrectionReceiptParams
	{
		#region Private Fields
		private CRCorrectionType _correctionReceiptType;
		private string _correctionReceiptName;
		/// <summary>
		/// The field name starts with a Cyrillic 'с'. Search for it by the property name.
		/// </summary>
		private DateTime _сorrectionReceiptSourceDocDate;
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
			get { return _сorrectionReceiptSourceDocDate; }
			set { _сorrectionReceiptSourceDocDate = value; }
		}

		public string CorrectionReceiptSourceDocNumber
		{
			get { return _correctionReceiptSourceDocNumber; }
			set { _correctionReceiptSourceDocNumber = value; }
		} 
		#endregion
	}
}
