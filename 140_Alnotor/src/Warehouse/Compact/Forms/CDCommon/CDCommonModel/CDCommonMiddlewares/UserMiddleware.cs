/*
 * A chain link that recognizes an external error message saying there are no users in the
 * configuration and turns it into a final diagnostic response. An empty message, or one without
 * that text, goes on unchanged to the base handler. A match fills the response and returns without
 * forwarding. The user name comes from the first parenthesised text after a quote and a space;
 * when none is found, the localized error word is shown instead.
 */
using System;
using System.Text.RegularExpressions;
using Alnotor.Warehouse.Compact.Forms.ConnectionDiagnostic.CDCommon.CDCommonModel;
using static Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDCommonMiddlewares.CDChainResponsibilityBase;
namespace Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDCommonMiddlewares
{
    /// <summary>
    /// Represents a middleware which check user config 
    /// <see cref="CDChainResponsibilityBase"/>
    /// </summary>
    public class UserMiddleware : CDChainResponsibilityBase
    {
        private static readonly string NO_USER_IN_CONF_TEXT = LR.Get("There are no users in the configuration.");
        private static readonly string SET_USER_TEXT = LR.Get("Please, set up a user.");
        private static readonly string ERROR_TEXT = LR.Get("Error");

        /// <summary>
        /// <inheritdoc cref="CDChainResponsibilityBase.Handle(CDContext)"/>
        /// </summary>
        public override CDContext Handle(CDContext context)
        {
            var message = context.Request.ExternalErrorMessage;
            if (string.IsNullOrEmpty(message))
                return base.Handle(context);

            if (!message.Contains(LR.Get(NO_USER_IN_CONF_TEXT)))
                return base.Handle(context);

            string username = string.Empty;
            try
            {
                // The greedy group runs to the last ')' on that line, so "user 'a' (bob)" yields
                // bob.
                var captures = new Regex(@"\' \((.*)\)").Matches(message);
                if (captures.Count >= 1)
                    username = captures[0].Groups[1].Value;
            }
            catch (Exception ex)
            {
                // A regex failure is only logged, so username stays empty.
                Log.Write(ex);
            }

            // LastServerVersion may be null, which leaves the first status argument null.
            var serverVersion = DataStorage.LastServerVersion?.ToString();

            context.Response.Statuses.Add(CDCommonStatus.AppIdNotOk, new CDCommonStatusValue(
                new string[] { serverVersion, string.IsNullOrEmpty(username) ? ERROR_TEXT : username }));
            context.Response.InstructionMessage = GetTakeActionText($"{NO_USER_IN_CONF_TEXT} {SET_USER_TEXT}");
            context.Response.InstructionHexColor = BLACK_COLOR_HEX_STRING;
            context.Response.ErrorCode = "CCT0403";
            context.Response.SupportUrl = "https://kb.support.example/ru/3.4/cct0403";
            context.Response.ButtonText = READ_INSTRUCTION_TEXT;
            context.Response.ButtonHexColor = GREEN_COLOR_HEX_STRING;
            context.Response.IsExpectedError = true;
            // The link returns here instead of calling base.Handle, so no later link sees this
            // context.
            context.Response.NeedExitFromDiagnostic = true;
            return context;
        }
    }
}
