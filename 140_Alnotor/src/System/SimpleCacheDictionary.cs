/*
 * Keeps a bounded string-to-string cache that evicts in insertion order. Add records each new key
 * in a queue beside the dictionary, and when the dictionary is full it removes the oldest keys in
 * one batch before inserting. Reads use TryGet or the indexer under the same lock.
 */
using System;
using System.Collections.Generic;

namespace System
{
  public class SimpleCacheDictionary
  {
    /// <summary>
    /// Static, so every instance serializes on one shared lock.
    /// </summary>
    private static readonly object _lock = new Object();

    private const int MinCapacity = 100;
    private readonly Dictionary<string, string> _dictionary;
    private readonly Queue<string> _keys;
    private readonly int _capacity;

    public SimpleCacheDictionary(int capacity)
    {
      // Capacities below 100 are raised to 100, so 20 becomes 100.
      _capacity = capacity < MinCapacity ? MinCapacity : capacity;
      _keys = new Queue<string>(_capacity);
      _dictionary = new Dictionary<string, string>(_capacity);
    }

    public void Add(string key, string value)
    {
      lock (_lock)
      {
        // With capacity 150, reaching 150 entries drops the 100 oldest keys, leaving 50.
        if (_dictionary.Count == _capacity)
        {
          // drop 100 items per overflow operation
          // without checks (performance)

          for (int i = 0; i < MinCapacity; i++)
          {
            try
            {
              // no need to check queue overflow - it always contains the same number of records as dictionary
              // no need for locks - operation under global locker
              var deletedKey = _keys.Dequeue();

              if (!String.IsNullOrEmpty(deletedKey))
              {
                _dictionary.Remove(deletedKey);
              }
            }
            catch
            {
            }
          }
        }
        // An existing key keeps its old value and its queue position.
        if (!_dictionary.ContainsKey(key))
        {
          try
          {
            _dictionary.Add(key, value);
            _keys.Enqueue(key);
          }
          catch
          {
          }
        }
      }
    }

    public bool TryGet(string key, out string result)
    {
      bool tryGet;
      lock (_lock)
      {
        tryGet = _dictionary.TryGetValue(key, out result);
      }
      return tryGet;
    }

    public string this[string key]
    {
      get
      {
        string result;
        lock (_lock)
        {
          // A missing key throws KeyNotFoundException.
          result = _dictionary[key];
        }
        return result;
      }
    }
  }
}
