/*
 * Holds the ImpinjTag wrappers for tags in progress, with at most MAX_TAGS_IN_CACHE (one) at a
 * time. Add throws when the cache is full, so the entry must be removed or cleared before the next
 * tag is added.
 */
using System;
using System.Collections.Generic;
using Impinj.OctaneSdk;

namespace MelleVia
{
    public class ImpinjTagCache
    {
        private const int MAX_TAGS_IN_CACHE = 1;

        private List<ImpinjTag> _tags = new List<ImpinjTag>();

        public int Count
        {
            get { return _tags.Count; }
        }

        public ImpinjTag Add(Tag tag)
        {
            if (Count >= MAX_TAGS_IN_CACHE) throw new Exception("Временный буфер меток переполнен.");

            ImpinjTag wrapper = new ImpinjTag();
            wrapper.Tag = tag;

            _tags.Add(wrapper);

            return wrapper;
        }

        public ImpinjTag GetTag(Tag tag)
        {
            // Returns null when no wrapper holds this Tag.
            return _tags.Find((p) => p.Tag == tag);
        }

        public void Clear()
        {
            _tags.Clear();
        }

        public void RemoveTag(ImpinjTag tag)
        {
            _tags.Remove(tag);
        }
    }
}
