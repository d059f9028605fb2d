/*
 * Keeps a numbering policy as a persisted entity: each property reads or writes a named value
 * through the EntityObject base, and ReservedNumbers exposes its list of Number entries. The
 * constructor seeds an empty prefix and postfix, seven digits and a last real number of 0, so the
 * getters' casts find values on a new object.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
using Alnotor.Eaf;

namespace Alnotor.StockTaking
{
	[Guid("35F80241-EECC-4b5f-9D91-7A09AFAFFA9C")]
	public partial class NumerationPolicy : Alnotor.Eaf.EntityObject,INumerationPolicy
	{
		
		
		
		public NumerationPolicy() : base() {
			this.SetPersistentRawValue("Prefix", "");
			this.SetPersistentRawValue("Postfix", "");
			// Boxed as a byte because the getter unboxes to byte, which would throw on a boxed
			// int.
			this.SetPersistentRawValue("DigitsCount", ((byte)(7)));
			this.SetPersistentRawValue("LastRealNumber", ((int)(0)));
		}
		
		public System.Guid Uid {
			get {
				return base.Uid;
			}
		}
		
		public string Prefix {
			get {
				return ((string)(this.GetValue("Prefix")));
			}
			set {
				this.SetValue("Prefix", value);
			}
		}
		
		public string Postfix {
			get {
				return ((string)(this.GetValue("Postfix")));
			}
			set {
				this.SetValue("Postfix", value);
			}
		}
		
		public byte DigitsCount {
			get {
				return ((byte)(this.GetValue("DigitsCount")));
			}
			set {
				this.SetValue("DigitsCount", value);
			}
		}
		
		public System.Guid ParentUid {
			get {
				return base.GetGuidValue("ParentUid");
			}
			set {
				this.SetValue("ParentUid", value);
			}
		}
		
		public int LastRealNumber {
			get {
				return ((int)(this.GetValue("LastRealNumber")));
			}
			set {
				this.SetValue("LastRealNumber", value);
			}
		}
		
		public Alnotor.Eaf.EntryList<NumerationPolicy, Number> ReservedNumbers {
			get {
				return base.GetEntryList<NumerationPolicy, Number>();
			}
		}
		
		
	}
}
