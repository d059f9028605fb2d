/*
 * Turns a Code 128 codeword sequence (a start code followed by values up to 106) into text,
 * following switches between code sets A, B and C, and returns null when the sequence is
 * malformed. The loop keeps the current set, a one-codeword shift flag, an upper-half (plus 128)
 * mode with a one-shot variant, and whether the last codeword before the stop may be a check
 * character. It also records each set entered, in order, without repeating the same set twice in a
 * row. After the stop code, the text produced by the final data codeword is dropped from the
 * result.
 */
using System.Collections.Generic;
using System.Text;

namespace Alnotor.Warehouse.Compact.BitDecoding
{
    internal static class Code128CodewordParser
    {
        private const int CODE_SHIFT = 98;

        /// <summary>
        /// The switch values 99 to 101 also serve as the identity of the current set, so
        /// currentCodeset holds the value of the switch into it.
        /// </summary>
        private const int CODE_CODE_C = 99;
        private const int CODE_CODE_B = 100;
        private const int CODE_CODE_A = 101;

        private const int CODE_FNC_1 = 102;
        private const int CODE_FNC_2 = 97;
        private const int CODE_FNC_3 = 96;
        /// <summary>
        /// FNC4 shares its value with the switch into the set it belongs to (101 in A, 100 in B);
        /// the decoder treats that value as the upper-mode toggle while already in that set.
        /// </summary>
        private const int CODE_FNC_4_A = 101;
        private const int CODE_FNC_4_B = 100;

        private const int CODE_START_A = 103;
        private const int CODE_START_B = 104;
        private const int CODE_START_C = 105;
        private const int CODE_STOP = 106;

        private const string ENCODING_CODE_A = "CodeA";
        private const string ENCODING_CODE_B = "CodeB";
        private const string ENCODING_CODE_C = "CodeC";

