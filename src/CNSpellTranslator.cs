/*
 * Turns a string into a code with one piece per char. Each char is encoded with Encoding.Default.
 * A single-byte result is upper-cased as it is. A longer result is turned into a number and
 * matched against fixed letter ranges. GetSpellCode walks the string and joins what
 * GetCharSpellCode returns for each one-character substring.
 */
using System;
using System.Text;

namespace BogheApp
{
    public class CNSpellTranslator
    {
        /// <summary>
        /// Empty input returns an empty string, and a null argument throws when Length is read.
        /// Each char is passed on its own, so the lookup sees only that char's encoded bytes.
        /// </summary>
        public static string GetSpellCode(string CnStr)
        {
            string tempStr = "";
            for (int i = 0; i < CnStr.Length; i++)
            {
                tempStr += GetCharSpellCode(CnStr.Substring(i, 1));
            }
            return tempStr;
        }
        private static string GetCharSpellCode(string CnChar)
        {
            // The encoded byte count picks the branch: one byte is treated as a plain character,
            // and anything longer goes through the range table.
            byte[] bytes = Encoding.Default.GetBytes(CnChar);
            if (bytes.Length == 1)
            {
                return CnChar.ToUpper();
            }
            else
            {
                // Only the first two bytes count, high byte first. For example, bytes 176 and 161
                // give 176*256 + 161 = 45217, which is the lower bound of the A range.
                int iCode = bytes[0] * 256 + bytes[1];

                // The ranges are contiguous and ascending, so at most one matches. The checks run
                // in letter order and stop at the first hit.
                if ((iCode >= 45217) && (iCode <= 45252))
                {
                    return "A";
                }
                else if ((iCode >= 45253) && (iCode <= 45760))
                {
                    return "B";
                }
                else if ((iCode >= 45761) && (iCode <= 46317))
                {
                    return "C";
                }
                else if ((iCode >= 46318) && (iCode <= 46825))
                {
                    return "D";
                }

                else if ((iCode >= 46826) && (iCode <= 47009))
                {
                    return "E";
                }
                else if ((iCode >= 47010) && (iCode <= 47296))
                {
                    return "F";
                }
                else if ((iCode >= 47297) && (iCode <= 47613))
                {
                    return "G";
                }
                else if ((iCode >= 47614) && (iCode <= 48118))
                {
                    return "H";
                }
                else if ((iCode >= 48119) && (iCode <= 49061))
                {
                    // No range yields I, U or V, so the table goes straight from H to J and from T
                    // to W.
                    return "J";      //ji
                }
                else if ((iCode >= 49062) && (iCode <= 49323))
                {
                    return "K";
                }
                else if ((iCode >= 49324) && (iCode <= 49895))
                {
                    return "L";
                }
                else if ((iCode >= 49896) && (iCode <= 50370))
                {
                    return "M";
                }
                else if ((iCode >= 50371) && (iCode <= 50613))
                {
                    return "N";
                }
                else if ((iCode >= 50614) && (iCode <= 50621))
                {
                    return "O";
                }
                else if ((iCode >= 50622) && (iCode <= 50905))
                {
                    return "P";
                }

                else if ((iCode >= 50906) && (iCode <= 51386))
                {
                    return "Q";
                }
                else if ((iCode >= 51387) && (iCode <= 51445))
                {
                    return "R";
                }
                else if ((iCode >= 51446) && (iCode <= 52217))
                {
                    return "S";
                }
                else if ((iCode >= 52218) && (iCode <= 52697))
                {
                    return "T";
                }
                else if ((iCode >= 52698) && (iCode <= 52979))
                {
                    return "W";
                }
                else if ((iCode >= 52980) && (iCode <= 53688))
                {
                    return "X";
                }
                else if ((iCode >= 53689) && (iCode <= 54480))
                {
                    return "Y";
                }
                else if ((iCode >= 54481) && (iCode <= 55289))
                {
                    // Codes below 45217 or above 55289 fall through to a question mark, so every
                    // multi-byte character still produces one output character.
                    return "Z";
                }
                else return "?";
            }
        }
    }
}
