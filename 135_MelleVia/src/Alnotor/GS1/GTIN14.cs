/*
 * Computes the GS1 mod-10 check digit for up to 13 digits, given as text or as an int array. Both
 * overloads weight digits 3,1,3,… starting from the rightmost. For "12345": 5·3+4+3·3+2+1·3 = 33,
 * so the result is 10−3 = 7.
 */
using System;

namespace Alnotor.GS1
{
  public static class GTIN14
  {
    public static int GetCheckSum(string data)
    {
      if (data == null)
        throw new ArgumentNullException();
      if (data.Length > 13)
        throw new ArgumentOutOfRangeException("data.Length", string.Format("Data length (={0}) should be <= 13.", (object) data.Length));
      int sum = 0;
      for (int index = 0; index < data.Length; ++index)
      {
        // Subtracting 48 (the code of '0') turns a character into its digit value, and any
        // non-digit counts as zero.
        int digit = (int) data[data.Length - 1 - index] - 48;
        if (digit < 0 || digit > 9)
          digit = 0;
        sum += digit * (index % 2 == 0 ? 3 : 1);
      }
      // A sum ending in 0 gives 10 here, which the next line maps to check digit 0.
      int check = 10 - sum % 10;
      return check != 10 ? check : 0;
    }

    public static int GetCheckSum(int[] data)
    {
      if (data == null)
        throw new ArgumentNullException();
      if (data.Length > 13)
        throw new ArgumentOutOfRangeException("data.Length", string.Format("Data length (={0}) should be <= 13.", (object) data.Length));
      int sum = 0;
      for (int index = 0; index < data.Length; ++index)
      {
        int digit = data[data.Length - 1 - index];
        if (digit < 0 || digit > 9)
          digit = 0;
        sum += digit * (index % 2 == 0 ? 3 : 1);
      }
      int check = 10 - sum % 10;
      return check != 10 ? check : 0;
    }
  }
}
