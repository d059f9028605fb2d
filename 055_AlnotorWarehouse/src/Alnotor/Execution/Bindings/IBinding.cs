/*
 * Declares a binding contract exposing read-only Target and Source strings.
 */
namespace Alnotor.Execution.Bindings {
    using System.Runtime.InteropServices;


    [ComVisible(false)]
    public interface IBinding {
        string Target { get; }
        string Source { get; }
    }
}
