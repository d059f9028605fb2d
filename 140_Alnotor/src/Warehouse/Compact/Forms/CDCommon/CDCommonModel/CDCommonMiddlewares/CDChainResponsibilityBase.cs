/*
 * Base for the diagnostic handlers, which are linked in a chain of responsibility. Each handler
 * holds the next one, and the default Handle forwards the shared CDContext to it. Derived handlers
 * call base.Handle when an error does not concern them, and return the context themselves when it
 * does, which ends the chain.
 */
using Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDInterfaces;
using LogType = Alnotor.Log.LogType;

namespace Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDCommonMiddlewares
{
    public abstract class CDChainResponsibilityBase : IChainResponsibilityHandler<CDContext>
    {
        protected static string OK_TEXT = LR.Get("OK");
        protected static string CANCEL_TEXT = LR.Get("CANCEL");
        protected static string READ_INSTRUCTION_TEXT = LR.Get("Read instruction");
        protected static string CONTACT_SUPPORT_TEXT = LR.Get("Contact support");

        protected const string TWO_LINES = "\r\n\r\n";
        protected const string SEPARATOR = "SEPARATOR";
        protected const string BLACK_COLOR_HEX_STRING = "#1D1D1D";
        protected const string GREEN_COLOR_HEX_STRING = "#04634D";
        private static readonly string TAKE_ACTION_TEXT = LR.Get("TAKE ACTION:");
        protected IChainResponsibilityHandler<CDContext> next;

        protected string GetTakeActionText(string text)
        {
            return GetBoldString(TAKE_ACTION_TEXT) + " " + text;
        }

        protected string GetBoldString(string source)
        {
            return "<b>" + source + "</b>";
        }

        /// <summary>
        /// Returns the handler it was given so links can be set in one expression;
        /// a.SetNext(b).SetNext(c) gives a → b → c.
        /// </summary>
        public virtual IChainResponsibilityHandler<CDContext> SetNext(IChainResponsibilityHandler<CDContext> chainResponsibility)
        {
            return this.next = chainResponsibility;
        }

        public virtual CDContext Handle(CDContext context)
        {
            Log.Write($"CD Handle -> {GetType().Name}", LogType.All);

            // Forwarding stops and the context is returned as it is when this is the last link or
            // when the request's cancellation token has been signaled.
            if (next == null)
            {
                return context;
            }

            if (context.Request.CancellationToken.IsCancellationRequested)
            {
                return context;
            }

            return next.Handle(context);
        }
    }
}
