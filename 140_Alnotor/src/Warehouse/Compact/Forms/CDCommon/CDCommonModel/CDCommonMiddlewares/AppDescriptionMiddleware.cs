/*
 * Handles the diagnostic case where the external error message reports that the app description
 * file could not be uploaded. An empty message, or one without that text, is forwarded through
 * base.Handle. On a match, Handle sets an instruction to delete the app and reconnect, its own
 * error code and support link, and marks the error as expected, fatal and requiring exit from the
 * diagnostic. It then returns without passing the context on.
 */
using System;

namespace Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDCommonMiddlewares
{
    class AppDescriptionMiddleware : CDChainResponsibilityBase
    {
        static string NOT_UPLOAD_APP_DESCRIPTION_FILE = LR.Get("Failed to upload the app description file.");
        static string DELETE_APP_TEXT = LR.Get("Please, delete the app and reconnect to it again.");

        public override CDContext Handle(CDContext context)
        {
            string errorMessage = context.Request.ExternalErrorMessage;
            if (string.IsNullOrEmpty(errorMessage))
            {
                return base.Handle(context);
            }

            if (!errorMessage.Contains(LR.Get(NOT_UPLOAD_APP_DESCRIPTION_FILE)))
            {
                return base.Handle(context);
            }

            context.Response.InstructionMessage = GetTakeActionText(NOT_UPLOAD_APP_DESCRIPTION_FILE + " " + DELETE_APP_TEXT); 
            context.Response.InstructionHexColor = BLACK_COLOR_HEX_STRING;
            context.Response.ErrorCode = "CCT0401";
            context.Response.SupportUrl = "https://kb.support.example/ru/3.4/cct0401";
            context.Response.ButtonText = READ_INSTRUCTION_TEXT;
            context.Response.ButtonHexColor = GREEN_COLOR_HEX_STRING;
            context.Response.IsExpectedError = true;
            context.Response.NeedExitFromDiagnostic = true;
            context.Response.IsFatalError = true;

            return context;
        }
    }
}
