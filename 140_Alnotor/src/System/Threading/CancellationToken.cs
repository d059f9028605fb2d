/*
 * Implements cancellation as a shared flag object: a source creates one token, and Cancel sets
 * that token's flag, which any code holding the same token reference then reads.
 */
using System;
using System.Threading;

namespace System.Threading
{
  public class CancellationTokenSource : IDisposable
  {
    public CancellationTokenSource()
    {
      Token = new CancellationToken();
    }

    public CancellationToken Token
    {
      get;
      private set;
    }

    public void Cancel()
    {
      // Because the token is a class, this change is seen through every reference obtained from
      // Token.
      Token.IsCancellationRequested = true;
    }

    public void Dispose()
    {

    }
  }

  public class CancellationToken
  {
    public CancellationToken()
    {

    }

    public bool IsCancellationRequested
    {
      get;
      internal set;
    }

    public static CancellationToken None
    {
      get
      {
        return none;
      }
    }

    /// <summary>
    /// Shared instance behind None; it has no owning source, so no Cancel call sets it.
    /// </summary>
    public static CancellationToken none = new CancellationToken();
  }
}
