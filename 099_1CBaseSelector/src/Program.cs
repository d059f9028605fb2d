/*
 * Starts the application. It takes the value after an optional /id argument into
 * ArgumentsAppInstanceId, then runs MainForm.
 */
using System;
using System.Windows.Forms;

namespace _1CBaseSelector
{
    static class Program
    {
        public static string ArgumentsAppInstanceId { get; set; }
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            for(int i=0; i<args.Length; i++)
            {
                string arg=args[i];
                if(!string.IsNullOrEmpty(arg))
                {
                    // The match ignores case, and the loop stops at the first /id, so any later
                    // /id is ignored.
                    if(arg.ToLower()=="/id")
                    {
                        // A trailing /id with no value after it leaves the id null.
                        if(i==args.Length-1)
                        {
                            break;
                        }
                        // Spaces and both kinds of quotes are trimmed from each end, so 'abc'
                        // becomes abc.
                        ArgumentsAppInstanceId=args[i+1].Trim(' ', '"', '\'');
                        break;
                    }
                }
            }
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainForm());
            }
            catch { }
        }
    }
}
