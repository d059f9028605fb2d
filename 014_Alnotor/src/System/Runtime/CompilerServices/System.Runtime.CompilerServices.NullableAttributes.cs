/*
 * Defines the compiler's nullable metadata attributes as internal sealed types, with
 * AttributeUsage restricting their targets and allowing one per target, not inherited.
 * NullableAttribute stores its flags as a byte array.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.CompilerServices;
 
namespace System.Runtime.CompilerServices
{
  [AttributeUsage(AttributeTargets.Class | AttributeTargets.Event | AttributeTargets.Field | AttributeTargets.GenericParameter | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.ReturnValue, AllowMultiple = false, Inherited = false)]
  internal sealed partial class NullableAttribute : Attribute
  {
    public NullableAttribute(byte d)
    {
      // Wraps the single byte in a one-element array so both constructors give NullableFlags the
      // same shape.
      this.NullableFlags = new byte[1]{ d };
    }

    public NullableAttribute(byte[] d) => this.NullableFlags = d;
  }

  [AttributeUsage(AttributeTargets.Class | AttributeTargets.Delegate | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Struct, AllowMultiple = false, Inherited = false)]
  internal sealed partial class NullableContextAttribute : Attribute
  {
    public NullableContextAttribute(byte d) => this.Flag = d;
  }
}
