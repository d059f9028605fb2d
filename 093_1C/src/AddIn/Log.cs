/*
 * Static text logger that appends timestamped records to a file named by FileName in the user's
 * Personal folder. Every overload ends in Write(string). That method prefixes the AppDomain id,
 * the thread id, an optional thread name and a timestamp in milliseconds, then appends the record
 * under a lock. When FileName is empty, nothing is written, and any error while writing is
 * swallowed. The exception overloads build one text block for the exception and each of its inner
 * exceptions, each nested level indented by one more tab. Each block holds the standard fields,
 * the stack trace and any other public properties found by reflection.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Serialization;

namespace AddIn
{
   /// <summary>
   /// Класс с набором функций для записи лога работы драйвера
   /// </summary>
   public static class Log
   {
      /// <summary>
      /// Serialises appends from all threads so that records do not interleave in the file.
      /// </summary>
      static object lockObj = new object();

      /// <summary>
      /// Имя файла в котором будет создаваться лог
      /// </summary>
      public static string FileName { get; set; }

      /// <summary>
      ///   Функция записит заданный массив байт в лог в виде строки состоящей из их
      ///   шестнадцатиричных представлений
      /// </summary>
      /// <param name="strName">Имя массива байт</param>
      /// <param name="bArray">Массив байт</param>
      public static void WriteByteArray(string strName, byte[] bArray)
      {
         // Each byte becomes two uppercase hex digits and a space; for example, name "buf" with
         // {0x0A, 0xFF} gives "buf: 0A FF ". A null array throws NullReferenceException in the
         // foreach.
         string strToWrite = "";

         foreach (byte b in bArray)
         {
            strToWrite = strToWrite + b.ToString("X2") + " ";
         }
         Write(strName + ": " + strToWrite);
      }

      /// <summary>
      /// Записывает в лог информацию об ошибке типа <see cref="AddIn.Log.LogType.Error"/>
      /// </summary>
      /// <param name="exc">Служебный объект описывающий ошибку</param>
      public static void Write(Exception exc)
      {
         Write(string.Empty, exc);
      }

      /// <summary>
      /// Writes a text-only record under the chosen level heading, with no exception block.
      /// </summary>
      public static void Write(string additionText, LogType logType)
      {
         Write(additionText, null, logType);
      }
      /// <summary>
      /// Записывает в лог информацию об ошибке типа <see cref="AddIn.Log.LogType.Error"/>
      /// </summary>
      /// <param name="exp">Служебный объект описывающий ошибку</param>
      public static void Write(string additionText, Exception exp)
      {
         Write(additionText, exp, LogType.Error);
      }

      /// <summary>
      /// Записывает в лог информацию об любом типе сообщения
      /// </summary>
      /// <param name="additionText">Дополнительный текст ошибки</param>
      /// <param name="exp">Служебный объект описывающий ошибку</param>
      /// <param name="logType">Тип лог сообщения</param>
      public static void Write(string additionText, Exception exp, LogType logType)
      {
         string intro = "";
         int nIndent = 0;
      
         // Error and any undefined value both give "ERROR"; because Err, Warn and Info share
         // values with Error, Warning and Information, they give the same headings.
         switch (logType)
         {
            case LogType.Error:
            default:
               intro = "ERROR";
               break;

            case LogType.Warning:
               intro = "WARNING";
               break;

            case LogType.Information:
               intro = "INFORMATION";
               break;

            case LogType.Debug:
               intro = "DEBUG";
               break;
         }
         intro += "\r\n";

         // With an exception, the extra text goes on its own ADDITION TEXT line before the
         // details; without one, the text follows the heading directly.
         if (exp != null)
         {
            if (!string.IsNullOrEmpty(additionText))
            {
               intro += "ADDITION TEXT:\t" + additionText + "\r\n";
            }

            intro = AddIndentedInfo(intro, exp, nIndent);

            Exception innerExc = exp.InnerException;
            // Each level of nesting adds one tab: the outer exception is written at 0 tabs, its
            // inner exception at 1, and that one's inner at 2, each inner block after an INNER
            // EXCEPTION marker.
            while (innerExc != null)
            {
               nIndent++;
               intro += GetIndent(nIndent) + "--INNER EXCEPTION--\r\n";

               intro = AddIndentedInfo(intro, innerExc, nIndent);

               innerExc = innerExc.InnerException;
            }
            Write(intro);
         }
         else
         {
            Write(intro + additionText);
         }
      }

      /// <summary>
      /// Writes Message, Type, Source and the TargetSite name when they are present, then the stack
      /// trace, then every other public property through reflection. Names in arrMethods are
      /// skipped so that nothing is written twice, and InnerException is skipped because the caller
      /// walks that chain. A property whose value is null still prints as "null", because
      /// ConvertToString never returns empty for null.
      /// </summary>
      private static string AddIndentedInfo(string strMessage, Exception ex, int nIndent)
      {
         string strIndent = GetIndent(nIndent);

         ArrayList arrMethods = new ArrayList(new string[] { "Message", "Type", "Source", "TargetSite", "StackTrace", "InnerException" });

         if (!string.IsNullOrEmpty(ex.Message))
         {
            strMessage += strIndent + AddTabs("Message:") + ex.Message + "\r\n";
         }

         if (!string.IsNullOrEmpty(ex.GetType().FullName))
         {
            strMessage += strIndent + AddTabs("Type:") + ex.GetType().FullName + "\r\n";
         }

         if (!string.IsNullOrEmpty(ex.Source))
         {
            strMessage += strIndent + AddTabs("Source:") + ex.Source + "\r\n";
         }

         if (ex.TargetSite != null && !string.IsNullOrEmpty(ex.TargetSite.Name))
         {
            strMessage += strIndent + AddTabs("TargetSite:") + ex.TargetSite.Name + "\r\n";
         }

         strMessage += GetStackTrace(ex, nIndent);

         foreach (PropertyInfo pi in ex.GetType().GetProperties())
         {
            if (!arrMethods.Contains(pi.Name))
            {
               string strValue = ConvertToString(pi.GetValue(ex, null));
               if (!string.IsNullOrEmpty(strValue))
               {
                  strMessage += strIndent + AddTabs(pi.Name + ":") + strValue + "\r\n";
               }
            }
         }

         strMessage += "\r\n";

         return strMessage;
      }

      private static string GetIndent(int nIndent)
      {
         string str = "";

         for (int i = 0; i < nIndent; i++)
         {
            str = str + "\t";
         }

         return str;
      }

      /// <summary>
      /// Upper-cases the label and adds tabs up to a 16-column field with 8-column tab stops,
      /// counted from the label's length. "Message:" (8 characters) leaves 8, giving 1 tab;
      /// "Source:" (7) leaves 9, giving 1 plus 1 for the remainder, so 2. A label of 16 or more
      /// characters gets no tab, since the negative count never enters the loop.
      /// </summary>
      private static string AddTabs(string strName)
      {
         string str = strName.ToUpper();

         int nNumOfSpaces = 16 - strName.Length;
         int nNumOfTabs = nNumOfSpaces / 8;

         if ((nNumOfSpaces % 8) > 0)
         {
            nNumOfTabs++;
         }

         for (int i = 0; i < nNumOfTabs; i++)
         {
            str = str + "\t";
         }

         return str;
      }

      /// <summary>
      /// Puts the trace between two identical markers and writes each non-empty line without its
      /// leading whitespace, two tabs past the current indent. An exception that was never thrown
      /// has a null StackTrace and produces only the markers.
      /// </summary>
      private static string GetStackTrace(Exception ex, int nIndent)
      {
         string str = "";
         string strIndent = GetIndent(nIndent);

         str += strIndent + "[STACK TRACE]\r\n";
         if (ex.StackTrace != null)
         {
            foreach (string strLine in ex.StackTrace.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
               string strTrymmedLine = strLine.TrimStart(null);

               str += strIndent + "\t\t" + strTrymmedLine + "\r\n";
            }
         }
         str += strIndent + "[STACK TRACE]\r\n";
         
         return str;

      }

      /// <summary>
      /// Null gives "null", an HttpWebResponse is summarised by its server, status code and
      /// description, and any other value uses ToString.
      /// </summary>
      private static string ConvertToString(object value)
      {
         if (value == null)
         {
            return "null";
         }

         if (value is System.Net.HttpWebResponse)
         {
            System.Net.HttpWebResponse response = value as System.Net.HttpWebResponse;
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Server: {0}, StatusCode: {1},Description: {2}", response.Server, response.StatusCode, response.StatusDescription);
            return sb.ToString();
         }
         else
         {
            return value.ToString();
         }
      }

      public static void Write(String text)
      {
         // Uses local time, day first, with milliseconds.
         string time = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss.fff");
         string additionalInf = null;
         // If building the identity prefix fails, the record is still written, just without that
         // prefix.
         try
         {
            additionalInf = AppDomain.CurrentDomain.Id.ToString() + "; " + Thread.CurrentThread.ManagedThreadId.ToString() + "; ";
            if (!string.IsNullOrEmpty(Thread.CurrentThread.Name))
               additionalInf += Thread.CurrentThread.Name + "; ";
         }
         catch
         {
         }
         // The final line is "domainId; threadId; [threadName; ]timestamp text".
         time = ((additionalInf != null) ? (additionalInf) : "") + time + " " + text;
         lock (lockObj)
         {
            try
            {
               // The file is opened and closed for each record; any failure to open or write is
               // swallowed, so logging never throws to its caller.
               if (!string.IsNullOrEmpty(FileName))
                  using (StreamWriter w = File.AppendText(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), FileName)))
                  {
                     w.WriteLine(time);
                  }
            }
            catch { }
         }
      }

      /// <summary>
      /// Err, Warn and Info are aliases with the same underlying values as Error, Warning and
      /// Information.
      /// </summary>
      public enum LogType
      {
         Error,
         Err = Error,

         Warning,
         Warn = Warning,

         Information,
         Info = Information,

         Debug
      }
   }
}
