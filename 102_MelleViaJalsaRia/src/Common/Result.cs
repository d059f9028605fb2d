/*
 * Turns a numeric reader result code and a tag error code into a success flag and error text. The
 * constructor decides Ok from the result code alone. Only on failure does it look both codes up in
 * two static tables, falling back to a generic text for codes not listed. The summary and the flag
 * properties are derived from the stored codes and texts, so a Result does not change after
 * construction.
 */
using System;
using System.Collections.Generic;

namespace MelleVia.JalsaRia.Common
{
    public class Result : IResult
    {
        /// <summary>
        /// Result-code texts keyed by the raw code the reader call returns; several pairs, such as
        /// 0x01 and 0x15 or 0x03 and 0x17, carry the same wording.
        /// </summary>
        private static readonly Dictionary<int, string> errors = new Dictionary<int, string>
        {
            {0x01, "Return before Inventory finished"},
            {0x02, "the Inventory-scan-time overflow"},
            {0x03, "More Data"},
            {0x04, "Reader module MCU is Full"},
            {0x05, "Access password error"},
            {0x09, "Destroy password error"},
            {0x0a, "Destroy password error cann’t be Zero"},
            {0x0b, "Tag Not Support the command"},
            {0x0c, "Use the commmand,Access Password Cann’t be Zero"},
            {0x0d, "Tag is protected,cannot set it again"},
            {0x0e, "Tag is unprotected,no need to reset it"},
            {0x10, "There is some locked bytes,write fail"},
            {0x11, "can not lock it"},
            {0x12, "is locked,cannot lock it again"},
            {0x13, "Save Fail,Can Use Before Power"},
            {0x14, "Cannot adjust"},
            {0x15, "Return before Inventory finished"},
            {0x16, "Inventory-Scan-Time overflow"},
            {0x17, "More Data"},
            {0x18, "Reader module MCU is full"},
            {0x19, "Not Support Command Or AccessPassword Cannot be Zero"},
            {0xF9, "Command execute error"},
            {0xFA, "Get Tag,Poor Communication,Inoperable"},
            {0xFB, "No Tag Operable"},
            {0xFC, "Tag Return ErrorCode"},
            {0xFD, "Command length wrong"},
            {0xFE, "Illegal command"},
            {0xFF, "Parameter Error"},
            {0x30, "Communication error"},
            {0x31, "CRC checksummat error"},
            {0x32, "Return data length error"},
            {0x33, "Communication busy"},
            {0x34, "Busy,command is being executed"},
            {0x35, "ComPort Opened"},
            {0x36, "ComPort Closed"},
            {0x37, "Invalid Handle"},
            {0x38, "Invalid Port"},
            {0xEE, "Return command error"},
        };

        /// <summary>
        /// Texts for the secondary tag error code, looked up only when the result code is not zero.
        /// </summary>
        private static readonly Dictionary<int, string> tagErrors = new Dictionary<int, string>
        {
            {0x00, "Other error"},
            {0x03, "Memory out or pc not support"},
            {0x04, "Memory Locked and unwritable"},
            {0x0B, "No Power,memory write operation cannot be executed"},
            {0x0F, "Not Special Error,tag not support special errorcode"},
        };

        public Result(int resultCode, int tagErrorCode)
        {
            ErrorCode = resultCode;
            TagErrorCode = tagErrorCode;

            // Zero is the only success code; on success neither description is set, so both stay
            // null.
            if (resultCode == 0)
            {
                Ok = true;
            }
            else
            {
                Ok = false;

                if (errors.ContainsKey(resultCode))
                    ErrorDescription = errors[resultCode];
                else
                    ErrorDescription = "Unknow error with code " + resultCode;

                if (tagErrors.ContainsKey(tagErrorCode))
                    ErrorTagDescription = tagErrors[tagErrorCode];
                else
                    ErrorTagDescription = "Unknow error with code " + resultCode;
            }
        }

		public bool Ok { get; private set; }
        
		public bool Error { get { return !this.Ok; } }

        /// <summary>
        /// Описание возникшей ошибки в читаемом формате
        /// </summary>
        public string ErrorDescription { get; private set; }

        public string ErrorTagDescription { get; private set; }

		/// <summary>
		/// Сводное описание возникшей ошибки
		/// </summary>
		public string ErrorSummary
		{
            get
            {
                // Joins the result-code text and the tag text with " | "; result 0xFC with tag
                // code 4 gives "Tag Return ErrorCode | Memory Locked and unwritable".
                string text = string.Empty;

                if (ErrorDescription.IsNotNullOrEmpty())
                    text += ErrorDescription;

                if (ErrorTagDescription.IsNotNullOrEmpty())
                    text += " | " + ErrorTagDescription;

                return text;
            }
        }

        public int ErrorCode { get; private set; }

        public int TagErrorCode { get; private set; }

        public bool IsMemoryLocked
        {
            // True only for result 0xFC together with tag code 4.
            get { return ErrorCode == 0xFC && TagErrorCode == 4; }
        }
        
        public bool NotNoTagError
        {
            // True for an error whose code is not 251 (0xFB, listed as No Tag Operable) and not 1
            // or 2, the two inventory entries at the top of the table; a successful result gives
            // false.
            get { return Error && ErrorCode != 251 && ErrorCode != 1 && ErrorCode != 2; }
        }
    }
}
