/*
 * Converts data saved by a 1.2.x DTM into usable form. ExtractDtmData turns a cache file's bytes
 * into text, cuts out the EDD_PERSISTENTDATA CDATA block and splits it into lines. CheckFileHeader
 * checks the leading '#' header lines of those lines for a format version.
 * StringConverterToByteDataOffline turns one edited text value into the raw bytes of its HART
 * value type by picking a per-type converter. These converters write values in machine byte order
 * and cut or zero-pad them to the variable's byte size, and enumeration codes go through
 * ConvertHelper.ConvertEnumToBytes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using Welbetor.Dds.Hart;
using ValueType = Welbetor.Dds.Hart.ValueType;

namespace Fdt.Dtm.Infrastructure
{
    public class DataMigrationUtility
    {
        public static string Fdt12DataKey = "data_of_1.2.x_DTM";
        /// <summary>
        /// These prefixes are tested with Contains, so each may occur anywhere within a header
        /// line.
        /// </summary>
        private static string CSV_PREFIX_FORMATVERSION = @"# WelbetorDeviceDTMPersistentDataFormatVersion";
        private static string CSV_PREFIX_MANUFACID = @"# ManufuctureID";
        private static string CSV_PERFIX_DEVTYPE = @"# DeviceType";
        private static string CSV_PREFIX_DEVREV = @"# DeviceRevision";
        private static string CSV_PREFIX_DEVTAG = @"# DeviceTag";
        private static string CSV_PREFIX_DEVID = @"# DeviceID";

        /// <summary>
        /// DTM1.2.xのCacheからDTMのデータを削り出す
        /// </summary>
        /// <param name="bs">CacheFileの全体</param>
        /// <returns></returns>
        public static string[] ExtractDtmData(byte[] bs)
        {
            // The cache bytes are read as two-byte characters, see ConvertBytesToStr.
            string str= ConvertBytesToStr(bs);
            // Both tags include the newlines around the CDATA content, so the data must start on
            // the line after "<![CDATA[" and end with "\n]]>\n</EDD_PERSISTENTDATA>".
            string startTag = @"<EDD_PERSISTENTDATA><![CDATA["+"\n";
            string endTag = "\n" + @"]]>"+"\n</EDD_PERSISTENTDATA>";
            // Everything before the first start tag is dropped; the end tag is removed wherever it
            // occurs rather than cutting there, so text after the block stays in the result.
            str = str.Substring(str.IndexOf(startTag) + startTag.Length);
            str=str.Replace(endTag, "");

            // Empty entries are kept, so blank lines and a trailing newline show up as "" items.
            return str.Split(new[] { "\n" }, StringSplitOptions.None);
        }

        /// <summary>
        /// DTM1.2.xのcsvのフォーマットが正しいか判定する。
        /// </summary>
        /// <param name="filedata"></param>
        /// <returns>csvのフォーマットが正しい場合true正しくない場合false</returns>
        public static bool CheckFileHeader(string[] filedata)
        {
            if (filedata == null)
            {
                return false;
            }

            string formatVersion = "";

            // The header ends at the first empty line or line not starting with '#'; '#' lines
            // after that point are never examined.
            foreach (string line in filedata)
            {
                //空文字, 1行目の#じゃなくなったらループを抜ける
                if ((0 >= line.Length) || ('#' != line.First()))
                {
                    break;
                }

                // The value taken is the text between the first and second '='.
                string[] sArray = line.Split('=');

                if (line.Contains(CSV_PREFIX_FORMATVERSION))
                {
                    formatVersion = sArray[1];
                }
                else if (line.Contains(CSV_PREFIX_MANUFACID))
                {
                    string manufactureId = sArray[1];
                }
                else if (line.Contains(CSV_PERFIX_DEVTYPE))
                {
                    string devType = sArray[1];
                }
                else if(line.Contains(CSV_PREFIX_DEVREV))
                {
                    string devRevision = sArray[1];
                }
                else if (line.Contains(CSV_PREFIX_DEVTAG))
                {
                    string devTag = sArray[1];
                }
                else if (line.Contains(CSV_PREFIX_DEVID))
                {
                    string devId = sArray[1];
                }
            }

            // Only the format version decides the result: true once a header line with the version
            // prefix had non-empty text after '='.
            if(formatVersion == "")
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// byte[]をStringにする
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string ConvertBytesToStr(byte[] bytes)
        {
            // Each pair of bytes becomes one char in machine byte order; an odd trailing byte is
            // dropped, e.g. 5 bytes give 2 chars.
            var charArr = new char[bytes.Length / 2];
            int j = 0;

            for (int i = 0; i < charArr.Length; i++)
            {
                charArr[i] = BitConverter.ToChar(bytes, j);
                j += 2;
            }

            string str = new string(charArr);

            return str;
        }


        /// <summary>
        /// データタイプを切り替えてbyte配列に変換する
        /// </summary>
        /// <param name="str">オフラインマネージャで編集されたデータ</param>
        /// <param name="byteSize">バイトサイズ</param>
        /// <param name="type">データタイプ</param>
        /// <param name="scale">scale（文字列）</param>
        /// <param name="enumValues">enum(整数值为keys , 字符列为values)</param>
        /// <returns></returns>
        public static byte[] StringConverterToByteDataOffline(string str, uint byteSize, uint type, double scale, ObservableCollection<ENUM_VALUE> enumValues)
        {
            // A null value throws before the try block, so unlike other failures it reaches the
            // caller.
            if (str == null)
            {
                throw new ArgumentNullException();
            }

            // 入力されたデータに変換
            byte[] convertByte;
            // Any exception in the conversion, such as bad number text, a byte size larger than
            // the converted value, a null enumValues or the NotSupportedException for an unknown
            // type, makes the method return null.
            try
            {
                // Stays 0 when no description matches, so unknown enum text is written as code 0.
                uint convertVal = 0; // コンボボックスに設定されたEnum値から探すその設定された選択項目のORになる値(値はdevice description参照)

                switch ((ValueType)type)
                {
                    case ValueType.VISIBLESTRING:
                        convertByte = ConvertStrToBytes(str, byteSize);
                        break;

                    case ValueType.OCTETSTRING:
                        // Octet string text is upper-cased first, then converted like a visible
                        // string.
                        convertByte = ConvertStrToBytes(str.ToUpper(), byteSize);
                        break;

                    case ValueType.FLOAT:
                        convertByte = ConvertFloatToBytesOffline(str, byteSize,scale);
                        break;

                    case ValueType.DOUBLE:
                        convertByte = ConvertDoubleToBytesOffline(str, byteSize, scale);
                        break;

                    case ValueType.INTEGER:
                        convertByte = ConvertIntToBytesOffline(str, byteSize, scale);
                        break;

                    case ValueType.UNSIGNED:
                        convertByte = ConvertUintToBytesOffline(str, byteSize, scale);
                        break;

                    case ValueType.ENUMERATED:
                        // The first entry whose description equals the text exactly
                        // (case-sensitive) gives the code.
                        var hit = from one in enumValues where one.desc.Equals(str) select one.value;

                        if (hit.Count() != 0)
                        {
                            convertVal = hit.ElementAt(0);
                        }
                        convertByte = ConvertEnumToBytesOffline(convertVal.ToString(), byteSize);

                        break;

                    case ValueType.BIT_ENUMERATED:
                        
                        // Bit enumeration text lists descriptions joined by '+', e.g. "A + C" with
                        // A=1 and C=4 gives 5; each part is trimmed, and parts not found in
                        // enumValues are ignored.
                        var splitArray = new List<string>(str.Split('+'));

                        var trimmedArray= new List<string>();
                        foreach(var splitStr in splitArray)
                        {
                            trimmedArray.Add(splitStr.Trim());
                        }

                        foreach (ENUM_VALUE one in enumValues)
                        {
                            if (trimmedArray.Contains(one.desc))
                            {
                                // Values are added, not ORed, so each matching entry counts once
                                // however often its text repeats.
                                convertVal += one.value;
                            }
                        }
                        convertByte = ConvertEnumToBytesOffline(convertVal.ToString(), byteSize);
                        break;
                    case ValueType.DATE:
                        convertByte = ConvertDateStrToByte(str, byteSize);
                        break;
                    default:
                        throw new NotSupportedException("ValueType is unknown");
                }
            }
            catch (Exception)
            {
                // ここで投げられた例外は、入力された値が変換に失敗している場合がほとんど
                convertByte = null;
            }
            return convertByte;
        }

        /// <summary>
        /// Each char keeps only the first byte of BitConverter.GetBytes(char), its low byte on
        /// little-endian machines. The result is then cut or zero-padded to byteSize, e.g. "ABC"
        /// with size 5 gives the 3 char bytes and 2 zeros.
        /// </summary>
        public static byte[] ConvertStrToBytes(string str, uint byteSize)
        {
            //ファイルからstringで読み込んだものを、byte配列にしてDDにセットする
            byte[] ret;

            var filearray = str.ToCharArray(0, str.Length);

            ret = new byte[str.Length];
            byte[][] b = new byte[str.Length][];
            for (int i = 0; i < filearray.Length; i++)
            {
                b[i] = BitConverter.GetBytes(filearray[i]);
                ret[i] = b[i][0];
            }
            Array.Resize(ref ret, (int)byteSize);
            return ret;
        }

        public static byte[] ConvertFloatToBytesOffline(string str, uint byteSize, double scale)
        {
            var dVal = Convert.ToDouble(str) / scale;
            var val = Convert.ToSingle(dVal);
            byte[] bytes = BitConverter.GetBytes((float)val);
            byte[] res = new byte[byteSize];
            // Copies the first byteSize of the 4 float bytes; a byteSize above 4 throws, which
            // StringConverterToByteDataOffline turns into null.
            Array.Copy(bytes, res, byteSize);
            return res;
        }

        public static byte[] ConvertDoubleToBytesOffline(string str, uint byteSize, double scale)
        {
            var val = Convert.ToDouble(str) / scale;
            byte[] bytes = BitConverter.GetBytes((double)val);
            byte[] res = new byte[byteSize];
            Array.Copy(bytes, res, byteSize);
            return res;
        }

        public static byte[] ConvertIntToBytesOffline(string str, uint byteSize, double scale)
        {
            var dVal = Convert.ToDouble(str) / scale;
            // Convert.ToInt32 rounds halves to even, e.g. 2.5 becomes 2, and throws
            // OverflowException outside the int range.
            var val = Convert.ToInt32(dVal);
            byte[] bytes = BitConverter.GetBytes(val);
            byte[] res = new byte[byteSize];
            Array.Copy(bytes, res, byteSize);
            return res;
        }

        public static byte[] ConvertUintToBytesOffline(string str, uint byteSize, double scale)
        {
            var dVal = Convert.ToDouble(str) / scale;
            // A negative or too large result throws OverflowException, so the value becomes null
            // upstream.
            var val = Convert.ToUInt32(dVal);
            byte[] bytes = BitConverter.GetBytes(val);
            byte[] res = new byte[byteSize];
            Array.Copy(bytes, res, byteSize);
            return res;
        }

        public static byte[] ConvertEnumToBytesOffline(string str, uint byteSize)
        {
            return ConvertHelper.ConvertEnumToBytes(str, byteSize);
        }

        public static byte[] ConvertDateStrToByte(string str, uint byteSize)
        {
            // The array is at least 3 bytes long: day, month and years since 1900 in that order,
            // e.g. 15 March 2020 gives 15, 3, 120. Extra bytes stay 0, and text that
            // DateTime.TryParse rejects under the current culture returns all zeros.
            var ret = new byte[byteSize < 3 ? 3 : byteSize];
            DateTime dt;

            if (!DateTime.TryParse(str, out dt))
            {
                return ret;
            }

            ret[2] = (byte)(dt.Year - 1900);
            ret[1] = (byte)(dt.Month);
            ret[0] = (byte)(dt.Day);
            return ret;


        }
    }
}
