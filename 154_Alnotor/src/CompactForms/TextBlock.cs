namespace Alnotor.CompactForms
{
    /// <summary>
    /// A block of marked-up text that the client builds from templates (TextBlockCollection holds
    /// them). Written from the model's callers, which only turn it into its text (SQLiteHybridMath);
    /// the client's members (Parse, Empty, the markup) are not written yet.
    /// </summary>
    public class TextBlock
    {
    }
}
