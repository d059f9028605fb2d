using System;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Options for opening a receipt, passed to the subclass OpenCheck.
    /// </summary>
    public class OpenCheckParameters
    {
        /// <summary>
        /// не печатать на бумаге
        /// </summary>
        public bool DontPrintOnPaper { get; set; }

        public CashRegister.DocType DocType { get; set; }

        /// <summary>
        /// пока не поддержано ни одним кассовым аппаратом - не используется
        /// </summary>
        public String BuyerAddress { get; set; }

        /// <summary>
        /// FFD 1.05 (ККТ Exellio Orange, ЭЛВЕС-ФР-К(МФ))
        /// </summary>
        public String PlaceOfPayments { get; set; }

        /// <summary>
        /// Покупатель (клиент) (ККТ Exellio Orange, ЭЛВЕС-ФР-К(МФ))
        /// </summary>
        public String ClientName { get; set; }

        /// <summary>
        /// ИНН покупателя (клиента) (ККТ Exellio Orange, ЭЛВЕС-ФР-К(МФ))
        /// </summary>
        public String ClientINN { get; set; }


        /// <summary>
        /// Позиции чека без КИ — Да (Эликс - Ф)
        /// </summary>
        public bool IsmOptional { get; set; }

        /// <summary>
        /// для случаев белой кассы, передается вместо значения CashRegister.UserName только если не пустое
        /// </summary>
        public string CashierName { get; set; }
    }
}
