/*
 * Exposes an AtolOnline object to a property grid through this designer, replacing its Password
 * property with this class's own so the grid shows a masked value and writes only encrypted text
 * back to the object.
 */
using System;
using System.ComponentModel;
using Alnotor.Security;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	[System.Runtime.InteropServices.ComVisible(false)]
	class AtolOnlineDesigner : IDesigner
	{
		private readonly AtolOnline _atolOnline;

		public AtolOnlineDesigner(AtolOnline atolOnline, EnvironmentHost host)
		{
			_atolOnline = atolOnline;
		}

		#region IDesigner Members

		public object Component
		{
			get { return _atolOnline; }
		}

		public void FilterProperties(PropertyDescriptorCollectionEx properties)
		{
			// The original entry is removed first so that only the designer's Password appears in
			// the grid.
			PropertyDescriptor passwordDescriptor = properties["Password"];
			if (passwordDescriptor != null)
				properties.Remove(passwordDescriptor);

			var pd = new EnvPropertyDescriptor(null, this, "Password");
			properties.Add(pd);
		}

		#endregion IDesigner Members

		public string Password
		{
			get
			{
				// The mask length follows the stored, encrypted string, not the typed password; a
				// 24-character stored value shows 24 asterisks.
				if (_atolOnline != null && !string.IsNullOrEmpty(_atolOnline.Password))
					return new string('*', _atolOnline.Password.Length);
				else
					return string.Empty;
			}
			set
			{
				// Null or empty input clears the password; any other input is trimmed and then
				// encrypted.
				if (string.IsNullOrEmpty(value))
					_atolOnline.Password = string.Empty;
				else
					_atolOnline.Password = Encryptor.EncryptString(value.Trim(),
						"<encryption-key>");
			}
		}
	}
}
