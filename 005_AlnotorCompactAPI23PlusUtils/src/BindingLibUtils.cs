/*
 * Exposes one static list of Java binding peer property names, such as Handle and JniPeerMembers;
 * every access returns the same mutable instance, so one caller's edits are seen by all.
 */
namespace Alnotor.Compact.API23Plus.Utils
{
    public static class BindingLibUtils
    {
        public static System.Collections.Generic.List<string> JavaPropertiesIgnoreList { get; } = new System.Collections.Generic.List<string>()
        {
            "class_ref",
            "JniPeerMembers",
            "ThresholdClass",
            "ThresholdType",
            "DeclaringClass",
            "JniIdentityHashCode",
            "PeerReference",
            "Handle",
            "Class",
            "JniManagedPeerState",
        };
    }
}
