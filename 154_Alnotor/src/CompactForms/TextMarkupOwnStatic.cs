/*
 * Abstract TextMarkupStaticBase subtype that adds only a protected parameterless constructor.
 */
using Alnotor.Drawing;

namespace Alnotor.CompactForms
{
    public abstract class TextMarkupOwnStatic : TextMarkupStaticBase
    {
        protected TextMarkupOwnStatic()
        {
        }
    }
}
