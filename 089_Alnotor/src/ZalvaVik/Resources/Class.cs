namespace Alnotor.ZalvaVik.Resources
{
    /// <summary>
    /// Marks the assembly whose embedded "Alnotor.ZalvaVik.Resources.*" tables LocalizationResources
    /// reads. The tables are not in the repository, so lookups find nothing.
    /// </summary>
    public class Class
    {
    }
}
