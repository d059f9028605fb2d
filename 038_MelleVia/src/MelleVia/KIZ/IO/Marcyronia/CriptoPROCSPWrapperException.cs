/*
 * Exception type that only carries a message through to System.Exception.
 */
namespace MelleVia.KIZ.IO.Marcyronia
{
	public class CriptoPROCSPWrapperException : System.Exception
	{
		public CriptoPROCSPWrapperException(string message):base(message)
		{
		}
	}
}
