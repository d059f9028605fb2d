/*
 * Describes one relative OID data element of an ISO standard. It keeps a process-wide registry of
 * all constructed descriptors, keyed first by standard and then by OID number. GetOid can then map
 * a number read from a tag back to its descriptor, with its name, lock flag and optional decode
 * and encode delegates.
 */
using System.Collections.Generic;
using Alnotor;

namespace Alnotor.ISO
{
	public class RelativeOid
	{
		private static Dictionary<IsoStandard, Dictionary<int, RelativeOid>> allOids = new Dictionary<IsoStandard, Dictionary<int, RelativeOid>>();
		private MemoryBank.BinaryCoding.CustomDecodeHandler decodeHandler;
		private MemoryBank.BinaryCoding.CustomEncodeHandler encodeHandler;

		/// <summary>
		/// Reading any ISO28560 member forces that nested class to initialise, which constructs and
		/// registers its descriptors here. GetOid then finds them even before other code touches
		/// RelativeOids.
		/// </summary>
		static RelativeOid()
		{
			// вызываем любой метод класса, чтобы затригерить статический констрктор
			RelativeOid oid = RelativeOids.ISO28560.PrimaryItemIdentifier;
		}

		public RelativeOid(IsoStandard standard, int oid, string name, string displayName)
			: this(standard, oid, name, displayName, null, null, false)
		{
		}

		public RelativeOid(IsoStandard standard, int oid, string name, string displayName,
			MemoryBank.BinaryCoding.CustomDecodeHandler decodeHandler,
			MemoryBank.BinaryCoding.CustomEncodeHandler encodeHandler,
			bool shouldBeLocked)
		{
			Standard = standard;
			Oid = oid;
			Name = name;
			DisplayName = displayName;

			this.decodeHandler = decodeHandler;
			this.encodeHandler = encodeHandler;
			Lock = shouldBeLocked;

			lock (typeof(RelativeOid))
			{
				Dictionary<int, RelativeOid> dict;
				if (!allOids.TryGetValue(standard, out dict))
				{
					dict = new Dictionary<int, RelativeOid>();
					allOids[standard] = dict;
				}

				// A second descriptor with the same standard and number replaces the first.
				dict[oid] = this;
			}
		}

		/// <summary>
		/// Returns null both for an unknown standard and for an unknown number within it.
		/// </summary>
		public static RelativeOid GetOid(IsoStandard standard, int oidValue)
		{
			Dictionary<int, RelativeOid> dict;
			if (!allOids.TryGetValue(standard, out dict))
				return null;

			RelativeOid oid;
			if (dict.TryGetValue(oidValue, out oid))
				return oid;

			return null;
		}

		public IsoStandard Standard {
			get;
			private set;
		}

		public int Oid {
			get;
			private set;
		}

		public string Name {
			get;
			private set;
		}

		public string DisplayName {
			get;
			private set;
		}

		public bool Lock {
			get;
			private set;
		}

		internal MemoryBank.BinaryCoding.CustomDecodeHandler DecodeHandler {
			get {
				return this.decodeHandler;
			}
		}

		internal MemoryBank.BinaryCoding.CustomEncodeHandler EncodeHandler {
			get {
				return this.encodeHandler;
			}
		}

		public override string ToString()
		{
			return '[' + Standard.ToString() + ", " + DisplayName + " (" + Oid.ToString() + ")]";
		}
	}
}
