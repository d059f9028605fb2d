using System;
using System.Collections.Concurrent;
using System.Threading;

/// <summary>
/// Предоставляет механизм блокировки файлов для предотвращения одновременного доступа к файлу из нескольких потоков.
/// </summary>
/// <remarks>
/// Используйте этот класс для синхронизации доступа к ресурсам файловой системы в многопоточной среде. Блокировка реализуется через объект синхронизации, привязанный к пути файла, что обеспечивает исключительный доступ до освобождения блокировки. Для корректной работы необходимо вызывать Dispose на объекте блокировки после завершения работы с файлом, чтобы избежать взаимных блокировок.
/// </remarks>
namespace Alnotor.Warehouse.Compact.Utils
{
  public class FileLocker
  {
    /// <summary>
    /// One lock object per path, kept for the process lifetime. Paths are compared as exact
    /// strings, so two spellings of the same file get different locks.
    /// </summary>
    private static readonly ConcurrentDictionary<string, object> _locks = new ConcurrentDictionary<string, object>();

    public static IDisposable Lock(string filePath)
    {
      var lockObj = _locks.GetOrAdd(filePath, _ => new object());
      // Blocks until free; Monitor is re-entrant, so the same thread can lock a path twice, and
      // each lock must be disposed.
      Monitor.Enter(lockObj);
      return new DisposableLock(lockObj);
    }

    private class DisposableLock : IDisposable
    {
      private readonly object _lockObj;
      public DisposableLock(object lockObj) => _lockObj = lockObj;
      /// <summary>
      /// Must be disposed on the thread that took the lock, or Monitor.Exit throws.
      /// </summary>
      public void Dispose() => Monitor.Exit(_lockObj);
    }
  }
}
