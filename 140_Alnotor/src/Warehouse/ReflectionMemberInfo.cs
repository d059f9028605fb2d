/*
 * Pairs a member name with one alias for that member.
 */
namespace Alnotor.Warehouse
{
    public class ReflectionMemberInfo
    {
        public ReflectionMemberInfo()
        {
        }

        public string Name { get; set; }

        public string Alias { get; set; }
    }
}
