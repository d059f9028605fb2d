/*
 * Carries a captured Picture and a success flag to Photo handlers.
 */
namespace Alnotor.Warehouse.Compact
{
    public class PhotoArgs
    {
        public Picture Picture { get; set; }
        public bool Success { get; set; }
    }

}
