/*
 * Holds a key, the time it was blocked and a quantity, all as public fields set by the
 * constructor.
 */
using System;
using System.Web;
using Alnotor.Collections;

namespace Alnotor.Warehouse
{
	internal class DocumentBlockingObject
	{
		public string Key;
		public DateTime BlockTime;
		public int Quantity;

		public DocumentBlockingObject(string key, DateTime time, int quantity)
		{
			this.Key = key;
			this.BlockTime = time;
			this.Quantity = quantity;
		}
	}
}
