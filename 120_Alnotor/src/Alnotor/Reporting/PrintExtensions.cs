/*
 * Two small reporting helpers: a generic in-place swap of two variables passed by reference, and a
 * pair of print flags fixed in the constructor.
 */
using System.Printing;
using System.Windows;
using System.Windows.Xps;

namespace Alnotor.Reporting
{
    class Object_ExternalMethods
    {
        internal static void Swap<T>(ref T o1, ref T o2)
        {
            // The temporary keeps o1's value after o1 is overwritten.
            T temp = o1;
            o1 = o2;
            o2 = temp;
        }
    }
    public class AdditionalPrintOptions
    {
        public AdditionalPrintOptions(bool isLicensed, bool designPreview)
        {
            IsLicensed = isLicensed;
            DesignPreview = designPreview;
        }

        public bool IsLicensed { get; private set; }
        public bool DesignPreview { get; private set; }
    }
}
