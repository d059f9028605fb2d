using System.Collections.Generic;

namespace Alnotor.Parsing.Debug
{
    /// <summary>
    /// A local scope the remote debugger can look into: the assign-action hook of ILocalScope and the session
    /// objects it lists in its watch window. Written from the client's sessions, which implement it.
    /// </summary>
    public interface IDebugLocalScope : ILocalScope
    {
        List<KeyValuePair<string, object>> GetSessionObjects();
    }
}
