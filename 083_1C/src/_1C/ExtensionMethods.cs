/*
 * Prepares values for a COM caller and restores them afterwards. Pack leaves null, strings and
 * primitives as they are, turns enums into their names, packs arrays element by element and wraps
 * any other object in a Proxy. Unpack takes the object back out of a Proxy and rebuilds arrays.
 * ProxyEnumVariant exposes a .NET sequence as a COM enumerator.
 */
using System;

namespace _1C
{
  internal class ProxyEnumVariant : System.Runtime.InteropServices.ComTypes.IEnumVARIANT
  {
    private const int S_OK = 0;
    private const int S_FALSE = 1;
    private System.Collections.IEnumerable enumerable = null;
    private System.Collections.IEnumerator enumerator = null;
    public ProxyEnumVariant(System.Collections.IEnumerable enumerable)
    {
      this.enumerable = enumerable;
      // The enumerator is created once here, and Clone builds a new one from the same enumerable,
      // so a clone starts from the beginning rather than at the current position.
      this.enumerator = enumerable.GetEnumerator();
    }
    public System.Runtime.InteropServices.ComTypes.IEnumVARIANT Clone() { return new ProxyEnumVariant(this.enumerable); }
    public int Reset() { this.enumerator.Reset(); return S_OK; }
    /// <summary>
    /// Returns S_FALSE as soon as the sequence ends before celt items have been skipped.
    /// </summary>
    public int Skip(int celt) { while (celt > 0) { if (!enumerator.MoveNext()) return S_FALSE; celt--; } return S_OK; }
    public int Next(int celt, object[] rgVar, System.IntPtr pceltFetched)
    {
      // Only requests for exactly one element are served; any other celt, or an exhausted
      // sequence, returns S_FALSE and writes nothing.
      if (celt == 1 && enumerator.MoveNext())
      {
        rgVar[0] = enumerator.Current;
        if (pceltFetched != System.IntPtr.Zero)
          System.Runtime.InteropServices.Marshal.WriteInt32(pceltFetched, 1);
        return S_OK;
      }
      return S_FALSE;
    }
  }

  static class Proxy_ExtensionMethods
  {
    public static object Pack(this object obj)
    {
      if (obj == null) return obj;
      if (obj is string) return obj;
      // Unpack does not turn an enum name back into an enum value, so the enum is lost after a
      // round trip.
      if (obj.GetType().IsEnum) return obj.ToString();
      if (obj.GetType().IsPrimitive) return obj;
      if (obj is Array)
      {
        Array array = obj as Array;
        // Arrays of object are packed in place; typed arrays are copied into an object array.
        Array packed = array.GetType().GetElementType() == typeof(object) ? array : new object[array.Length];
        for (int i = 0; i < array.Length; i++)
          packed.SetValue(array.GetValue(i).Pack(), i);
        return packed;
      }
      return new Proxy(obj);
    }

    public static object Unpack(this object obj)
    {
      if (obj is Proxy) return (obj as Proxy).Object;
      if (obj is Array)
      {
        Array array = obj as Array;
        // The new array keeps the element type of the incoming array, so an object[] from Pack
        // stays an object[].
        var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
        for (int i = 0; i < array.Length; i++)
          newArray.SetValue(array.GetValue(i).Unpack(), i);
        return newArray;
      }
      return obj;
    }

    public static object[] Pack(this object[] objs) { return Pack(objs as object) as object[]; }
    public static object[] Unpack(this object[] objs) { return Unpack(objs as object) as object[]; }

  }
}
