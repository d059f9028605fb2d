/*
 * Holds a snapshot of cash register state: session status and end time, current time, cash in the
 * drawer, power readings and registration numbers, plus an error flag with its description. Each
 * value is a plain get/set except IsSessionExpired, which is computed from CurrentTime and
 * SessionEndTime, and ResetError, which clears the error pair together. The defaults describe a
 * healthy device: charged, able to print, power value 100 and version 1.
 */
using System;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Состояние ККМ
	/// </summary>
	/// <remarks>
	/// Класс добавлен для совместимости с ПТ. В текущей версии практически не имеет функционала
	/// </remarks>
	public class CRCommonStatus
	{
		public int FfdVersion
		{
			get { return _ffdVersion; }
			set { _ffdVersion = value; }
		}

		#region Fields
		private int _ffdVersion = 1;
		private long _lastDocumentNumber = -1;
		private bool _isError;
		/// <summary>
		/// Starts as an empty string rather than null, the same value that ResetError restores.
		/// </summary>
		private string _errorDescription = "";
		#endregion
		#region Public
		public bool IsSessionOpened
		{
			get { return _isSessionOpened; }
			set { _isSessionOpened = value; }
		} bool _isSessionOpened;
		public DateTime SessionEndTime
		{
			get { return _sessionEndTime; }
			set { _sessionEndTime = value; }
		} DateTime _sessionEndTime;
		public bool IsError
		{
			get { return _isError; }
			set { _isError = value; }
		}
		public string ErrorDescription
		{
			get { return _errorDescription; }
			set { _errorDescription = value; }
		}
		public DateTime CurrentTime
		{
			get { return _currentTime; }
			set { _currentTime = value; }
		} DateTime _currentTime;
		public bool IsSessionExpired
		{
			get
			{
				// Strict comparison, so equal times count as not expired; with both left at their
				// default DateTime the session is not expired.
				return CurrentTime > SessionEndTime;
			}
		}
		public double SumInBox
		{
			get { return _sumInBox; }
			set { _sumInBox = value; }
		} double _sumInBox;
		public long SessionNumber
		{
			get { return _sessionNumber; }
			set { _sessionNumber = value; }
		} long _sessionNumber;
		public bool PowerFromBattery
		{
			get { return _powerFromBattery; }
			set { _powerFromBattery = value; }
		} bool _powerFromBattery;
		public bool PowerIsCharged
		{
			get { return _powerIsCharged; }
			set { _powerIsCharged = value; }
		} bool _powerIsCharged = true;
		public bool PowerCanPrint
		{
			get { return _powerCanPrint; }
			set { _powerCanPrint = value; }
		} bool _powerCanPrint = true;
		/// <summary>
		/// A byte, so the range is 0 to 255; it starts at 100.
		/// </summary>
		public byte PowerValue
		{
			get { return _powerValue; }
			set { _powerValue = value; }
		} byte _powerValue = 100;
		public string HardwareNumber
		{
			get { return _hardwareNumber; }
			set { _hardwareNumber = value; }
		} string _hardwareNumber;
		public string RnNumber
		{
			get { return _rnNumber; }
			set { _rnNumber = value; }
		} string _rnNumber;
		
		#endregion
		#region ResetError
		/// <summary>
		/// Clears the flag and the text together so they never disagree after a reset.
		/// </summary>
		public void ResetError()
		{
			IsError = false;
			ErrorDescription = "";
		}
		#endregion
	}
}
