using System;

namespace System.Runtime.CompilerServices
{
  /// <summary>
  /// Marks method arguments.
  /// </summary>
  internal class ExtensionAttribute : Attribute
  {
    /// <summary>
    /// Declared here so extension methods compile against a framework that lacks this attribute.
    /// </summary>
    public ExtensionAttribute()
      : base()
    {
    }
  }
}
