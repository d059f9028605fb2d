namespace Alnotor.Core.Properties
{
    // The ThrowHelper exception texts (its resource table is in no part), in their plainest form: the format strings
    // that ThrowHelper fills with the compared value.
    internal static class Resources
    {
        internal static string ThrowHelper_Argument_NotNullOrEmpty_ExceptionText { get { return "The value must not be null or empty."; } }
        internal static string ThrowHelper_Argument_NotNullOrEmptyT_ExceptionText { get { return "The collection must not be null or empty."; } }
        internal static string ThrowHelper_ArgumentOutOfRange_Equal_ExceptionText { get { return "The value must be equal to {0}."; } }
        internal static string ThrowHelper_ArgumentOutOfRange_NotEqual_ExceptionText { get { return "The value must not be equal to {0}."; } }
        internal static string ThrowHelper_ArgumentOutOfRange_Greater_ExceptionText { get { return "The value must be greater than {0}."; } }
        internal static string ThrowHelper_ArgumentOutOfRange_GreaterOrEquals_ExceptionText { get { return "The value must be greater than or equal to {0}."; } }
        internal static string ThrowHelper_ArgumentOutOfRange_Less_ExceptionText { get { return "The value must be less than {0}."; } }
        internal static string ThrowHelper_ArgumentOutOfRange_LessOrEquals_ExceptionText { get { return "The value must be less than or equal to {0}."; } }
    }
}
