namespace Alnotor.Marcyronia.Json
{
    /// <summary>
    /// How a date property is written: ISMP date-time string, Unix time or short yyyy-MM-dd date.
    /// </summary>
    public enum ISMPDateTimeOutputType
    {
        Unknown,
        String,
        Unix,
        StringShortDate
    }
}
