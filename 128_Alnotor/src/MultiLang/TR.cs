/*
 * Translate ignores StringID and returns LR.Get applied to Text.
 */
using Alnotor;

namespace MultiLang
{
    public static class TR
    {
        public static string Translate(object StringID, string Text)
        {
            return LR.Get(Text);
        }
    }
}
