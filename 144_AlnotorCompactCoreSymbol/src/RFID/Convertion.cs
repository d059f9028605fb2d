/*
 * Maps the program's own RFID bank ids to the memory bank values of the Symbol RFID3 library. Each
 * known id gets a fixed bank, and any other value throws instead of falling back to a default.
 */
using System;
using Symbol.RFID3;
using MelleVia;

namespace Alnotor.Compact.Core.Symbol.RFID
{
    public static class Convertion
    {
        public static MEMORY_BANK MemoryBank(RfidBankId bankId)
        {
            switch (bankId)
            {
                case RfidBankId.Epc:
                    {
                        return MEMORY_BANK.MEMORY_BANK_EPC;
                    }

                // Tag is read from the same EPC bank as Epc, so the result alone cannot tell the
                // two ids apart.
                case RfidBankId.Tag:
                    {
                        return MEMORY_BANK.MEMORY_BANK_EPC;
                    }

                case RfidBankId.Reserved:
                    {
                        return MEMORY_BANK.MEMORY_BANK_RESERVED;
                    }

                case RfidBankId.Tid:
                    {
                        return MEMORY_BANK.MEMORY_BANK_TID;
                    }

                case RfidBankId.UserMemory:
                    {
                        return MEMORY_BANK.MEMORY_BANK_USER;
                    }

                // Catches values outside the five listed ids, such as an integer cast to the enum.
                // The exception message is the parameter name.
                default:
                    {
                        throw new ArgumentException("bankId");
                    }
            }
        }
    }
}
