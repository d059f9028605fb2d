// Stand-in for the GRreader SDK's command plans and their builder DataConvert (see UHFreader.cs): a select plan picks
// tags by the data at a bit address of a bank, a read plan names a bank, a word address and a word count, a write
// plan a bank, a word address and the data.
using System;
using System.Linq;

namespace GRreader
{
    public class SelectPlan
    {
        public byte Bank;
        public int BitAddress;
        public byte[] Data;
    }

    public class ReadPlan
    {
        public byte Bank;
        public int WordAddress;
        public int WordCount;
    }

    public class WritePlan
    {
        public byte Bank;
        public int WordAddress;
        public byte[] Data;
    }

    public static class DataConvert
    {
        /// <summary>Selects by EPC: the data from bit 32 of the EPC bank, past the CRC and PC.</summary>
        public static SelectPlan SelectPlanBuild(byte[] epc)
        {
            return new SelectPlan { Bank = 1, BitAddress = 32, Data = epc };
        }

        public static SelectPlan SelectPlanBuild(string epcHex)
        {
            return SelectPlanBuild(HexStringToByte(epcHex));
        }

        public static SelectPlan SelectPlanBuild(byte bank, byte[] address, byte length, byte[] data)
        {
            return new SelectPlan { Bank = bank, BitAddress = AddressValue(address), Data = data };
        }

        public static ReadPlan ReadPlanBuild(byte bank, byte[] address, int wordCount)
        {
            return new ReadPlan { Bank = bank, WordAddress = AddressValue(address), WordCount = wordCount };
        }

        public static WritePlan WritePlanBuild(byte bank, byte[] address, byte[] data)
        {
            return new WritePlan { Bank = bank, WordAddress = AddressValue(address), Data = data };
        }

        public static WritePlan WritePlanBuild(byte bank, byte[] address, byte length, byte[] data)
        {
            return WritePlanBuild(bank, address, data.Take(length).ToArray());
        }

        /// <summary>An address as the reader takes it: four bytes, high first.</summary>
        public static byte[] AddressBuild(int address)
        {
            return new[] { (byte)(address >> 24), (byte)(address >> 16), (byte)(address >> 8), (byte)address };
        }

        public static byte[] PasswordBuild(int password)
        {
            return AddressBuild(password);
        }

        public static byte[] HexStringToByte(string hex)
        {
            hex = (hex ?? "").Replace(" ", "");
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
        }

        private static int AddressValue(byte[] address)
        {
            return address.Aggregate(0, (value, b) => (value << 8) | b);
        }
    }
}
