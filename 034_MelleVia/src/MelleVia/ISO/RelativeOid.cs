/*
 * Keeps a process-wide registry of relative OIDs, grouped by root OID and then by number. Every
 * constructor call adds the new instance to AllOids, and GetOid looks instances up by root and
 * number. The static constructor reads a member of the ISO 28560 OID set and a member of the ANSI
 * set. That runs their static field initializers, so those OIDs are registered before the first
 * lookup. Decode and encode handlers are optional and are null for entries made through the public
 * constructor.
 */
using System.Collections.Generic;

namespace MelleVia.ISO
{
	/// <summary>
	/// Represents a relative OID (can be extended by a global OID usong the <see cref="RootOid"/> field)
	/// </summary>
	public class RelativeOid
	{
		static RelativeOid()
		{
			// Make sure static ctor of RelativeOids is called
			RelativeOid temp = RelativeOids.ISO28560.PrimaryItemIdentifier;
			temp = MelleVia.ANSI.RelativeOids.AnsiMH1082.FixedAsset;
		}

		internal RelativeOid(RootOid rootOid, int oid, string name, string displayName, MemoryBank.BinaryCoding.CustomDecodeHandler decodeHandler, MemoryBank.BinaryCoding.CustomEncodeHandler encodeHandler, bool shouldBeLocked)
		{
			this.RootOid = rootOid;
			this.Oid = oid;
			this.Name = name;
			this.DisplayName = displayName;
			this.decodeHandler = decodeHandler;
			this.encodeHandler = encodeHandler;
			this.Lock = shouldBeLocked;
			// Locking on the type serializes writes to the shared dictionary, since construction
			// can run from different static initializers.
			lock (typeof(RelativeOid))
			{
				Dictionary<int, RelativeOid> items;
				if (!AllOids.TryGetValue(rootOid, out items))
				{
					items = new Dictionary<int, RelativeOid>();
					AllOids[rootOid] = items;
				}
				// A second OID with the same root and number replaces the earlier one.
				items[oid] = this;
			}
		}

		public RelativeOid(RootOid rootOid, int oid, string name, string displayName)
			: this(rootOid, oid, name, displayName, null, null, false)
		{
		}

		private static readonly Dictionary<RootOid, Dictionary<int, RelativeOid>> AllOids = new Dictionary<RootOid, Dictionary<int, RelativeOid>>();
		private MemoryBank.BinaryCoding.CustomDecodeHandler decodeHandler;
		private MemoryBank.BinaryCoding.CustomEncodeHandler encodeHandler;

		/// <summary>
		/// Returns null when either the root or the number has not been registered.
		/// </summary>
		public static RelativeOid GetOid(RootOid standard, int oidValue)
		{
			Dictionary<int, RelativeOid> items;
			if (!AllOids.TryGetValue(standard, out items))
				return null;

			RelativeOid result;
			if (items.TryGetValue(oidValue, out result))
				return result;

			return null;
		}

		public RootOid RootOid { get; private set; }

		public int Oid { get; private set; }

		public string Name { get; private set; }

		public string DisplayName { get; private set; }

		public bool Lock { get; private set; }

		internal MemoryBank.BinaryCoding.CustomDecodeHandler DecodeHandler
		{
			get { return this.decodeHandler; }
		}

		internal MemoryBank.BinaryCoding.CustomEncodeHandler EncodeHandler
		{
			get { return this.encodeHandler; }
		}

		public override string ToString()
		{
			// For the Title OID this gives "[" + root + ", Title (17)]".
			return string.Concat(new object[] { "[", RootOid, ", ", DisplayName, " (", Oid, ")]" });
		}
	}

}
