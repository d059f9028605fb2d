/*
 * Keeps a cache of RFID tag reads: a linked list holds entries in insertion order, oldest first,
 * and a dictionary finds the stored entry for an incoming tag by RfidTag equality. Put drops reads
 * that repeat within a due-time window, moves accepted reads to the list's end and adds up seen
 * counts. When the session read time is negative, it then trims entries older than an hour.
 * FetchTag and FetchTags take matching entries out of the list, and every method locks on the list
 * object.
 */
using System;
using System.Collections.Generic;



namespace MelleVia
{
  internal class RfidTagCache
  {
    private const int OldTagsRemoveTimeoutInInfiniteModeMinutes = 60;
    private LinkedList<RfidTag> event_tagsList = new LinkedList<RfidTag>();
    private Dictionary<RfidTag, RfidTag> event_tagsLookup = new Dictionary<RfidTag, RfidTag>();

    public RfidTagCache()
    {
    }

    public List<RfidTag> Put(ICollection<RfidTag> tags, int? dueTime, int sessionReadTime)
    {
      List<RfidTag> res_tagsList = new List<RfidTag>();
      lock (event_tagsList)
      {
        // Starts at MaxValue so the loop finds the earliest LastTimeSeen in the batch. If tags is
        // empty it stays MaxValue and no purge runs.
        DateTime currentTime = DateTime.MaxValue;
        foreach (RfidTag tag in tags)
        {
          if (currentTime > tag.LastTimeSeen)
          {
            currentTime = tag.LastTimeSeen;
          }

          RfidTag oldTag;
          if (event_tagsLookup.TryGetValue(tag, out oldTag))
          {
            // Without a due time, any tag already cached is ignored.
            if (!dueTime.HasValue)
            {
              continue;
            }
            // For example, with dueTime 500 and the old read at 0 ms, a new read at 400 ms is
            // skipped and one at 600 ms is accepted.
            if ((tag.LastTimeSeen - oldTag.LastTimeSeen).TotalMilliseconds <= dueTime)
            {
              continue;
            }
          }

          // Unlinking the old node keeps the list ordered by most recent acceptance, which
          // RemoveOldTags relies on.
          if (oldTag != null) event_tagsList.Remove(oldTag);
          event_tagsList.AddLast(tag);
          event_tagsLookup[tag] = tag;
          res_tagsList.Add(tag);

          if (oldTag != null) tag.SeenCount = tag.SeenCount + oldTag.SeenCount;
        }

        if (sessionReadTime < 0)
        {
          if (currentTime != DateTime.MaxValue) RemoveOldTags(currentTime);
        }
      }
      return res_tagsList;
    }

    private void RemoveOldTags(DateTime currentTime)
    {
      lock (event_tagsList)
      {
        if (event_tagsList.Count == 0) return;
        LinkedListNode<RfidTag> node = event_tagsList.First;
        while (node != null)
        {
          RfidTag val = node.Value;
          // Stops at the first entry younger than 60 minutes, since every later entry was inserted
          // after it.
          if ((currentTime - val.LastTimeSeen).TotalMinutes < OldTagsRemoveTimeoutInInfiniteModeMinutes) return;
          LinkedListNode<RfidTag> tmp = node;
          node = node.Next;
          event_tagsList.Remove(tmp);
          if (event_tagsLookup.ContainsKey(val)) event_tagsLookup.Remove(val);
        }
      }
    }

    public RfidTag FetchTag(string tagid, string commandId)
    {
      if (tagid == null)
        return null;

      lock (event_tagsList)
      {
        if (event_tagsList.Count == 0)
        {
          return null;
        }

        LinkedListNode<RfidTag> node = event_tagsList.First;
        while (node != null)
        {
          RfidTag val = node.Value;
          // A null commandId matches any command. The tag id is compared case-insensitively, and
          // only the first match is removed.
          if (commandId == null || (val.Command != null && commandId.Equals(val.Command.Id)))
            if (tagid.Equals(val.TagId, StringComparison.InvariantCultureIgnoreCase))
            {
              event_tagsList.Remove(node);
              return val;
            }

          LinkedListNode<RfidTag> tmp = node.Next;
          node = tmp;
        }
      }

      return null;
    }

    public RfidTag[] FetchTags(string commandId)
    {
      List<RfidTag> res = new List<RfidTag>();

      lock (event_tagsList)
      {
        if (event_tagsList.Count == 0)
        {
          // Returns null for an empty cache but an empty array when nothing matches.
          return null;
        }

        LinkedListNode<RfidTag> node = event_tagsList.First;
        while (node != null)
        {
          RfidTag val = node.Value;
          if (commandId == null || (val.Command != null && commandId.Equals(val.Command.Id)))
          {
            LinkedListNode<RfidTag> tmp = node;
            node = node.Next;
            event_tagsList.Remove(tmp);
            res.Add(val);
          }
          else node = node.Next;

        }
      }

      return res.ToArray();
    }

    public void Clear()
    {
      lock (event_tagsList)
      {
        event_tagsLookup.Clear();
        event_tagsList.Clear();
      }
    }
  }
}
