/*
 * Gives a wireless device view access to its cash register (ККТ). Each call first resolves the
 * register for this view through CommonDevice.Current.GetCashRegister and then queries OFD status,
 * the common status or the last receipt, or applies settings. The status methods return a new
 * status object with flags set, not exceptions. GetLastReceipt instead returns null on failure and
 * stores a code and message in two fields, read through LastErrorCode and LastErrorDescription.
 * SetLastError and ResetError also write those fields. Settings can be applied directly or looked
 * up by id in CashRegistersBook.
 */
using System;
using Alnotor.DataCollection;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.FiscalDataObjects;

namespace Alnotor.Warehouse
{
    ///<summary>Предоставляет доступ к двухсторонней передаче данных с ККТ</summary>
    public class CashRegisterWirelessDeviceView : WirelessDeviceView
    {
        #region Взаимодействие с ККТ
        ///<summary>Получить информацию о состоянии соединения ККТ с ОФД</summary>
        public CROFDStatus GetOFDStatus()
        {
            // A status object is returned even when no register is resolved, and then
            // HasCashRegiter keeps its default value.
            CROFDStatus status = new CROFDStatus();

            CashRegister cr = CommonDevice.Current.GetCashRegister(this);
            if (cr != null)
            {
                status.HasCashRegiter = true;
                // A false result from the register is reported through OFDStatusError, not by
                // throwing.
                if (!cr.GetOFDStatus(status))
                    status.OFDStatusError = true;
            }

            return status;
        }

        ///<summary>Получить информацию о состоянии связи с ККТ и фискальной информации</summary>
        public CRCommonStatus GetCommonStatus()
        {
            // Lookup and the not-selected error are handled in GetStatusInternal, and
            // FillCommonStatus supplies only the query step.
            return GetStatusInternal(new InitCommonStatusDelegate(FillCommonStatus));
        }
        /// <summary>Запросить информацию о последнем чеке</summary>
        public Receipt GetLastReceipt()
        {
            CashRegister cr = null;
            try
            {
                CRCommonStatus status = new CRCommonStatus();
                // An empty ToString result is treated like a missing register and is reported with
                // the KKM_NOT_SELECTED message.
                if (string.IsNullOrEmpty(this.ToString()))
                    throw new Exception(KKM_NOT_SELECTED);

                cr = CommonDevice.Current.GetCashRegister(this);
                if (cr == null)
                    throw new Exception(KKM_NOT_SELECTED);

                Receipt receipt = new Receipt();
                bool result = cr.GetLastReceiptInfo(receipt);
                if (!result)
                    throw new CRException();
                return receipt;
            }
            catch (CRException)
            {
                // Here CRException is thrown only after cr was found, so this check only guards
                // the copy.
                if (cr != null)
                {
                    _lastErrorCode = cr.GetLastErrorCode();
                    _lastErrorDescription = cr.GetLastErrorMessage();
                }
            }
            catch (Exception ex)
            {
                // Any other exception, including the not-selected case, is recorded with code -2
                // and its message.
                _lastErrorCode = -2;
                _lastErrorDescription = ex.Message;
            }
            // Null means failure. A successful call does not clear earlier error values, and only
            // ResetError or SetLastError changes them.
            return null;
        }
        #endregion

        public void SetSettings(string settingsId)
        {
            // Every problem in both SetSettings overloads is only logged, and the last-error
            // fields are left untouched.
            if (string.IsNullOrEmpty(settingsId))
            {
                Log.Write(LR.Get("Не задан идентификатор настроек ККТ"));
                return;
            }

            // The book is refreshed before the scan. The first entry whose Id equals settingsId is
            // applied, and any later duplicates are ignored.
            CashRegistersBook.Update();
            foreach (ICashRegister cr in CashRegistersBook.CashRegisters)
            {
                if (cr.Id == settingsId)
                {
                    SetSettings(cr);
                    return;
                }
            }
            Log.Write(string.Format(LR.Get("Настройки ККТ с ИД='{0}' не найдены"), settingsId));
        }

        /// <summary>Установить обязательные настройки ККТ, если они изменились</summary>
        public void SetSettings(ICashRegister settings)
        {
            if (settings == null)
                return;

            CashRegister c = CommonDevice.Current.GetCashRegister(this);
            if (c == null)
            {
                Log.Write(LR.Get("Не выбрана ККМ"));
                return;
            }

            // The admin password in the settings is resolved as a template value of the active
            // session and then converted to a string.
            string adminPass = Alnotor.DataCollection.Convertion.ToString(ActionSession.ActiveSession.FindTemplateValue(settings.AdminPassword));

            if (!c.InitializeAdminDependedParams(settings, adminPass))
                Log.Write(LR.Get("Ошибка установки параметров кассы"));
        }
        /// <summary>Последний код ошибки при вызове метода</summary>
        public int LastErrorCode { get { return _lastErrorCode; } }
        /// <summary>Описание последней ошибки при вызове метода</summary>
        public string LastErrorDescription { get { return _lastErrorDescription; } }
        
        /// <summary>Внести в свойства описание и код последней ошибки</summary>
        public void SetLastError(int errorCode, string errorDescription)
        {
            _lastErrorCode = errorCode;
            _lastErrorDescription = errorDescription;
        }
        /// <summary>Сбросить описание и код ошибки в нулевые значения</summary>
        public void ResetError()
        {
            _lastErrorDescription = "";
            _lastErrorCode = 0;
        }
        private CRCommonStatus GetStatusInternal(InitCommonStatusDelegate fillStatus)
        {
            // A null delegate is rejected before any register lookup.
            if (fillStatus == null)
                throw new ArgumentException("fillStatus");

            CRCommonStatus status = new CRCommonStatus();

            // Unlike GetLastReceipt, an empty ToString result here returns a status with no error
            // flag set.
            if (string.IsNullOrEmpty(this.ToString()))
                return status;

            CashRegister cashRegister = CommonDevice.Current.GetCashRegister(this);
            if (cashRegister == null)
            {
                // A missing register is reported inside the status with KKM_NOT_SELECTED, and
                // nothing is thrown.
                status.IsError = true;
                status.ErrorDescription = KKM_NOT_SELECTED;
            }
            else
            {
                fillStatus(cashRegister, status);
            }

            return status;
        }
        private void FillCommonStatus(CashRegister cr, CRCommonStatus status)
        {
            cr.GetCommonStatus(status);
        }
        /// <summary>
        /// These values are shared by GetLastReceipt, SetLastError, ResetError and the two
        /// properties.
        /// </summary>
        string _lastErrorDescription = "";
        int _lastErrorCode = 0;
        const string KKM_NOT_SELECTED = "Не выбрана ККТ";

        /// <summary>
        /// This lets GetStatusInternal run different fill steps on a register that has already been
        /// resolved.
        /// </summary>
        delegate void InitCommonStatusDelegate(CashRegister cr, CRCommonStatus status);
    }
}
