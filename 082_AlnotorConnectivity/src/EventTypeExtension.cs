/*
 * Reports whether an EventType value has all bits of the ErrorProcessor flag set.
 */
using System.Runtime.InteropServices;

namespace Alnotor.Connectivity
{
    [ComVisible(false)]
    public static class EventTypeExtension
    {
        public static bool ErrorFlagSet(this EventType eventType)
        {
            return (eventType & EventType.ErrorProcessor) == EventType.ErrorProcessor;
        }
    }
}
