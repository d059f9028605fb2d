using System;
using System.IO;

namespace Alnotor
{
	/// <summary>
	/// LogFile utility class
	/// </summary>
	public class Log
	{
		/// <summary>
		/// Is initialized
		/// </summary>
		private static bool isInitialized = false;

		/// <summary>
		/// Is initialized property
		/// </summary>
		public static bool IsInitialized
		{
			get{ return isInitialized; }
		}

		/// <summary>
		/// File path property
		/// </summary>
		public static string FilePath
		{
			get { return filePath; }
		}

		/// <summary>
		/// File path
		/// </summary>
		private static string filePath;

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="filePath">file path</param>
        /// <exception cref='ArgumentNullException'>
		///  Represents the exception that is thrown when a null argument 
		/// is passed to a method that does not accept it as a valid argument.
		///  This class cannot be inherited.
		/// </exception>
        /// <exception cref='Exception'>
        ///  Represents errors that occur during application execution
        /// </exception>		
		public static void Initialize(string filePath)
		{
			if(filePath == null || filePath.Length == 0)
				throw new ArgumentNullException("filePath");

			Log.filePath = filePath;
			FileInfo fileInfo = new FileInfo(filePath);

				// An existing log over 5,000,000 bytes is deleted so the next Write starts a fresh
				// file; smaller logs keep growing.
				if(fileInfo.Exists && fileInfo.Length>5000000)
					{
						try
						{
							File.Delete(filePath);
						}
						catch (Exception exp)
						{
							// A failed delete stops initialization, so isInitialized stays false
							// and every Write is silently skipped.
							throw new Exception("Log file cannot be deleted.", exp); 
						}
					}
			
			isInitialized = true;
		}
		/// <summary>
		/// Write a message to log file
		/// </summary>
		/// <param name="text">message text</param>
		public static void Write(string text)
		{
			// Messages written before Initialize are dropped, not buffered.
			if(!isInitialized)
				return;
			try
			{ 
                // Append mode creates the file when it is missing and reopens it for each message.
                using (StreamWriter sr = new StreamWriter(filePath, true))
                {
                    // The extra "\r\n" plus WriteLine leaves a blank line after every entry.
                    sr.WriteLine(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " " + text + "\r\n");
                }
			}
			catch 
			{} ;
		}
        /// <summary>
        /// Write a message to log file
        /// </summary>
        /// <param name="additionText">addition text which concatenates with exception</param>
        /// <param name="exp">exception for get message and stack trace</param>
        public static void Write(string additionText, Exception exp)
		{
			// A null exception writes nothing, not even the additional text.
			if(exp != null)
			{
				string textExp = "Error: " + additionText + ": " + exp.Message;
				if(exp.StackTrace != null && exp.StackTrace != "")
					textExp += "\r\n\t\t Stack trace: " + exp.StackTrace;

				Exception innerException = exp.InnerException;
               
				// Each nested cause is appended on its own line, outermost first.
				while(innerException!=null)
				{
					textExp += "\r\n inner : " + innerException.Message + innerException.StackTrace;
					innerException = innerException.InnerException;
				}
			Write (textExp);
			}
		}
        /// <summary>
        /// Write exception to file log
        /// </summary>
        /// <param name="exp">exception for get message and stack trace</param>
		public static void Write(Exception exp)
		{
			// An empty additional text still yields "Error: : message".
			Write("",exp);
		}
	}
}
