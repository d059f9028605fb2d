using System;

namespace MelleVia.KIZ.IO.Helpers
{
    /// <summary>
    /// The innermost message of an exception, for the sign-in errors shown to the user.
    /// </summary>
    public static class ExceptionHelper
    {
        public static string GetLastMessage(Exception ex)
        {
            return ex.GetLastMessage();
        }
    }
}
