/*
 * A multi-part dictionary key that keeps the given values in order, compares them element by
 * element and caches an XOR of their hash codes, so keys built from the same values in the same
 * order match.
 */
using System;
using System.Linq;

namespace Alnotor.Eaf {
    class ComposedKey {
        int hashcode;
        object[] values = null;

        public ComposedKey(params object[] values) {
            this.values = values;
            this.hashcode = 0;
            // Null elements add nothing to the hash, and swapping elements keeps the hash the
            // same: (a, b) and (b, a) collide, but Equals still tells them apart.
            for (int i = 0; i < values.Length; i++)
                if (this.values[i] != null)
                    this.hashcode ^= this.values[i].GetHashCode();
        }

        public override int GetHashCode() {
            return this.hashcode;
        }

        public override bool Equals(object obj) {
            var other = obj as ComposedKey;
            if (other == null) return false;
            if (other.values.Length != this.values.Length) return false;
            for (int i = 0; i < other.values.Length; i++ )
                if (!Object.Equals(other.values[i], this.values[i]))
                    return false;
            return true;
        }

        public override string ToString() {
            string[] strings = new string[values.Length];
            for (int i = 0; i < this.values.Length; i++) {
                var val = this.values[i];
                if (val == null) strings[i] = "null";
                else {
                    // A Guid part is shown as the object found under it in the global cache, or as
                    // the raw Guid when nothing is found.
                    if (val is Guid) {
                        var p = ServerData.GetFromGlobalCache((Guid)val);
                        if (p == null) strings[i] = val.ToString();
                        else strings[i] = p.ToString();
                    }
                    else {
                        strings[i] = val.ToString();
                    }
                }
            }
            return "{" + string.Join(", ", strings) + "}";
        }
    }

}
