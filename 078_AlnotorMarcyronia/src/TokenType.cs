namespace Alnotor.Marcyronia
{
    /// <summary>
    /// The kinds of authorisation TokenManager keeps a strategy for.
    /// </summary>
    public enum TokenType
    {
        Access,
        SimpleTokenJwt,
        SimpleTokenUuid,
        AlnotorV4
    }
}
