namespace Welbetor.IA.SELVATRA.Verification.UI.Report.Model
{
    /// <summary>
    /// class for string toolkit
    /// </summary>
    public class StringUtility
    {
        /// <summary>
        /// converty dbc englisg  character to sbc chinese character
        /// </summary>
        /// <param name="input">dbc rnglish characters</param>
        /// <returns>sbc chinese chracters</returns>
        public static string DBCToSBC(string input)
        {
            // A null input is returned as null, and an empty string comes back as an empty string.
            if (input == null) return input;
            char[] c = input.ToCharArray();   //将字符串转为char数组
            for (int i = 0; i < c.Length; i++)//遍历该数组
            {
                // The ASCII space (32) has no counterpart at +65248, so it maps to the ideographic
                // space 12288 instead.
                if (c[i] == (char)32)   //如果是32表示英文空格，需转换为全角
                {
                    c[i] = (char)(12288);
                    continue;
                }
                // Codes 33 to 126 are shifted by 65248 into the full-width block, e.g. 'A' (65)
                // becomes 65313.
                if (c[i] > 32 && c[i] <= 126)   //判断是否为半角字符
                    c[i] = (char)(c[i] + 65248);
            }
            return new string(c);
        }
        /// <summary>
        /// SBC chinese chracters  to dbc englisg  character 
        /// </summary>
        /// <param name="input">sbc chinese  characters</param>
        /// <returns>dbc englisg  character </returns>
        public static string SBCToDBC(string input)
        {
            // A null input is returned as null.
            if (input == null) return input;
            char[] c = input.ToCharArray();  //将字符串转为char数组
            for (int i = 0; i < c.Length; i++)
            {
                // The ideographic space 12288 maps back to the ASCII space 32, mirroring DBCToSBC.
                if (c[i] == (char)12288)
                {
                    c[i] = (char)(32);
                    continue;
                }
                // Codes 65281 to 65374 are shifted down by 65248, e.g. 65313 becomes 'A' (65).
                if (c[i] <= 65374 && c[i] >= 65281)
                    c[i] = (char)(c[i] - 65248);
            }
            return new string(c);
        }
    }
}
