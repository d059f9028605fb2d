namespace Alnotor.Marcyronia
{
    /// <summary>
    /// HTTP methods of the service calls.
    /// </summary>
    public static class Consts
    {
        public const string GET = "GET";
        public const string POST = "POST";
        public const string PUT = "PUT";
        public const string DELETE = "DELETE";
    }
}
