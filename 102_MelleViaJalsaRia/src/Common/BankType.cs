/*
 * Numbers the four tag memory banks as byte codes, zero through three.
 */
namespace MelleVia.JalsaRia.Common
{
    public enum BankType: byte
    {
        Password = 0,
        EPC = 1,
        TID = 2,
        UserBank = 3
    }
}
