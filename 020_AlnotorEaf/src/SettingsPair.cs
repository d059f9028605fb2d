/*
 * Persisted entity holding one string key and one string value tied to an EafUri, with public
 * access to its Uid and Delete.
 */
using System;
using System.Runtime.InteropServices;

using Alnotor.Eaf.Model;

namespace Alnotor.Eaf
{
	[Guid("D77A7E7E-987B-43f1-8A0B-F0723A7D1651")]
	public class SettingsPair: EntityObject
	{
		#region Constructors
		public SettingsPair() { }

		public SettingsPair(string key, string value, EafUri uri): base(uri)
		{
            // The constructor writes through SetPersistentRawValue, whereas the property setters
            // go through SetValue.
            SetPersistentRawValue("Key", key);
            SetPersistentRawValue("Value", value);
		}
		#endregion

		#region Properties

		public Guid Uid
		{
			get { return base.Uid; }
		}

		public string Key
		{
			get{ return (string)GetValue("Key"); }
			set{ SetValue("Key", value); }
		}

		public string Value
		{
			get{ return (string)GetValue("Value"); }
			set{ SetValue("Value", value); }
		}
		#endregion

		#region Actions

		public void Delete()
		{
			base.Delete();
		}

		#endregion
	}
}
