/*
 * Carries the result of a printer status query as IsError plus an optional message. The
 * parameterless constructor and the true-flag constructor both give "Unknown error". Passing false
 * leaves Message null, while the string constructor keeps the message whichever way isError goes.
 */
namespace Alnotor.Compact.Core.BixolonXQ840
{
    public class BixolonPrinterStatus
    {
        public BixolonPrinterStatus()
        {
            IsError = true;
            Message = "Unknown error";
        }

        public BixolonPrinterStatus(bool isError)
        {
            if (isError)
            {
                IsError = true;
                Message = "Unknown error";
            }
            else
            {
                IsError = false;
            }
        }
        public BixolonPrinterStatus(string message, bool isError = true)
        {
            if (isError)
            {
                IsError = true;
                Message = message;
            }
            else
            {
                IsError = false;
                Message = message;
            }
        }

        public bool IsError { get; set; }
        public string Message { get; set; }
    }
}
