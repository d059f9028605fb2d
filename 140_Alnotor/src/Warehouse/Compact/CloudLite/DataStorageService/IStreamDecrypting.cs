/*
 * Contract that turns an input stream into a result stream and reports a buffer size; one overload
 * also takes extra named values.
 */
using System.Collections.Generic;
using System.IO;


namespace Alnotor.Warehouse.Compact.CloudLite.DataStorageService
{
  public interface IStreamDecrypting
  {
    Stream ProcessDecryptZipStream(Stream inputStream, out int bufferSize, Dictionary<string, object> additionalInfo);
    Stream ProcessDecryptZipStream(Stream inputStream, out int bufferSize);
  }
}
