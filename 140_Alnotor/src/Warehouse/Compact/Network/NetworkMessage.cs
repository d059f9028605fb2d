/*
 * Defines the binary frame exchanged over each connection and converts messages to and from it. A
 * frame holds a 4-byte command, a 16-byte Guid, 4-byte flags and a 4-byte parameter block length.
 * Each parameter follows as a 4-byte length and its DataExchanging string in UTF-16.
 * SaveToBytesArray writes this layout and Create reads it back from a receive buffer, returning
 * null for an incomplete frame so the caller can wait for more bytes. The static constructor
 * registers type names with the serializer before any message is built, and ConnectEventArgs
 * carries the endpoints passed to connect handlers.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Runtime.Serialization;

using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse.Compact.Network
{
  public class NetworkMessage
  {
    MessageCommand _command;
    Guid _id;
    uint _dwFlags;
    object[] _objParams;

    #region Properties

    public MessageCommand Command
    {
      get { return _command; }
      set { _command = value; }
    }

    public Guid Id
    {
      get { return _id; }
      set { _id = value; }
    }

    public uint Flags
    {
      get { return _dwFlags; }
      set { _dwFlags = value; }
    }

    public object[] Params
    {
      get { return _objParams; }
      set { _objParams = value; }
    }

    #endregion

    /// <summary>
    /// Registers each type under a fixed name with the serializer and adds an alias from that name
    /// to the type's full name.
    /// </summary>
    static NetworkMessage()
    {
      DataExchanging.Serializer.TypeProvider.Add(typeof(Tools.Debugger.ObjectType), "Alnotor.Warehouse.Design.Debugger.ObjectType");
      DataExchanging.Serializer.TypeProvider.Add(typeof(DocumentLines), "Alnotor.Warehouse.DocumentLines");
      DataExchanging.Serializer.TypeProvider.Add(typeof(CombineType), "Alnotor.Warehouse.CombineType");
      DataExchanging.Serializer.TypeProvider.Add(typeof(StorageType), "Alnotor.Warehouse.StorageType");
      DataExchanging.Serializer.TypeProvider.Add(typeof(UseOnlyDocumentProducts), "Alnotor.Warehouse.UseOnlyDocumentProducts");
      DataExchanging.Serializer.TypeProvider.Add(typeof(Processing.FieldEditType), "Alnotor.Warehouse.FieldEditType");
      DataExchanging.Serializer.TypeProvider.Add(typeof(Alnotor.CompactForms.SymbolSizeType), "Alnotor.Warehouse.SymbolSizeType");
      DataExchanging.Serializer.TypeProvider.Add(typeof(Alnotor.Barcoding.Ean128AI), "Alnotor.Warehouse.Ean128AI");
      DataExchanging.Serializer.TypeProvider.Add(typeof(Alnotor.CompactForms.LengthUnits), "Alnotor.Warehouse.LengthUnits");
      
      ObjectExchange.AddAlias("Alnotor.Warehouse.Design.Debugger+ObjectType", typeof(Tools.Debugger.ObjectType).FullName);
      ObjectExchange.AddAlias("Alnotor.Warehouse.DocumentLines", typeof(DocumentLines).FullName);
      ObjectExchange.AddAlias("Alnotor.Warehouse.CombineType", typeof(CombineType).FullName);
      ObjectExchange.AddAlias("Alnotor.Warehouse.StorageType", typeof(StorageType).FullName);
      ObjectExchange.AddAlias("Alnotor.Warehouse.UseOnlyDocumentProducts", typeof(UseOnlyDocumentProducts).FullName);
      ObjectExchange.AddAlias("Alnotor.Warehouse.FieldEditType", typeof(Processing.FieldEditType).FullName);
      ObjectExchange.AddAlias("Alnotor.Warehouse.SymbolSizeType", typeof(Alnotor.CompactForms.SymbolSizeType).FullName);
      ObjectExchange.AddAlias("Alnotor.Warehouse.Ean128AI", typeof(Alnotor.Barcoding.Ean128AI).FullName);
      ObjectExchange.AddAlias("Alnotor.Warehouse.LengthUnits", typeof(Alnotor.CompactForms.LengthUnits).FullName);
    }

    public NetworkMessage()
    {}

    public NetworkMessage(MessageCommand msgCmd, Guid msgId, object[] objParams)
    {
      Command = msgCmd;
      Id = msgId;
      Params = objParams;
    }

    /// <summary>
    /// Gives the message a fresh Guid; replies use the three-argument constructor so they keep the
    /// request's Id.
    /// </summary>
    public NetworkMessage(MessageCommand msgCmd, object[] objParams)
    {
      Command = msgCmd;
      Id = Guid.NewGuid();
      Params = objParams;
    }

    /// <summary>
    /// Splits the UTF-16 text at each '\0' and loads every piece as a parameter; text after the
    /// last '\0' is dropped, so "A\0B\0C" yields only A and B.
    /// </summary>
    public NetworkMessage(MessageCommand msgCmd, byte[] bParams, int nIndex, int nLength)
    {
      Command = msgCmd;
      Id = Guid.NewGuid();

      string strDecompressed = Encoding.Unicode.GetString(bParams, nIndex, nLength);
      int nParamIndex = 0;
      var lstResult = new List<object>();

      int nNullParam = strDecompressed.IndexOf('\0');
      while (nNullParam != -1)
      {
        string strParamSerialized = strDecompressed.Substring(nParamIndex, nNullParam - nParamIndex);
        object objParam = DataExchanging.LoadObjectFromString(strParamSerialized);
        lstResult.Add(objParam);

        nParamIndex = nNullParam + 1;
        nNullParam = strDecompressed.IndexOf('\0', nParamIndex);
      }
      Params = lstResult.ToArray();
    }

    /// <summary>
    /// On success nIndex ends just past the frame. When the frame is incomplete, nIndex is put back
    /// at its start and null is returned. Malformed data, such as a negative length or a parameter
    /// running past its block, throws inside; the exception is logged, and the call also returns
    /// null with nIndex restored.
    /// </summary>
    public static NetworkMessage Create(byte[] bBuffer, int nBufferSize, ref int nIndex)
    {
      int nStartIndex = nIndex;
      try
      {
        var msg = new NetworkMessage();

        if (nBufferSize > bBuffer.Length)
          nBufferSize = bBuffer.Length;

        // 28 bytes is the fixed header: command, Guid, flags and parameter block length.
        if (nIndex < 0 || nBufferSize - nIndex < 4 + 16 + 4 + 4)
        {
          nIndex = nStartIndex;
          return null;
        }

        //Info
        msg.Command = (MessageCommand)BitConverter.ToInt32(bBuffer, nIndex);
        nIndex = nIndex + 4;

        byte[] bId = new byte[16];
        Array.Copy(bBuffer, nIndex, bId, 0, bId.Length);
        nIndex = nIndex + bId.Length;
        msg.Id = new Guid(bId);

        msg.Flags = BitConverter.ToUInt32(bBuffer, nIndex);
        nIndex = nIndex + 4;

        //Params
        int nParamBlockLength = BitConverter.ToInt32(bBuffer, nIndex);
        nIndex = nIndex + 4;

        if (nParamBlockLength < 0)
          throw new InvalidOperationException("Network: invalid parameter block length " + nParamBlockLength);

        // The whole parameter block has not arrived yet; the caller keeps the bytes and reads
        // more.
        if (nBufferSize - nIndex < nParamBlockLength)
        {
          nIndex = nStartIndex;
          return null;
        }

        var lstParams = new List<object>();

        int nParamBlockEnd = nIndex + nParamBlockLength;
        while (nIndex < nParamBlockEnd)
        {
          // Each parameter needs at least its 4-byte length prefix inside the block.
          if (nParamBlockEnd - nIndex < 4)
            throw new InvalidOperationException("Network: truncated parameter block");

          int nParamLength = BitConverter.ToInt32(bBuffer, nIndex);
          nIndex = nIndex + 4;

          if (nParamLength < 0 || nParamLength > nParamBlockEnd - nIndex)
            throw new InvalidOperationException("Network: invalid parameter length " + nParamLength);

          var bTmpParam = new byte[nParamLength];
          Array.Copy(bBuffer, nIndex, bTmpParam, 0, bTmpParam.Length);
          nIndex = nIndex + nParamLength;

          string strParam = Encoding.Unicode.GetString(bTmpParam, 0, bTmpParam.Length);

          object objParam;

          try
          {
              objParam = DataExchanging.LoadObjectFromString(strParam);
          }
          catch (SerializationException ex)
          {
              objParam = ex.Message;
          }

          lstParams.Add(objParam);
        }
        msg.Params = lstParams.ToArray();

        return msg;
      }
      catch (Exception ex)
      {
        Log.Write(ex);
        nIndex = nStartIndex;
        return null;
      }
    }

    /// <summary>
    /// Example: one parameter serializing to 3 characters gives 6 UTF-16 bytes, a block of 4+6 = 10
    /// bytes and a 38-byte frame. Params must be non-null. The command is written as a uint and
    /// read back as an Int32 from the same four bytes.
    /// </summary>
    public byte[] SaveToBytesArray()
    {
      var lstResult = new List<byte>();

      //Info
      lstResult.AddRange(BitConverter.GetBytes((uint)Command));
      lstResult.AddRange(Id.ToByteArray());
      lstResult.AddRange(BitConverter.GetBytes(Flags));

      //Params
      var lstParams = new List<byte>();
      foreach (object objParam in Params)
      {
        string strParam = DataExchanging.SaveObjectToString(objParam);
        byte[] bParam = System.Text.Encoding.Unicode.GetBytes(strParam);
        lstParams.AddRange(BitConverter.GetBytes(bParam.Length));
        lstParams.AddRange(bParam);
      }

      // The block length includes each parameter's length prefix, which matches how Create walks
      // the block.
      lstResult.AddRange(BitConverter.GetBytes(lstParams.Count));
      lstResult.AddRange(lstParams);

      return lstResult.ToArray();
    }
  }

  /// <summary>
  /// The typed properties cast the stored endpoints and throw InvalidCastException when these are
  /// not IPEndPoint instances.
  /// </summary>
  public class ConnectEventArgs : EventArgs
  {
    public EndPoint LocalEndPoint;
    public EndPoint RemoteEndPoint;

    public System.Net.IPEndPoint LocalIPEndPoint
    {
      get { return (System.Net.IPEndPoint)LocalEndPoint; }
    }

    public System.Net.IPEndPoint RemoteIPEndPoint
    {
      get { return (System.Net.IPEndPoint)RemoteEndPoint; }
    }

    public ConnectEventArgs()
    { }

    public ConnectEventArgs(EndPoint localEndPoint, EndPoint remoteEndPoint)
    {
      LocalEndPoint = localEndPoint;
      RemoteEndPoint = remoteEndPoint;
    }
  }
}