        /// <summary>
        /// Returns null for fewer than four codewords, an unknown first codeword, a start code
        /// later on, a value above 106, a missing stop code, or empty output; usedEncodings is
        /// assigned in every case.
        /// </summary>
        internal static string? Decode(byte[] codewords, out List<string> usedEncodings)
        {
            usedEncodings = new List<string>();
            if (codewords == null || codewords.Length < 4)
            {
                return null;
            }
            int currentCodeset;
            switch (codewords[0])
            {
                case CODE_START_A:
                    currentCodeset = CODE_CODE_A;
                    usedEncodings.Add(ENCODING_CODE_A);
                    break;
                case CODE_START_B:
                    currentCodeset = CODE_CODE_B;
                    usedEncodings.Add(ENCODING_CODE_B);
                    break;
                case CODE_START_C:
                    currentCodeset = CODE_CODE_C;
                    usedEncodings.Add(ENCODING_CODE_C);
                    break;
                default:
                    return null;
            }

            StringBuilder result = new StringBuilder(codewords.Length);

            bool done = false;
            bool isNextShifted = false;
            bool checkCharacter = true;
            bool upperMode = false;
            bool shiftUpperMode = false;

            int codewordOffset = 1; // Offset beyond start code

            while (codewordOffset < codewords.Length && !done)
            {

                // The shift flag is captured and cleared first, so a Shift affects only the one
                // codeword after it; prevShifted restores the set at the bottom of the loop.
                var prevShifted = isNextShifted;
                isNextShifted = false;
                int code = codewords[codewordOffset];
                // A start code anywhere after the first position aborts the decode.
                if (code is CODE_START_A or CODE_START_B or CODE_START_C)
                {
                    return null;
                } 
                if (code > CODE_STOP)
                {
                    return null;
                }

                // Every non-stop codeword sets checkCharacter and every control codeword clears
                // it, so at the stop code the flag says whether the previous codeword produced
                // text.
                if (code != CODE_STOP)
                {
                    checkCharacter = true;
                }

                switch (currentCodeset)
                {
                    case CODE_CODE_A:
                        // Set A maps 0 to 63 onto space through underscore (ASCII 32 to 95) and 64
                        // to 95 onto control characters 0 to 31; for example, code 33 gives 'A'
                        // and code 64 gives NUL.
                        if (code < 64)
                        {
                            // The 128 offset applies when exactly one of upperMode and
                            // shiftUpperMode is set, so a one-shot inside upper mode cancels the
                            // offset for that character.
                            if (shiftUpperMode == upperMode)
                            {
                                result.Append((char) (' ' + code));
                            }
                            else
                            {
                                result.Append((char) (' ' + code + 128));
                            }
                            shiftUpperMode = false;
                        }
                        else if (code < CODE_FNC_3)
                        {
                            if (shiftUpperMode == upperMode)
                            {
                                result.Append((char)(code - 64));
                            }
                            else
                            {
                                // code + 64 equals (code - 64) + 128; for example, 65 gives 129.
                                result.Append((char)(code + 64));
                            }
                            shiftUpperMode = false;
                        }
                        else
                        {
                            if (code != CODE_STOP)
                            {
                                checkCharacter = false;
                            }

                            switch (code)
                            {
                                case CODE_FNC_3:
                                    // do nothing?
                                    break;
                                case CODE_FNC_2:
                                    // do nothing?
                                    break;
                                case CODE_FNC_1:
                                    if (result.Length > 0)
                                    {
                                        // FNC1 becomes the group separator (char 29) unless
                                        // nothing has been written yet, in which case it is
                                        // dropped.
                                        result.Append((char)29);
                                    }
                                    break;
                                case CODE_CODE_A:
                                    // A first 101 arms a one-shot upper shift; a second 101 while
                                    // armed latches upper mode on, or off if it was already on.
                                    if (!upperMode && shiftUpperMode)
                                    {
                                        upperMode = true;
                                        shiftUpperMode = false;
                                    }
                                    else if (upperMode && shiftUpperMode)
                                    {
                                        upperMode = false;
                                        shiftUpperMode = false;
                                    }
                                    else
                                    {
                                        shiftUpperMode = true;
                                    }
                                    break;
                                // Shift moves to set B for just the next codeword and is not added
                                // to usedEncodings.
                                case CODE_SHIFT:
                                    isNextShifted = true;
                                    currentCodeset = CODE_CODE_B;
                                    break;
                                case CODE_CODE_B:
                                    currentCodeset = CODE_CODE_B;
                                    AddEncodingIfNew(usedEncodings, ENCODING_CODE_B);
                                    break;
                                case CODE_CODE_C:
                                    currentCodeset = CODE_CODE_C;
                                    AddEncodingIfNew(usedEncodings, ENCODING_CODE_C);
                                    break;
                                case CODE_STOP:
                                    done = true;
                                    break;
                            }
                        }
                        break;
                    case CODE_CODE_B:
                        // Set B maps 0 to 95 onto ASCII 32 to 127; for example, code 65 gives 'a'.
                        if (code < CODE_FNC_3)
                        {
                            if (shiftUpperMode == upperMode)
                            {
                                result.Append((char)(' ' + code));
                            }
                            else
                            {
                                result.Append((char)(' ' + code + 128));
                            }
                            shiftUpperMode = false;
                        }
                        else
                        {
                            if (code != CODE_STOP)
                            {
                                checkCharacter = false;
                            }

                            switch (code)
                            {
                                case CODE_FNC_3:
                                    // do nothing?
                                    break;
                                case CODE_FNC_2:
                                    // do nothing?
                                    break;
                                case CODE_FNC_1:
                                    if (result.Length > 0)
                                    {
                                        result.Append((char)29);
                                    }
                                    break;
                                case CODE_CODE_B:
                                    // This is the same latch logic as 101 in set A, with 100
                                    // acting as the toggle while in set B.
                                    if (!upperMode && shiftUpperMode)
                                    {
                                        upperMode = true;
                                        shiftUpperMode = false;
                                    }
                                    else if (upperMode && shiftUpperMode)
                                    {
                                        upperMode = false;
                                        shiftUpperMode = false;
                                    }
                                    else
                                    {
                                        shiftUpperMode = true;
                                    }
                                    break;
                                // In set B, Shift moves to set A for one codeword.
                                case CODE_SHIFT:
                                    isNextShifted = true;
                                    currentCodeset = CODE_CODE_A;
                                    break;
                                case CODE_CODE_A:
                                    currentCodeset = CODE_CODE_A;
                                    AddEncodingIfNew(usedEncodings, ENCODING_CODE_A);
                                    break;
                                case CODE_CODE_C:
                                    currentCodeset = CODE_CODE_C;
                                    AddEncodingIfNew(usedEncodings, ENCODING_CODE_C);
                                    break;
                                case CODE_STOP:
                                    done = true;
                                    break;
                            }
                        }
                        break;
                    case CODE_CODE_C:
                        // Each codeword 0 to 99 is written as two digits, with values below 10
                        // padded by a leading zero; for example, 7 gives "07" and 42 gives "42".
                        if (code < 100)
                        {
                            if (code < 10)
                            {
                                result.Append('0');
                            }
                            result.Append(code);
                        }
                        else
                        {
                            if (code != CODE_STOP)
                            {
                                checkCharacter = false;
                            }

                            switch (code)
                            {
                                case CODE_FNC_1:
                                    if (result.Length > 0)
                                    {
                                        result.Append((char)29);
                                    }
                                    break;
                                case CODE_CODE_A:
                                    currentCodeset = CODE_CODE_A;
                                    AddEncodingIfNew(usedEncodings, ENCODING_CODE_A);
                                    break;
                                case CODE_CODE_B:
                                    currentCodeset = CODE_CODE_B;
                                    AddEncodingIfNew(usedEncodings, ENCODING_CODE_B);
                                    break;
                                case CODE_STOP:
                                    done = true;
                                    break;
                            }
                        }
                        break;
                }

                // Unshift back to another code set if we were shifted
                if (prevShifted)
                {
                    // The flip is worked out from the current set, so any set other than A,
                    // including C if the shifted codeword switched to it, becomes A.
                    currentCodeset = currentCodeset == CODE_CODE_A ? CODE_CODE_B : CODE_CODE_A;
                }

                codewordOffset++;
            }
            // Running out of codewords without reaching the stop code makes the decode fail.
            if (!done)
            {
                return null;
            }

            // We're at the end of the message
            if (result.Length > 0 & checkCharacter)
            {
                if (currentCodeset == CODE_CODE_C)
                {
                    if (result.Length < 2) 
                    {
                        return null;
                    }
                    result.Length -= 2;
                }
                else
                {
                    result.Length -= 1;
                }
            }
            if (result.Length == 0)
            {
                return null;
            }
            return result.ToString();
        }

        /// <summary>
        /// Only the most recent entry is compared, so the list keeps the order of switches: A, then
        /// B, then A yields CodeA, CodeB, CodeA.
        /// </summary>
        private static void AddEncodingIfNew(List<string> encodings, string name)
        {
            if (encodings.Count == 0 || encodings[encodings.Count-1] != name)
            {
                encodings.Add(name);
            }
        }
    }
}
