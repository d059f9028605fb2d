/*
 * Plain record pairing a string key with a block time and a quantity, all public fields filled by
 * its one constructor.
 */
using System;
using System.Xml.Serialization;
using Alnotor.DataCollection.Xml;


namespace Alnotor.Warehouse
{
    public class DocumentBlockingObject
    {        
        public string Key;
        public DateTime BlockTime;
        public int Quantity;

        public DocumentBlockingObject(string key, DateTime time, int quantity)
        {
            Key = key;
            BlockTime = time;
            Quantity = quantity;
        }
    }
}
