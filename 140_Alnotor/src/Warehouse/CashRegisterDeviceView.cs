/*
 * Gives status and settings operations for the cash register linked to this device view. The
 * register is looked up again through Compact.CommonDevice.Current on every call. Status queries
 * build a new status object: the register fills it when it is found, and otherwise the object is
 * flagged. Settings are applied either from an ICashRegister or by finding an id in
 * CashRegistersBook after refreshing it. The last error code and description are plain fields that
 * SetLastError sets and ResetError clears.
 */
using System;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
    public class CashRegisterDeviceView : WirelessDeviceView
    {
		private int _lastErrorCode;
        /// <summary>
        /// When no register is found, HasCashRegiter keeps its default and no error flag is set.
        /// When a register is found but its GetOFDStatus returns false, OFDStatusError is set.
        /// </summary>
        public Compact.CROFDStatus GetOFDStatus()
        {
            Compact.CROFDStatus status = new Compact.CROFDStatus();

            Compact.CashRegister register = Compact.CommonDevice.Current.GetCashRegister(this);
            if (register != null)
            {
                status.HasCashRegiter = true;

                if (!register.GetOFDStatus(status))
                {
                    status.OFDStatusError = true;
                }
            }

            return status;
        }

        private string _lastErrorDescription = "";
        /// <summary>
        /// Resolved through LR once per instance and used as the ErrorDescription when no register
        /// is found.
        /// </summary>
        private string KKM_NOT_SELECTED = LR.Get("CCT not selected");

        public Compact.CRCommonStatus GetCommonStatus()
        {
            return GetStatusInternal(FillCommonStatus);
        }

        /// <summary>
        /// The delegate lets the caller decide how a found register fills the status. A view whose
        /// ToString is null or empty gets back an unflagged, empty status, and no register lookup
        /// is made.
        /// </summary>
        private Compact.CRCommonStatus GetStatusInternal(InitCommonStatusDelegate fillStatus)
        {
            if (fillStatus == null)
                throw new ArgumentException("fillStatus"); 

            var status = new Compact.CRCommonStatus();

            if(string.IsNullOrEmpty(ToString()))
                return status;

            var register = Compact.CommonDevice.Current.GetCashRegister(this);
            if (register == null)
            {
                status.IsError = true;
                status.ErrorDescription = KKM_NOT_SELECTED;
            }
            else
            {
                fillStatus(register, status);
            }

            return status;
        }

		/// <summary>
		/// The book is refreshed before the search, so that entries added since the last update can
		/// match. The first entry whose Id equals settingsId is applied. A null or empty id, or an
		/// id with no match, is only logged.
		/// </summary>
		public void SetSettings(string settingsId)
		{
			if (string.IsNullOrEmpty(settingsId))
			{
				Alnotor.Log.Write(Alnotor.LR.Get("ID of the CCT settings is not set"));
				return;
			}

            CashRegistersBook.Update();

            foreach (ICashRegister book in CashRegistersBook.CashRegisters)
			{
                if (book.Id == settingsId)
				{
					SetSettings(book);
					return;
				}
			}
			Alnotor.Log.Write(String.Format(Alnotor.LR.Get("KKT settings with ID= ' {0}' were not found"), settingsId));
		}

		/// <summary>
		/// Null settings return silently. The admin password is resolved through the active
		/// session's template values before it is passed to the register. A false result is logged
		/// and not reported back.
		/// </summary>
		public void SetSettings(ICashRegister settings)
		{
			if (settings == null)
				return;
			var cashreg = Compact.CommonDevice.Current.GetCashRegister(this);
			if (cashreg == null)
			{
				Log.Write(LR.Get("CMC is not selected"));
				return;
			}
            string adminPassword = Convertion.ToString(Compact.ActionSession.ActiveSession.FindTemplateValue(settings.AdminPassword));

            if (!cashreg.InitializeAdminDependedParams(settings, adminPassword))
			{
				Log.Write(LR.Get("Error setting Yandex. Checkout parameters"));
			}

		}

        public int LastErrorCode
        {
            get
            {
                return _lastErrorCode;
            }
        }

		public string LastErrorDescription
		{
			get
			{
				return this._lastErrorDescription;
			}
		}

        /// <summary>
        /// Signature shared by the fill routines that GetStatusInternal calls with a register it
        /// has found.
        /// </summary>
        private delegate void InitCommonStatusDelegate(Compact.CashRegister cr, Compact.CRCommonStatus status);
        
        private void FillCommonStatus(Compact.CashRegister cr, Compact.CRCommonStatus status)
        {
            cr.GetCommonStatus(status);
        }

        public void SetLastError(int errorCode, string errorDescription)
		{
			this._lastErrorCode = errorCode;
			this._lastErrorDescription = errorDescription;
		}

		public void ResetError()
		{
			_lastErrorDescription = "";
			_lastErrorCode = 0;
		}

        public bool IsBuiltIn { get; set; }

        public bool IsWebKassa { get; set; }
    }
}
