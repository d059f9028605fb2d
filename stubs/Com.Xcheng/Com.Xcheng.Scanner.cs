// Stand-in for the Mertech MovFast devices' scanner SDK (Com.Xcheng.Scanner, the vendor's Java library as bound for
// Xamarin; not in the repo): the callback through which the SDK reports a scan result.
namespace Com.Xcheng.Scanner
{
    public interface IScannerResult
    {
        void OnResult(string barcode);
    }
}
