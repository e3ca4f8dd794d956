/*
 * Formats data as uppercase hex for log lines: the lead text, then two digits per byte separated
 * by spaces, with ";  " after every 20 bytes.
 */
using System.Text;

namespace SOLNOTEC.Support
{
    public static class SOLNOTECDump
    {
        public static string Hex(string lead, string data)
        {
            // String input passes through StringToBytes at one byte per char.
            return Hex(lead, SOLNOTECCopy.StringToBytes(data));
        }

        public static string Hex(string lead, byte[] data)
        {
            if (lead == null)
                lead = string.Empty;
            if (data == null || data.Length == 0)
                return lead;
            int rows = (data.Length + 20 - 1) / 20;
            StringBuilder result = new StringBuilder(lead.Length + data.Length * 3 + rows * 2);
            result.Append(lead);
            for (int i = 0; i < data.Length; i++)
            {
                // For example, 21 bytes give 20 pairs, then ";  ", then the last pair.
                if (i > 0)
                    if (i % 20 == 0)
                        result.Append(";  ");
                    else
                        result.Append(' ');
                result.Append(data[i].ToString("X2"));
            }
            return result.ToString();
        }
    }
}
