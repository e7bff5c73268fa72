/*
 * Converts date text into a three-byte day, month and year-since-1900 layout. It also checks date
 * and time text typed by the user and reports the outcome as an inputDataStates value.
 */
using System;

namespace Welbetor.Dtm.EddlViewControl
{
    public class DateUtility
    {
        /// <summary>
        /// <see cref="ConvertDateStrToByte"/>メソッドです。
        /// <para>
        ///  日付文字列をバイト配列に変換します。
        /// </para>
        /// </summary>
        /// <param name="str">日付文字列</param>
        /// <param name="byteSize">バイトサイズ</param>
        /// <returns>日付を含んだバイト配列</returns>
        public static byte[] ConvertDateStrToByte(string str, int byteSize)
        {
            // The buffer is at least 3 bytes even when byteSize is smaller, so the three date
            // bytes always fit. Bytes past index 2 stay zero.
            byte[] data = new byte[byteSize < 3 ? 3 : byteSize];
            DateTime dt;

            // TryParse with no culture argument reads the text in the current culture. Text it
            // cannot parse yields the all-zero buffer.
            if (false == DateTime.TryParse(str, out dt))
            {
                return data;
            }

            //  bytes[0].day
            //  bytes[1].month
            //  bytes[2].year(1900~2155) 1900からの年数
            data[2] = (Byte)(dt.Year - 1900);
            // Together with the year byte above, 15 March 2024 becomes {15, 3, 124}.
            data[1] = (Byte)(dt.Month);
            data[0] = (Byte)(dt.Day);

            return data;
        }

        /// <summary>
        /// <see cref="CheckDataDateFormat"/>メソッドです。
        /// <para>
        ///  変数の書式チェックします。
        /// </para>
        /// </summary>
        /// <param name="input">ユーザー入力の書式フラグ</param>
        /// <returns>チェットの結果：入力の状態</returns>
        public static inputDataStates CheckDataDateFormat(string input)
        {
            DateTime output;
            //日付形式を検証する
            if (DateTime.TryParse(input, out output) == false)
            {
                return inputDataStates.DateFormatError;
            }
            //日付形式の最小値と最大値を検証する
            if (output.Year < 1900 || output.Year > 2155)
            {
                // Years 1900 through 2155 map to exactly the offsets 0 through 255 that
                // ConvertDateStrToByte can store in its single year byte.
                return inputDataStates.MinMaxRangeError;
            }
            return inputDataStates.Modified;
        }

        /// <summary>
        /// <see cref="CheckDataTimeFormat"/>メソッドです。
        /// <para>
        ///  変数の書式チェックします。
        /// </para>
        /// </summary>
        /// <param name="input">ユーザー入力の書式フラグ</param>
        /// <returns>チェットの結果：入力の状態</returns>
        public static inputDataStates CheckDataTimeFormat(string input)
        {
            DateTime output;
            //日付形式を検証する
            if (DateTime.TryParse(input, out output) == false)
            {
                return inputDataStates.DateFormatError;
            }
            // Times are only checked for parsing. There is no range test, so any text that
            // DateTime.TryParse accepts yields Modified.
            return inputDataStates.Modified;
        }
    }
}
