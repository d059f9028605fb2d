/*
 * Declares an MD5 calculation over a string sequence and a device storage file check by device ids
 * and version.
 */
using System.Collections.Generic;
namespace Alnotor.Warehouse.Services.VerificationService
{
    internal interface IVerificationService
    {
        string CalculateMD5(IEnumerable<string> data);

        bool VerifyDeviceStorageFile(IEnumerable<string> deviceIds, string version);
    }
}
