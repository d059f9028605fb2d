/*
 * Supplies the sample base64 tail that CreateDemoCIS uses to build demo codes: one fixed string
 * for the Ncp group and a shorter fixed string for every other group.
 */
using Alnotor.Marcyronia.ISMP.ISMPModel;

namespace Alnotor.Connectivity.Marcyronia
{
    public static class ProductGroupExtension
    {
        public static string GetSampleCryptoTail(this ProductGroup theGroup)
        {
            if (theGroup == ProductGroup.Ncp)
            {
                return "Q8Npdq/9TVTItp9Imn6WK9/aiw8cG7op8LPwU03vLPbn+G0dZNRQQu6cDqlCYQWPtBxY+3cqJgd2caC1VuStIg==";
            }
            
            return "+G0dZNRQQu6cDqlCYQWPtBxY+3cqJgd2caC1VuStIg==";
        }
    }
}
