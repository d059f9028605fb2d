using System;

namespace MelleVia
{
  /// <summary>
  /// Base exception class, invalid syntax command exception
  /// </summary>
  public class RfidException
      : Exception
  {
    /// <summary>
    /// Root of the library's exceptions; catching it also catches RfidMemoryLockedException.
    /// </summary>
    public RfidException(string message, Exception innerException) : base(message, innerException) { }
    public RfidException(string message) : base(message) { }
  }

  /// <summary>
  /// Indicates that requested tag is locked, and can not be read/written without password
  /// </summary>
  public class RfidMemoryLockedException
      : RfidException
  {
    public RfidMemoryLockedException(string message, Exception innerException) : base(message, innerException) { }
    public RfidMemoryLockedException(string message) : base(message) { }
  }
}
