/*
 * Pairs one SOAP argument element's name with its inner text, as SoapRequest extracts them. The
 * value stays a string until HttpCallContext converts it to the matching parameter type.
 */
using System;

namespace Alnotor.DataCollection.Remoting
{
	/// <summary>
	/// Provides basic properties of an Simple Object Access Protocol argument.
	/// </summary>
	public struct SoapArgument
	{

		private string name;
		private string value;

		public SoapArgument(string name, string value)
		{
			this.name = name;
			this.value = value;
		}

		/// <summary>
		/// Gets the name of argument.
		/// </summary>
		public string Name
		{
			get { return name; }
		}

		/// <summary>
		/// Gets the (string) value of argument.
		/// </summary>
		public string Value
		{
			get { return value; }
		}

	}

}
