namespace Alnotor.Marcyronia.SUZModel
{
    /// <summary>
    /// One report of a production order in SUZService.GetUsage; nothing reads its fields.
    /// </summary>
    public class BusinessOrderReport
    {
    }
}
