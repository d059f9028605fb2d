/*
 * Passes the alias text through the statically imported Translate before handing it to the base
 * attribute.
 */
using static MultiLang.TR;
namespace MultiLang
{
    internal class ml_ReflectionAliasAttribute : Alnotor.Reflect.ReflectionAliasAttribute
    {
        /// <summary>
        /// Only the string Translate returns reaches the base constructor.
        /// </summary>
        public ml_ReflectionAliasAttribute(string StringID, string Text)
            : base(Translate(StringID, Text))
        {
        }
    }
}
