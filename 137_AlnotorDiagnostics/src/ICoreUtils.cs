namespace Alnotor.Diagnostics
{
    /// <summary>
    /// Host services the diagnostics code calls back into.
    /// </summary>
    public interface ICoreUtils
    {
        void PerformScan(string barcode);
        void PrintMemory(string addInfo);

        string GetDataBaseFolder();
        string GetMainFolder();
    }
}
