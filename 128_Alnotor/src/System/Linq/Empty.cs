/*
 * Declares an internal class with no members in the System.Linq namespace.
 */
namespace System.Linq
{
    class Empty
    {
       
    }

}
