/*
 * A mutable string-keyed integer counter entry. CountPairCollection finds entries by Key, and its
 * indexer creates or updates them.
 */
using Alnotor.Collections;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Пара [key,int]
	/// </summary>
	public class CountPair
	{
		/// <summary>ctor</summary>
		public CountPair( )
		{
		}

	    private string key = "";

	    private int val;

        /// <summary>Ключ</summary>
		public string Key
		{
			get { return key; }
			set { key = value; }
		}
		/// <summary>Значение пары</summary>
		public int Value
		{
			get { return val; }
			set { val = value; }
		}
	}
}
