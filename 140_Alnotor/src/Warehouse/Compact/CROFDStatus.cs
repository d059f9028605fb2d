/*
 * Holds the register's transfer status, with network, OFD and FN error codes and texts, the queue
 * size and the date of the oldest queued document, and turns it into one warning for the user
 * through GetErrorDescription. The obsolete members return a fixed false, except
 * ConnectionEstablished, which is true when all three error codes are zero.
 */
using System;

namespace Alnotor.Warehouse.Compact
{
	public class CROFDStatus
	{
		#region Fields

		bool _hasCashRegiter;
		bool _getOFDStatusError;
		int _networkErrorCode;
		string _networkErrorDescription;
		int _ofdErrorCode;
		string _ofdErrorDescription;
		int _fnErrorCode;
		string _fnErrorDescription;
		int _docsInQueueCount;
		DateTime _firstDocDate;
		#endregion
		#region Public
		public int FirstDocNumber{ get; set; }
		public int NetworkErrorCode
		{
			get { return _networkErrorCode; }
			set { _networkErrorCode = value; }
		} 
		public string NetworkErrorDescription
		{
			get { return _networkErrorDescription; }
			set { _networkErrorDescription = value; }
		} 
		public int OFDErrorCode
		{
			get { return _ofdErrorCode; }
			set { _ofdErrorCode = value; }
		} 
		public string OFDErrorDescription
		{
			get { return _ofdErrorDescription; }
			set { _ofdErrorDescription = value; }
		} 
		public int FnErrorCode
		{
			get { return _fnErrorCode; }
			set { _fnErrorCode = value; }
		} 
		public string FnErrorDescription
		{
			get { return _fnErrorDescription; }
			set { _fnErrorDescription = value; }
		} 
		public int DocInQueueCount
		{
			get { return _docsInQueueCount; }
			set { _docsInQueueCount = value; }
		} 
		public DateTime FirstDocDate
		{
			get { return _firstDocDate; }
			set { _firstDocDate = value; }
		}
		public bool HasCashRegiter
		{
			get { return _hasCashRegiter; }
			set { _hasCashRegiter = value; }
		}
		public bool OFDStatusError
		{
			get { return _getOFDStatusError; }
			set { _getOFDStatusError = value; }
		} 
		#endregion

		/// <summary>
		/// The checks run in order and the first that applies decides; an empty string means there
		/// is nothing to report. Example: 3 queued documents, the first queued 45 minutes ago and
		/// criticalMinutes of 30 give the "more than 30 minutes" text, while exactly 30 minutes
		/// gives "".
		/// </summary>
		public string GetErrorDescription(int criticalMinutes)
		{
			// .HasCashRegiter = False - не отображать ошибки
			if (!HasCashRegiter)
				return "";
			// .GetOFDStatusError - ошибка получения состояния ККТ, сообщать о ней
			if ( OFDStatusError )
				return LR.Get("error getting the CRF status");
			// .DocsInQueueCount = 0 - нет сообщений в очереди на отправку, не сообщать об ошибках
			if (DocInQueueCount <= 0 ) 
				return "";
			//.DtFirstDoc = 0:00:00 - в очереди на отправку ККТ есть сообщения, но мы не могли определить время первого
			if (FirstDocDate == DateTime.MinValue )
				return LR.Get("documents are waiting in the submission queue for an unknown amount of time");
			// FirstDocDate is compared against local DateTime.Now, so both have to be on the same
			// time base for the minute count to be right.
			if ( ( DateTime.Now - FirstDocDate ) .TotalMinutes> criticalMinutes )
				return String.Format( LR.Get("documents are waiting in the submission queue for more than {0} minutes"), criticalMinutes);
			else
				return "";
		}
		
		
		#region Устаревшие поля и функции
		/// <summary>
		/// True only when the network, OFD and FN error codes are all zero.
		/// </summary>
		[Obsolete]
		public bool ConnectionEstablished
		{ get { return NetworkErrorCode == 0 && OFDErrorCode == 0 && FnErrorCode == 0; } }
		[Obsolete]
		public bool HaveMessageToSend
		{ get { return false; } }
		[Obsolete]
		public bool RecvMessageRecieved
		{ get { return false; } }
		[Obsolete]
		public bool CmdFromOFD
		{ get { return false; } }
		[Obsolete]
		public bool ConnectionSettingsChanged
		{ get { return false; } }
		[Obsolete]
		public bool RecvAnswerToOFDCmd
		{ get { return false; } }
		[Obsolete]
		public bool ReadingMessageToOFD
		{ get { return false; } }
		[Obsolete]
		public bool HaveOneOrMoreMessageToOFD
		{ get { return false; } }

		#endregion
	}
}
