using Alnotor.Warehouse;

namespace Alnotor.ZalvaVik.Execution.Wrappers
{
    /// <summary>
    /// What workflow scripts reach as "app": the application's code over the runtime context.
    /// Written from its caller (ActionSession), which only builds it.
    /// </summary>
    public class AppCodeView
    {
        public AppCodeView(BaseRuntimeContext context)
        {
            Context = context;
        }

        public BaseRuntimeContext Context { get; private set; }
    }
}
