using System.Text;

namespace System
{
	public static class Exception_ExternalMethods
	{
		/// <summary>
		/// The exception and its inner exceptions: each one's type, message and stack trace.
		/// </summary>
		public static string GetDetails(this Exception exception)
		{
			StringBuilder details = new StringBuilder();
			for (Exception e = exception; e != null; e = e.InnerException)
			{
				if (details.Length > 0)
					details.AppendLine().AppendLine("---");
				details.AppendLine(e.GetType().FullName + ": " + e.Message);
				details.Append(e.StackTrace);
			}
			return details.ToString();
		}
	}
}
