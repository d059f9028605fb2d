/*
 * Turns numeric error codes reported by the cash register into localized text. Three independent
 * static lookups cover network errors, OFD exchange errors and FN errors. Each one switches on the
 * code byte and returns the message through LR.Get, falling back to a default message for unlisted
 * codes. The methods share no state and can be called in any order.
 */
using System.Linq;

namespace Alnotor.Compact.Core.CashRegister.Atol
{
    /// <summary>
    /// Класс содержит транскрипции кодов ошибок, полученных с кассового аппарата 
    /// </summary>
    public class AtolErrorHelper
    {
        /// <summary>
        /// Транскрипция ошибки загрузки маркировочного кода по коду ошибки
        /// </summary>
        /// <param name="networkError">Код ошибки</param>
        /// <returns>Транскрипция ошибки</returns>
        public static string GetNetworkErrorDescription(byte networkError)
        {
            // Codes 0 to 5 each have their own message, so code 5 gives the receipt timeout text,
            // while any code from 6 to 255 falls to the default network message.
            switch (networkError)
            {
                case 0:
                    return LR.Get("No errors");
                case 1:
                    return LR.Get("There is no physical communication channel");
                case 2:
                    return LR.Get("Network settings error/no connection to the OFD server");
                case 3:
                    return LR.Get("Error when sending a document to the server");
                case 4:
                    return LR.Get("Invalid session package header");
                case 5:
                    return LR.Get("The receipt timeout has been exceeded");
                default:
                    return LR.Get("Unknown network error");
            }

        }

        /// <summary>
        /// Отображает транскрипцию ошибок взаимодействия ФН с ОФД 
        /// </summary>
        /// <param name="ofdError">Код ошибки</param>
        /// <returns></returns>
        public static string GetOFDErrorDescription(byte ofdError)
        {
            // Only codes 0 to 4, 11 and 14 have specific messages; case order does not affect
            // matching, so listing 14 before 5 changes nothing.
            switch (ofdError)
            {
                case 0:
                    return LR.Get("No errors");
                case 1:
                    return LR.Get("Incorrect fiscal indicator");
                case 2:
                    return LR.Get("Invalid format of the operator's message");
                case 3:
                    return LR.Get("Invalid FD number");
                case 4:
                    return LR.Get("Invalid FN number");
                case 14:
                    return LR.Get("Document processing Error");
                // Codes 5 to 10, 12 and 13 share the generic unknown-error text, which differs
                // from the default used for 15 and above, so a caller can tell a listed but
                // unnamed code from one outside the table.
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                case 12:
                case 13:
                    return LR.Get("Unknown error");
                // Code 11 is the only code in this method reported as fatal.
                case 11:
                    return LR.Get("Fatal error");

                default:
                    return LR.Get("Unknown OFD error");

            }
        }

        /// <summary>
        /// Отображает транскрипцию ошибок кассового аппарата
        /// </summary>
        /// <param name="fnError">Код ошибки</param>
        /// <returns>Транскрипция в ошибки</returns>
        public static string GetFNErrorDescription(byte fnError)
        {
            // Codes 0 to 6 and 32 have specific messages, so code 7 or code 33 returns the same
            // generic text as any unlisted value.
            switch (fnError)
            {
                case 0:
                    return LR.Get("No errors");
                case 1:
                    return LR.Get("Unknown command");
                case 2:
                    return LR.Get("Incorrect state of the FN");
                case 3:
                    return LR.Get("FN error");
                case 4:
                    return LR.Get("CS error");
                case 5:
                    return LR.Get("The service life of the FN has been completed");
                case 6:
                    return LR.Get("The FN archive is full");
                case 32:
                    return LR.Get("The message from the OFD cannot be accepted");
                default:
                    return LR.Get("Unknown error");

            }
        }
    }
}
