/*
 * Converts between byte arrays and strings at one byte per char, and expands \xHH escapes into
 * single chars, so binary data can be carried in ordinary strings.
 */
using System.Text;

namespace SOLNOTEC.Support
{
    public static class SOLNOTECCopy
    {
        /// <summary>
        /// Each byte becomes the char with the same code, 0 to 255; null gives empty.
        /// </summary>
        public static string BytesToString(byte[] data)
        {
            if (data == null)
                return string.Empty;
            char[] chars = new char[data.Length];
            for (int i = 0; i < data.Length; i++)
                chars[i] = (char) data[i];
            return new string(chars);
        }

        /// <summary>
        /// Inverse of BytesToString; a round trip holds only for strings whose chars all lie in 0
        /// to 255, since each char gets a single byte.
        /// </summary>
        public static byte[] StringToBytes(string data)
        {
            if (data == null)
                return new byte[0];
            byte[] bytes = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
                bytes[i] = (byte) data[i];
            return bytes;
        }

        /// <summary>
        /// Replaces each backslash-x followed by two hex digits with that char, so A\x41\x7e
        /// becomes AA~. A sequence without two valid hex digits, such as \xZ1, is copied unchanged.
        /// </summary>
        public static string ToBinaryString(string input)
        {
            if (string.IsNullOrEmpty(input))
                return string.Empty;
            StringBuilder result = new StringBuilder(input.Length);
            for (int i = 0; i < input.Length; i++)
            {
                char ch = input[i];
                // i + 3 < Length ensures both hex digits exist before they are read.
                if (ch == '\\' && i + 3 < input.Length && input[i + 1] == 'x')
                {
                    int high = hexValue(input[i + 2]);
                    int low = hexValue(input[i + 3]);
                    if (high >= 0 && low >= 0)
                    {
                        result.Append((char) ((high << 4) | low));
                        i += 3;
                        continue;
                    }
                }
                result.Append(ch);
            }
            return result.ToString();
        }

        /// <summary>
        /// -1 marks a char that is not a hex digit.
        /// </summary>
        private static int hexValue(char value)
        {
            if (value >= '0' && value <= '9')
                return value - '0';
            if (value >= 'a' && value <= 'f')
                return value - 'a' + 10;
            if (value >= 'A' && value <= 'F')
                return value - 'A' + 10;
            return -1;
        }
    }
}
