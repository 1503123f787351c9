using System;
using System.Text;

namespace BogheApp
{
    public class CNSpellTranslator
    {
        public static string GetSpellCode(string CnStr)
        {
            string tempStr = "";
            int strlength = CnStr.Length;
            int i;
            for (i = 0; i <= strlength - 1; i++)
            {
                tempStr += GetCharSpellCode(CnStr.Substring(i, 1));
            }
            return tempStr;
        }
        private static string GetCharSpellCode(string CnChar)
        {
            byte[] ZW = Encoding.Default.GetBytes(CnChar);
            short i1, i2;
            long i3;
            if (ZW.Length == 1)
            {
                return CnChar.ToUpper();
            }
            else
            {
                i1 = (short)(ZW[0]);
                i2 = (short)(ZW[1]);
                i3 = i1 * 256 + i2;

                if ((i3 >= 45217) && (i3 <= 45252))
                {
                    return "A";
                }
                else if ((i3 >= 45253) && (i3 <= 45760))
                {
                    return "B";
                }
                else if ((i3 >= 45761) && (i3 <= 46317))
                {
                    return "C";
                }
                else if ((i3 >= 46318) && (i3 <= 46825))
                {
                    return "D";
                }

                else if ((i3 >= 46826) && (i3 <= 47009))
                {
                    return "E";
                }
                else if ((i3 >= 47010) && (i3 <= 47296))
                {
                    return "F";
                }
                else if ((i3 >= 47297) && (i3 <= 47613))
                {
                    return "G";
                }
                else if ((i3 >= 47614) && (i3 <= 48118))
                {
                    return "H";
                }
                else if ((i3 >= 48119) && (i3 <= 49061))
                {
                    return "J";      //ji
                }
                else if ((i3 >= 49062) && (i3 <= 49323))
                {
                    return "K";
                }
                else if ((i3 >= 49324) && (i3 <= 49895))
                {
                    return "L";
                }
                else if ((i3 >= 49896) && (i3 <= 50370))
                {
                    return "M";
                }
                else if ((i3 >= 50371) && (i3 <= 50613))
                {
                    return "N";
                }
                else if ((i3 >= 50614) && (i3 <= 50621))
                {
                    return "O";
                }
                else if ((i3 >= 50622) && (i3 <= 50905))
                {
                    return "P";
                }

                else if ((i3 >= 50906) && (i3 <= 51386))
                {
                    return "Q";
                }
                else if ((i3 >= 51387) && (i3 <= 51445))
                {
                    return "R";
                }
                else if ((i3 >= 51446) && (i3 <= 52217))
                {
                    return "S";
                }
                else if ((i3 >= 52218) && (i3 <= 52697))
                {
                    return "T";
                }
                else if ((i3 >= 52698) && (i3 <= 52979))
                {
                    return "W";
                }
                else if ((i3 >= 52980) && (i3 <= 53688))
                {
                    return "X";
                }
                else if ((i3 >= 53689) && (i3 <= 54480))
                {
                    return "Y";
                }
                else if ((i3 >= 54481) && (i3 <= 55289))
                {
                    return "Z";
                }
                else return ("?");
            }
        }
    }
}
