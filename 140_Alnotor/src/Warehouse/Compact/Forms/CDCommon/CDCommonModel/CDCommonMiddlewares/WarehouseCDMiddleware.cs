/*
 * A chain link that catches an external error saying there are no warehouses in the configuration
 * and answers it with a final diagnostic response. An empty message, or one without that text,
 * goes on to the base handler. A match fills the response and returns the context without
 * forwarding. The warehouse value is the first parenthesised text after a quote and a space, and
 * it stays empty if nothing matches or the regex throws.
 */
using System;
using System.Text.RegularExpressions;
using Alnotor.Warehouse.Compact.Forms.ConnectionDiagnostic.CDCommon.CDCommonModel;
using static Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDCommonMiddlewares.CDChainResponsibilityBase;

namespace Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDCommonMiddlewares
{
    internal class WarehouseCDMiddleware : CDChainResponsibilityBase
    {
        private static string NO_WAREHOUSES_IN_CONF_TEXT = LR.Get("There are no warehouses in the configuration.");
        private const string PLEASE_SET_UP_WAREHOUSES_TEXT = "Please, set up warehouses.";

        public override CDContext Handle(CDContext context)
        {
            var message = context.Request.ExternalErrorMessage;
            if (string.IsNullOrEmpty(message))
                return base.Handle(context);

            if (!message.Contains(LR.Get(NO_WAREHOUSES_IN_CONF_TEXT)))
                return base.Handle(context);

            // This second test uses the text without a further LR.Get; when it fails, the last
            // line forwards to the base handler.
            if (message.Contains(NO_WAREHOUSES_IN_CONF_TEXT))
            {
                string warehouse = string.Empty;
                try
                {
                    var captures = new Regex(@"\' \((.*)\)").Matches(message);
                    if (captures.Count >= 1)
                        warehouse = captures[0].Groups[1].Value;
                }
                catch (Exception ex)
                {
                    Log.Write(ex);
                }
                // Unlike the user case, only the captured text is passed, and it may be empty.
                context.Response.Statuses.Add(CDCommonStatus.AppIdNotOk, new CDCommonStatusValue(warehouse));
                context.Response.InstructionMessage = GetTakeActionText($"{NO_WAREHOUSES_IN_CONF_TEXT} {LR.Get(PLEASE_SET_UP_WAREHOUSES_TEXT)}");
                context.Response.InstructionHexColor = BLACK_COLOR_HEX_STRING;
                context.Response.ErrorCode = "CCT0404";
                context.Response.SupportUrl = "https://kb.support.example/ru/3.4/cct0404";
                context.Response.ButtonText = READ_INSTRUCTION_TEXT;
                context.Response.ButtonHexColor = GREEN_COLOR_HEX_STRING;
                context.Response.IsExpectedError = true;
                context.Response.NeedExitFromDiagnostic = true;
                return context;
            }
            return base.Handle(context);
        }
    }
}
