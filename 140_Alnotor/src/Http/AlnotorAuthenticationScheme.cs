namespace Alnotor.Http
{
    /// <summary>
    /// None is 0, so an unset scheme is None, not Unsupported.
    /// </summary>
    public enum AlnotorAuthenticationScheme
    {
        None,

        Unsupported,

        // Basic authentication.
        Basic,

        // Digest authentication.
        Digest
    }
}
