/*
 * Turns server exceptions into text for the user. CreateMessage_ServerError shows the text after a
 * "KnownException" marker; otherwise it parses "^"/"~" connector fields with
 * ParserExceptionMessage and, for an uninitialized 1C connector, picks one of three localized
 * messages. The result is wrapped in a div, and braces are replaced. ProcessingException cuts a
 * message down to its first line and drops SOAP parts and exception type prefixes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
namespace Alnotor.Warehouse.Compact
{
	public class ServiceErrorDetails
	{
		#region Constants
		public const string KEY_KNOWN_EXC = "KnownException";
		public const string KEY_CONN_TYPE = "CONNECTOR_TYPE";
		public const string KEY_CONN_ID = "CONNECTOR_ID";
		public const string KEY_INITIALIZED = "INITIALIZED";
		public const string KEY_DETAILS = "DETAILS";
		public const string ID_CONN_1C = "Alnotor.Connectivity.OneC";
		public const string ID_REGDB_ERROR = "REGDB_E_CLASSNOTREG"; // Класс не зарегистрирован
		public const string ID_NOTREG_ERROR = "80040154"; // Класс не зарегистрирован
		public const string ID_ACCDENIED_ERROR = "80070005"; // В доступе отказано
		public const string ERROR_KNOWN_EXC_MSG = "Known Exception Error";
		public const string ERROR_INIT_1C_MSG = "Failed to initialize connection to 1C, error #MSE1004, look for a solution in the Alnotor knowledge base.";		
		public const string ERROR_DCOMNOTREG_1C_MSG = "Failed to initialize 1C connector, COM class CLSID {181E893D-73A4-4722-B61D-D604B3D67D47} not registered. Please try run 'Diagnostics and fixing problems utility' to fix it. If this problem occurs again please contact technical support.";
		public const string ERROR_DCOMACCESSDENIED_1C_MSG = "Failed to initialize 1C connector, COM class CLSID {181E893D-73A4-4722-B61D-D604B3D67D47} access denied. Please try run 'Diagnostics and fixing problems utility' to fix it. If this problem occurs again please contact technical support.";
		#endregion
		#region Public Methods
		public static string CreateMessage_ServerError(Exception ex)
		{
			if (ex == null)
				return string.Empty;
			string resultMessage = ex.Message;
			if (!string.IsNullOrEmpty(ex.Message))
			{
				int index = ex.Message.IndexOf(KEY_KNOWN_EXC);
				if (index > -1)
				{
					// The +1 skips one character after the marker: "KnownException:Disk full\n..."
					// gives "Disk full".
					int startPos = index + KEY_KNOWN_EXC.Length + 1;
					string knownMsg = ex.Message.Substring(startPos);
					// Only the text up to the first newline is kept.
					int endPos = knownMsg.IndexOf('\n');
					if (endPos > -1)
					{
						knownMsg = knownMsg.Substring(0, endPos);
					}
					resultMessage = string.Format("<div>{0}</div>", knownMsg);
				}
				else
				{
					index = ex.Message.IndexOf(KEY_CONN_TYPE);
					if (index > -1)
					{
						// Parsing starts at CONNECTOR_TYPE so text in front of it does not become
						// part of a key.
						Dictionary<string, string> info = ParserExceptionMessage.Parse(ex.Message.Substring(index));
						if (info.ContainsKey(KEY_CONN_TYPE))
						{
							// Separators are made readable, "^" to ";" and "~" to "-"; this text
							// is what remains when the 1C case below does not apply.
							resultMessage = resultMessage.Replace('^', ';').Replace('~', '-');
							string connType = info[KEY_CONN_TYPE];
							// The 1C messages are used only when the connector type contains the
							// 1C id and INITIALIZED equals "false" ignoring case.
							if (!string.IsNullOrEmpty(connType) && connType.IndexOf(ID_CONN_1C) > -1 &&
								info.ContainsKey(KEY_INITIALIZED) && string.Equals(info[KEY_INITIALIZED], "false", StringComparison.OrdinalIgnoreCase))
							{
								bool def_mesg = true; // уточнение ошибок WMC-11240
								bool def_dcom_accdenied = false;
								if (info.ContainsKey(KEY_DETAILS))
								{
									string details = info[KEY_DETAILS];
									if(!string.IsNullOrEmpty(details))
									{
										// The not-registered code is checked first and wins if
										// both codes appear; the access-denied code selects its
										// own message, and anything else keeps the general init
										// message.
										if(details.Contains(ID_NOTREG_ERROR))
										{
											def_mesg = false;
										}
										else if (details.Contains(ID_ACCDENIED_ERROR))
										{
											def_mesg = false;
											def_dcom_accdenied = true;
										}
									}
								}
								resultMessage = string.Format("<div>{0}</div>", def_mesg ? LR.Get(ERROR_INIT_1C_MSG) : def_dcom_accdenied ? LR.Get(ERROR_DCOMACCESSDENIED_1C_MSG) : LR.Get(ERROR_DCOMNOTREG_1C_MSG));
							}
						}
					}
				}
			}
			// An exception with an empty message falls back to Log.GetUIExceptionMessage.
			if (string.IsNullOrEmpty(resultMessage))
			{
				resultMessage = string.Format("<div>{0}</div>", Log.GetUIExceptionMessage(ex));
			}
			// Every curly brace, including those in the CLSID texts, is swapped for a
			// similar-looking character, so the result holds no { or }.
			return resultMessage.Replace("}", "❵").Replace("{", "❴"); // WMC-11774
		}
		public static Exception ProcessingException(Exception exception)
		{
			string message = exception != null ? exception.Message : null;
			if (exception == null || String.IsNullOrEmpty(message))
			{
				// A null exception or an empty message gives a new blank Exception rather than
				// null.
				return new Exception();
			}
			// The regex removes each newline with the rest of its line, leaving the first line,
			// which is then split at '>'. Example: "…SoapException: Server was unable >
			// System.Exception: Bad code\r\n at …" gives one piece that is dropped for mentioning
			// SoapException and one that becomes "Bad code".
			string[] msgs = (Regex.Replace(message, @"\n.*", String.Empty)).Split('>','\r', '\n');
			var stringBuilder = new StringBuilder();
			foreach (var msg in msgs)
			{
				if (!String.IsNullOrEmpty(msg) && !msg.Contains(@"SoapException"))
				{
					// Dotted "…Exception:" type prefixes are removed from each kept piece, and a
					// space follows each one.
					stringBuilder.Append(Regex.Replace(msg, @"[a-zA-Z\.]*Exception:", String.Empty) + " ");
				}
			}
			return new Exception(stringBuilder.ToString());
		}
		#endregion
	}
}
