/*
 * Checks that the device has a network IP address. With a non-empty address from IpUtilsSingleton,
 * it records an Ok status holding that address and defers to base.Handle. With a null or empty
 * address, it records a failed status, fills the response's instruction, button and error fields,
 * and returns the context without calling base.Handle.
 */
namespace Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDCommonMiddlewares
{
    using ConnectionDiagnostic.CDCommon.CDCommonModel;
    using Utils;

    public class IpMiddleware : CDChainResponsibilityBase
    {
        private static readonly string NONE_TEXT = LR.Get("None{0}");

        private static readonly string NO_NETWORK_IP_ADDRESS_TEXT
            =
            LR.Get(
                "No network IP address was assigned to this device. Check DHCP or manually assign the IP address in device’s network settings.");

        public override CDContext Handle(CDContext context)
        {
            var serverIp = IpUtilsSingleton.Instance.GetDeviceIpAddress();
            if (!string.IsNullOrEmpty(serverIp))
            {
                context.Response.Statuses.Add(CDCommonStatus.GetDeviceIpAddressOk, new CDCommonStatusValue(serverIp));
                return base.Handle(context);
            }
            else
            {
                context.Response.Statuses.Add(CDCommonStatus.GetDeviceIpAddressFailed,
                    new CDCommonStatusValue(GetBoldString(string.Format(NONE_TEXT, string.Empty))));
                context.Response.InstructionMessage = GetTakeActionText(NO_NETWORK_IP_ADDRESS_TEXT);
                context.Response.InstructionHexColor = BLACK_COLOR_HEX_STRING;
                context.Response.ErrorCode = "CCT0002";
                context.Response.SupportUrl = "https://kb.example/ru/3.4/cct0002";
                context.Response.ButtonText = READ_INSTRUCTION_TEXT;
                context.Response.ButtonHexColor = GREEN_COLOR_HEX_STRING;
                context.Response.IsExpectedError = true;
                return context;
            }
        }
    }
}
