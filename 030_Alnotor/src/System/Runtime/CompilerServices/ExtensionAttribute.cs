namespace System.Runtime.CompilerServices
{
    using System;


    /// <summary>
    /// Marks extension methods so the compiler can use them on older frameworks.
    /// </summary>
    public class ExtensionAttribute : Attribute
    {
        /// <summary>
        /// The compiler applies this attribute without arguments, so keep this constructor.
        /// </summary>
        public ExtensionAttribute()
        {
        }
    }
}
