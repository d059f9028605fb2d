/*
 * Sets HasInternetAccess on the response when NetworkUtils reports access, then always defers to
 * base.Handle; a false result leaves the flag as it was rather than clearing it.
 */
using Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.Utils;

namespace Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDCommonMiddlewares
{
    internal class InternetAccessCDMiddleware : CDChainResponsibilityBase
    {
        public override CDContext Handle(CDContext context)
        {
            if (NetworkUtils.GetInternetAccessState())
                context.Response.HasInternetAccess = true;

            return base.Handle(context);
        }
    }
}
