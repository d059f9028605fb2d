/*
 * Enumerates three hiding choices, node, tree and none, numbered 0 to 2.
 */
namespace MultiLanguageMarkup
{
    public enum HideOption
    {
        node,
        tree,
        none
    }
}
