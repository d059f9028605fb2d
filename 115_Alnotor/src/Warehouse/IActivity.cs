/*
 * Contract for an activity: a name, its action collection, a fullscreen value and a file path,
 * plus GenerateFileName and the IsGeneratedFileName flag.
 */
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    public interface IActivity
    {
        string Name { get; set; }
        ActionCollection Actions { get; }
        bool FullscreenValue { get; }
        string FilePath { get; set; }
        bool IsGeneratedFileName { get; }
        string GenerateFileName();
    }
}
