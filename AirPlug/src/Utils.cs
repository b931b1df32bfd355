/*
 * Static helpers for XML text escaping, random UUID-shaped strings with an optional prefix, a
 * millisecond clock, and little-endian conversion between an int and four bytes. generateID draws
 * from one shared Random and locks it for each draw, since Random is not thread-safe.
 */
using System;
using System.Security.Cryptography;

namespace AirPlug
{
    public class Utils
    {
        private static readonly Random rand = new Random();

        /// <summary>
        /// Escapes the five XML special characters as named entities; a null str throws at
        /// ToCharArray.
        /// </summary>
        public static string xmlStringEncode(string str)
        {
            int i;
            char[] carr = str.ToCharArray();
            string ans = "";
            for (i = 0; i < str.Length; i++)
            {
                switch (carr[i])
                {
                    case '<': ans = ans + "&lt;"; break;
                    case '>': ans = ans + "&gt;"; break;
                    case '&': ans = ans + "&amp;"; break;
                    case '\"': ans = ans + "&quot;"; break;
                    case '\'': ans = ans + "&apos;"; break;
                    default:
                        // Characters outside printable ASCII 32..126 become hex references, e.g. a
                        // tab (9) becomes "&#x9;".
                        if (carr[i] < 32 || carr[i] > 126)
                        {
                            ans = ans + "&#x" + ((int)carr[i]).ToString("x") + ";";
                        }
                        else
                        {
                            ans = ans + carr[i];
                        }
                        break;
                }
            }
            return ans;
        }
        public static string xmlIndent(string xml)
        {
            return xml;
        }

        /// <summary>
        /// Fills 16 bytes four at a time: each rand.Next() gives its low byte, then three more as
        /// it is shifted right by 8, so 0x12345678 yields 78, 56, 34, 12. The loop ends on the
        /// first slot of the fifth pass.
        /// </summary>
        public static string generateID(string title)
        {
            char[] chars = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f' };
            int size = 16;
            byte[] bits = new byte[size];
            int pos = 0;
            int rnd = 0;
            int i = 0;
            bool flag = false;
            do
            {
                for (i = 0; i < 4; i++)
                {
                    if (pos == bits.Length)
                    {
                        flag = true;
                        break;
                    }
                    
                    if (i == 0)
                    {
                        lock (rand)
                        {
                            rnd = rand.Next();
                        }
                    }
                    else
                    {
                        rnd = rnd >> 8;
                    }
                    bits[pos++] = (byte)rnd;
                }
            } while (!flag);
            // Sets the RFC 4122 version nibble to 4 and the top bits of byte 8 to 10, so the 15th
            // character is always 4 and the 20th is 8, 9, a or b.
            bits[6] = (byte)(bits[6] & 0x0F);
            bits[6] = (byte)(bits[6] | 0x40);
            bits[8] = (byte)(bits[8] & 0x3F);
            bits[8] = (byte)(bits[8] | 0x80);
            char[] arr = new char[36];
            pos = 0;
            // Hyphens before bytes 4, 6, 8 and 10 give the 8-4-4-4-12 layout: 32 hex digits and 4
            // hyphens fill the 36 characters.
            for (i = 0; i < 16; i++)
            {
                if (i == 4 || i == 6 || i == 8 || i == 10)
                {
                    arr[pos++] = '-';
                }
                    
                int b = bits[i] & 0x00FF;
                arr[pos++] = chars[b >> 4];
                arr[pos++] = chars[b & 0x0F];
            }
            
            string ans = new String(arr);
            if (title.Length > 0)
            {
                ans = title + ":" + ans;
            }
            return ans;
            
        }

        public static string generateID()
        {
            return generateID("");
        }
        /// <summary>
        /// ToLocalTime treats the unspecified-kind epoch as UTC, so subtracting it from local
        /// DateTime.Now gives roughly the milliseconds since the Unix epoch.
        /// </summary>
        public static long getTime()
        {
            DateTime refDate = new DateTime(1970, 1, 1);
            refDate = refDate.ToLocalTime();
            return (long)(DateTime.Now - refDate).TotalMilliseconds;
        }

        /// <summary>
        /// Little-endian order, so 0x01020304 becomes bytes 04, 03, 02, 01; bytes2int reverses it.
        /// </summary>
        public static byte[] int2bytes(int val)
        {
            byte[] b = new byte[4];
            b[0] = (byte)(val);
            b[1] = (byte)(val >> 8);
            b[2] = (byte)(val >> 16);
            b[3] = (byte)(val >> 24);
            return b;
        }
        public static int bytes2int(byte[] arr)
        {
            // Needs at least four bytes and reads only the first four. The last byte lands in the
            // sign bits, so FF FF FF FF gives -1.
            int res =arr[0] & 0x00FF;
            res += (arr[1] << 8) & 0x0000FF00;
            res += (arr[2] << 16) & 0x00FF0000;
            res += (arr[3] & 0x00FF) << 24;
            return res;
        }

    }
}
