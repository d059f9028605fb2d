/*
 * Packs RFID select criteria into unmanaged memory for native calls. Each criterion serializes to
 * a flat 52-byte block, and the collection writes its count followed by a 4-byte pointer to a
 * separately allocated copy of each block. Every unmanaged allocation is recorded so Dispose can
 * free it, so the returned pointer stays usable only until Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

namespace MelleVia
{
    internal class RFID_SELECT_CRITERION
    {
        public uint bank;
        public uint offset;
        public uint count;
        public byte[] mask = new byte[32];
        public uint action;
        public uint target;

        public byte[] ToByteArray()
        {
            List<byte> res = new List<byte>();
            res.AddRange(BitConverter.GetBytes(bank));
            res.AddRange(BitConverter.GetBytes(offset));
            res.AddRange(BitConverter.GetBytes(count));
            // Padding to a fixed 32 bytes keeps the block at 52 bytes (12 + 32 + 8); a mask longer
            // than 32 bytes makes Array.Copy throw.
            byte[] sized_mask = new byte[32];
            Array.Copy(mask, sized_mask, mask.Length);
            res.AddRange(sized_mask);
            res.AddRange(BitConverter.GetBytes(action));
            res.AddRange(BitConverter.GetBytes(target));
            return res.ToArray();
        }
    }

    internal class RFID_SELECT_CRITERIA : IDisposable
    {
        public uint countCriteria;
        public RFID_SELECT_CRITERION[] pCriteria;

        private List<IntPtr> _listPointers = new List<IntPtr>();

        public IntPtr ToIntPtr()
        {
            List<byte> res = new List<byte>();
            // countCriteria is written as set, not taken from the length of pCriteria.
            res.AddRange(BitConverter.GetBytes(countCriteria));
            foreach (RFID_SELECT_CRITERION item in pCriteria)
            {
                byte[] itemBytes = item.ToByteArray();
                IntPtr ptrItem = Marshal.AllocHGlobal(itemBytes.Length);
                Marshal.Copy(itemBytes, 0, ptrItem, itemBytes.Length);
                res.AddRange(BitConverter.GetBytes(ptrItem.ToInt32()));
                _listPointers.Add(ptrItem);
            }
            byte[] ret = res.ToArray();
            IntPtr function_parameter = Marshal.AllocHGlobal(res.Count);
            Marshal.Copy(ret, 0, function_parameter, ret.Length);
            _listPointers.Add(function_parameter);
            return function_parameter;
        }

        public void Dispose()
        {
            // Frees the blocks from every ToIntPtr call, including the header block.
            foreach (IntPtr item in _listPointers)
            {
                Marshal.FreeHGlobal(item);
            }
        }
    }
}
