/*
 * Hands out numbers per numbering owner (a Guid) through a NumerationPolicy entity loaded from
 * ServerData, creating and committing a policy if none exists. ReserveNumbers reserves a block in
 * the policy and caches the interval here. ReserveNumber then serves numbers from that cached
 * block before it asks the policy again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alnotor.Eaf;

namespace Alnotor.StockTaking
{
  public static class NumerationManager
  {
    private static Dictionary<Guid, int> typeToCurIntervalPos = new Dictionary<Guid, int>();
    private static Dictionary<Guid, int> typeToLastIntervalPos = new Dictionary<Guid, int>();

    /// <summary>
    /// Example: after ReserveNumbers(uid, 3) returns a block starting at 10, the calls return 10,
    /// 11 and 12. The cache entry is removed after 12, so the next call reserves through the
    /// policy.
    /// </summary>
    public static int ReserveNumber(Guid uid)
    {
      if (typeToCurIntervalPos.ContainsKey(uid))
      {
        int cur = typeToCurIntervalPos[uid];
        int last = typeToLastIntervalPos[uid];
        if (cur == last)
        {
          typeToCurIntervalPos.Remove(uid);
          typeToLastIntervalPos.Remove(uid);
        }
        else
          typeToCurIntervalPos[uid] = cur + 1;

        return cur;
      }

      NumerationPolicy np = GetFreshPolitics(uid);
      return np.ReserveNumber();
    }

    public static bool ReserveNumbers(Guid uid, int count)
    {
      // Refuses a second block while one is still being handed out for the same owner.
      if (typeToLastIntervalPos.ContainsKey(uid))
        return false;

      NumerationPolicy np = GetFreshPolitics(uid);
      int firstPos = np.ReserveNumbers(count);
      typeToCurIntervalPos[uid] = firstPos;
      typeToLastIntervalPos[uid] = firstPos + count - 1;

      return true;
    }

    public static void ReleaseNumber(Guid uid, int number)
    {
      NumerationPolicy np = GetFreshPolitics(uid);
      np.ReleaseNumber(number);
    }

    public static void CommitNumber(Guid uid, int number)
    {
      NumerationPolicy np = GetFreshPolitics(uid);
      np.CommitNumber(number);
    }

    public static string FormatNumber(Guid uid, int number)
    {
      NumerationPolicy np = GetFreshPolitics(uid);
      return np.FormatNumber(number);
    }

    /// <summary>
    /// Queries the stored policies on every call instead of caching them, so each operation works
    /// on the current data.
    /// </summary>
    private static NumerationPolicy GetFreshPolitics(Guid uid)
    {
      NumerationPolicy np = ServerData.ObjectSet<NumerationPolicy>().Cast<NumerationPolicy>().Where(n => n.ParentUid == uid).FirstOrDefault();
      if (np == null)
        np = CreateNumerationPolitics(uid);

      return np;
    }

    private static NumerationPolicy CreateNumerationPolitics(Guid uid)
    {
      NumerationPolicy np = new NumerationPolicy()
      {
        ParentUid = uid,
      };
      np.Commit();

      return np;
    }
  }
}
