/*
 * Static helpers that move data between strings, raw bytes and uppercase hex text for the license
 * code. StringToBytes keeps a fixed-size prefix of a string's UTF-8 bytes. StrHexBytesToBytes
 * reads two hex characters per byte, and BytesToStrHexBytes writes each byte back as two uppercase
 * hex characters, so the two round-trip. StrHexToTrimHexBytes chains parse, BytesToTrimBytes and
 * print, so every hex digit of its result is 0-9.
 */
using System;
using System.Text;
using System.Globalization;//ParseExact system namespace NumberStyles
using System.Security.Cryptography;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Security;

namespace LicenseManager
{
    /// <summary>
    /// Summary description for ByteConverter.
    /// </summary>
    public class ByteConverter
    {

        public static byte[] StringToBytes(String str, int size)
        {
            byte[] _t = System.Text.Encoding.UTF8.GetBytes(str);
            byte[] _n = _t;

            byte[] res = new byte[size];

            // Copies exactly size bytes. Longer input is truncated. If the UTF-8 encoding is
            // shorter than size, indexing _n throws IndexOutOfRangeException.
            for (int i = 0; i < res.Length; i++)
                res[i] = _n[i];

            return res;
        }
        public static String StrHexToTrimHexBytes(String sourceHex)
        {
            byte[] sb = StrHexBytesToBytes(sourceHex);
            byte[] dest = BytesToTrimBytes(sb);

            return BytesToStrHexBytes(dest);
        }
        #region !!!!!!
        /// <summary>
       /// Обрезка правых 4 битов в байтах для 16 ичного кода, приведение к 10-ному коду
       /// </summary>
       /// <param name="sourceBytes"></param>
       /// <returns></returns>
        public static byte[] BytesToTrimBytes(byte[] sourceBytes)
        {
            byte right = 0;
            byte left = 0;
            byte assemb = 0;
            byte[] dest = new byte[sourceBytes.Length]; 
            for (int i = 0; i < sourceBytes.Length; i++)
            {
                
                right = (byte)(sourceBytes[i] & 0x0f); //01010000 & 00001111 = 00000000
                left = (byte)(sourceBytes[i] >> 4);
                // A nibble above 9 is folded to 16 minus itself, so 0xA (10) becomes 6 and 0xF
                // (15) becomes 1. Example: 0xAF gives left 6 and right 1, so the result is 0x61.
                if(right > 9)
                    right = (byte)(16 - right);
                if(left > 9)
                    left = (byte)(16 - left);
                
                assemb = (byte)(left << 4);
                assemb = (byte)(assemb | right);
                dest[i] = assemb;
            }

            return dest;
        }
        #endregion
        public static String BytesToStrHexBytes(byte[] hb)
        {
            String hblc = "";
            for (int i = 0; i < hb.Length; i++)
            {
                // X2 always gives two uppercase digits, so the output is twice as long as the
                // input; for example, {0x0A, 0xFF} becomes "0AFF".
                hblc += hb[i].ToString("X2");
            }

            return hblc;
        }
        public static byte[] StrHexBytesToBytes(String value)
        {
            return StrHexBytesToBytes(value, -1);
        }

        public static byte[] StrHexBytesToBytes(String value, int maxLen)
        {
            Encoding ascii = Encoding.UTF8;

            // -1 means parse the whole string, so 32 characters give 16 bytes. An odd trailing
            // character is ignored. A larger explicit maxLen makes Substring throw.
            if (maxLen == -1)
                maxLen = value.Length / 2;

            byte[] bytes = new byte[maxLen];
            NumberStyles HexNumber = NumberStyles.HexNumber;

            for (int i = 0; i < bytes.Length; i++)
            {
                string hs = value.Substring(i * 2, 2);
                // HexNumber accepts upper or lower case. A pair that is not hex throws
                // FormatException.
                bytes[i] = Byte.Parse(hs, HexNumber);
            }

            return bytes;
        }
    }
}
