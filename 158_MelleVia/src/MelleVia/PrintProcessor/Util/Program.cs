/*
 * Runs the command-line tool: it parses the arguments with ArgsParser and, only for a valid add or
 * remove command, builds one UtilModel and a PrintProcessorUtil view model, then calls the view
 * model's add or remove method. UtilModel forwards registration calls to a RawPrinterApi and
 * writes log and status messages to the console with LOG: or STATUS: prefixes. The view model's
 * list callback is set to UpdateList, which prints the list under a header. Invalid or missing
 * arguments make Main return without doing anything.
 */
using System;
using System.Collections.Generic;
using Alnotor.Core;
using MelleVia.Printing;
using MelleVia.Printing.Management;
using MelleVia.Printing.Management.ViewModel;
using MelleVia.PrintProcessor.Util;


namespace MelleVia.PrintProcessor.Util
{
	class Program
    {

        /// <summary>
        /// One instance serves as both the log and the register processor of the view model. Each
        /// registration call goes to the single RawPrinterApi created in the constructor.
        /// </summary>
        class UtilModel : IAppLog, IRawRegisterPrinterProcessor
        {
            private RawPrinterApi _printerApi;

            public UtilModel()
            {
                _printerApi = new RawPrinterApi();
            }

            public void FixError(string err, Exception ex)
            {
                PrintError("STATUS: ", err, ex);
            }

            public void UpdateStatus(string msg)
            {
                Console.WriteLine( "STATUS: "+msg);
            }

            public RawPrinterApiResult Register_Clrpprf()
            {
                return _printerApi.Register_Clrpprf();
            }

            public RawPrinterApiResult Unregister_Clrpprf()
            {
                return _printerApi.Unregister_Clrpprf();
            }

            public List<string> GetRegisteredPrintProcessors()
            {
                return _printerApi.GetRegisteredPrintProcessors();
            }

            public void Write(string msg)
            {
                Console.WriteLine("LOG: " +msg);
            }

            public void Write(string text, Exception exception)
            {
                PrintError("LOG: ", text, exception);
            }

            /// <summary>
            /// Builds one console line. With prefix "LOG: " and text "busy" it prints "LOG:  ERROR.
            /// Text: busy." and adds the exception message only when an exception is given.
            /// </summary>
            private static void PrintError(string prefix, string text, Exception exception)
            {
                string message = prefix+" ERROR. Text: " + text + ".";
                if (exception != null)
                {
                    message += " Exception Message: " + exception.Message + ".";
                }
                Console.WriteLine(message);
            }

        }

        static void Main(string[] args)
        {
            var argsParser = new ArgsParser();
            var result = argsParser.Parse(args);

            if (result.IsValid)
            {
                var model = new UtilModel();

                // The same model is passed for both constructor arguments. UpdateList is assigned
                // before FormLoad so the callback is already in place when loading runs.
                var viewModel = new PrintProcessorUtil(model, model);
                viewModel.UpdateList = UpdateList;
                viewModel.FormLoad();

                switch (result.Command)
                {
                    case CommandParser.Add:
                        // The string matches the KEY_EXEC and VALUE_ADD pair that Parse accepts.
                        // Remove requests elevation with the arguments it was started with.
                        UACHelper.ElevateToUACIfNeed("-exec add", true);                                   
                        viewModel.AddPrinterProcessor();
                        break;
                    case CommandParser.Remove:
                        UACHelper.ElevateToUACIfNeed(string.Join(" ", args), true);
                        viewModel.RemovePrinterProcessor();
                        break;
                }
            }

        }

        private static void UpdateList(List<string> list)
        {
            Console.WriteLine();
            Console.WriteLine("PRINT PROCESSOR LIST:");

            foreach (var i in list)
            {
                Console.WriteLine(i);
            }
            Console.WriteLine();
        }

    }  
}
