/*
 * Converts text between printable ASCII and its full-width Unicode forms by shifting each code
 * point by 65248, with the ordinary space and the ideographic space (12288) mapped onto each
 * other. Both methods return null for null and leave every other character unchanged.
 */
using System;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Report
{
    /// <summary> 
    /// Converting half-width to full-width and vice verse
    /// </summary>
    public class StringUtility
    {
        public static string DBCToSBC(string input)
        {
            if (input == null)
            {
                return input;
            }
            char[] c = input.ToCharArray();

            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == 32)
                {
                    c[i] = (char)12288; // 32 space '　'  
                    continue;
                }
                // Code points 33 to 126 move to 65281 to 65374; for example, '!' (33) becomes
                // 65281. SBCToDBC reverses exactly this range.
                if (c[i] > 32 && c[i] <= 126)
                {
                    c[i] = (char)(c[i] + 65248);
                }
            }
            return new String(c);
        }

        public static string SBCToDBC(string input)
        {
            if (input == null)
            {
                return input;
            }
            char[] charArray = input.ToCharArray();

            for (int i = 0; i < charArray.Length; i++)
            {
                if (charArray[i] == 12288) // Space '　'
                {
                    charArray[i] = (char)32; // 32 space ' '
                    continue;
                }
                // 65281 to 65374 are shifted; for example 65313 becomes 'A' (65).
                if ((charArray[i] <= 65374) && (charArray[i] >= 65281))
                {
                    charArray[i] = (char)(charArray[i] - 65248);
                }
            }
            return new String(charArray);
        }
    }
}
