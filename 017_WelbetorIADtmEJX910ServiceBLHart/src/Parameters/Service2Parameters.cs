/*
 * Lists the service parameter IDs to be read and converts HART packed-ASCII text. GetParameters
 * builds a new list on each call and wraps the text fields in PackedASCIIServiceParameter. Its
 * Read fetches the raw value through IParameterAccess and decodes a byte array with
 * HartDataConverter.UnpackAsciiString. HartDataConverter converts both ways between strings and
 * packed ASCII, where four 6-bit character codes fill three bytes. PackAsciiString reverses
 * UnpackAsciiString for characters from space to underscore.
 */
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Service.Datatypes;

namespace Welbetor.IA.Dtm.EJX910.Service.BL.Hart.Parameters
{
    /// <summary>
    /// Has no access modifier, so it is internal to this assembly.
    /// </summary>
    class Service2Parameters 
    {
        /// <summary>
        /// Virtual so a derived class can supply another list. Entries keep the order written here,
        /// and IDs that differ only in letter case, such as "ad" and "aD", are separate entries.
        /// </summary>
        public virtual List<ServiceParameter> GetParameters()
        {
            return new List<ServiceParameter>()
            {
                new ServiceParameter("Style_No"),
                new PackedASCIIServiceParameter("Serial_No"),
                new ServiceParameter("Mftr_Date"),
                new PackedASCIIServiceParameter("Extra_No"),
                new PackedASCIIServiceParameter("Cap_sn"),
                new ServiceParameter("Cap_date"),
                new ServiceParameter("Cap_rev"),
                new PackedASCIIServiceParameter("Cap_info"),
                new ServiceParameter("Soft_rev"),
                new PackedASCIIServiceParameter("Sens_sn"),
                new ServiceParameter("Sens_date"),
                new PackedASCIIServiceParameter("Driver_sn"),
                new ServiceParameter("Driver_date"),
                new PackedASCIIServiceParameter("Amp_sn"),
                new ServiceParameter("Amp_date"),
                new ServiceParameter("Amp_rev"),
                new PackedASCIIServiceParameter("Amp_info"),
                new ServiceParameter("Fc"),
                new ServiceParameter("Fr"),
                new ServiceParameter("Fts"),
                new ServiceParameter("Fta"),
                new ServiceParameter("DP_comp"),
                new ServiceParameter("SP_comp"),
                new ServiceParameter("X"),
                new ServiceParameter("Y"),
                new ServiceParameter("DP_adj"),
                new ServiceParameter("SP_adj"),
                new ServiceParameter("DP_A_rate"),
                new ServiceParameter("DP_B_rate"),
                new ServiceParameter("DP_C_rate"),
                new ServiceParameter("SP_rate"),
                new ServiceParameter("Recover_Count"),
                new ServiceParameter("Primary_Device"),
                new ServiceParameter("Density_Unit"),
                new ServiceParameter("Length_Unit"),
                new ServiceParameter("ET_Unit"),
                new ServiceParameter("ad"),
                new ServiceParameter("aD"),
                new ServiceParameter("Vol_Flow_Base_Dens"),
                new ServiceParameter("dr"),
                new ServiceParameter("Dr"),
                new ServiceParameter("Tdr"),
                new ServiceParameter("TDr"),
                new ServiceParameter("dK"),
                new ServiceParameter("DK"),
                new ServiceParameter("V0_Value"),
                new ServiceParameter("V1_Value"),
                new ServiceParameter("V2_Value"),
                new ServiceParameter("V3_Value"),
                new ServiceParameter("Resistance_Value"),
                new ServiceParameter("External_Temp_Cmp"),
                new ServiceParameter("Comp_Damp"),
                new ServiceParameter("Temp_Damp"),
                new ServiceParameter("Resistance_Damp"),
                new ServiceParameter("pK"),
                new ServiceParameter("CK"),
                new ServiceParameter("eK"),
                new ServiceParameter("Reynolds_K"),
                new ServiceParameter("uK"),


                new ServiceParameter("DISCHARGE_COEF_K0"),
                new ServiceParameter("DISCHARGE_COEF_K1"),
                new ServiceParameter("DISCHARGE_COEF_K2"),
                new ServiceParameter("DISCHARGE_COEF_K3"),
                new ServiceParameter("DISCHARGE_COEF_K4"),
                new ServiceParameter("DISCHARGE_COEF_K5"),

                new ServiceParameter("EXPANSION_FACT_COEF_K0"),
                new ServiceParameter("EXPANSION_FACT_COEF_K1"),
                new ServiceParameter("EXPANSION_FACT_COEF_K2"),
                new ServiceParameter("EXPANSION_FACT_COEF_K3"),
                new ServiceParameter("EXPANSION_FACT_COEF_K4"),
                new ServiceParameter("EXPANSION_FACT_COEF_K5"),

                new ServiceParameter("VISCOSITY_COEF_K0"),
                new ServiceParameter("VISCOSITY_COEF_K1"),
                new ServiceParameter("VISCOSITY_COEF_K2"),
                new ServiceParameter("VISCOSITY_COEF_K3"),
                new ServiceParameter("VISCOSITY_COEF_K4"),
                new ServiceParameter("VISCOSITY_COEF_K5"),

                new ServiceParameter("DENSITY_COEF0_K0"),
                new ServiceParameter("DENSITY_COEF0_K1"),
                new ServiceParameter("DENSITY_COEF0_K2"),
                new ServiceParameter("DENSITY_COEF0_K3"),
                new ServiceParameter("DENSITY_COEF0_K4"),
                new ServiceParameter("DENSITY_COEF0_K5"),

                new ServiceParameter("DENSITY_COEF1_K0"),
                new ServiceParameter("DENSITY_COEF1_K1"),
                new ServiceParameter("DENSITY_COEF1_K2"),
                new ServiceParameter("DENSITY_COEF1_K3"),
                new ServiceParameter("DENSITY_COEF1_K4"),
                new ServiceParameter("DENSITY_COEF1_K5"),

                new ServiceParameter("DENSITY_COEF2_K0"),
                new ServiceParameter("DENSITY_COEF2_K1"),
                new ServiceParameter("DENSITY_COEF2_K2"),
                new ServiceParameter("DENSITY_COEF2_K3"),
                new ServiceParameter("DENSITY_COEF2_K4"),
                new ServiceParameter("DENSITY_COEF2_K5"),

            };
        }
    }

    /// <summary>
    /// A parameter whose device value may arrive either as packed-ASCII bytes or as an already
    /// decoded string; both end up as a StringValue.
    /// </summary>
    public class PackedASCIIServiceParameter : ServiceParameter
    {
        public PackedASCIIServiceParameter(string id) : base(id)  { }

        public override bool Read(IParameterAccess access)
        {
            // Cleared first so a failed or unsupported read never leaves the previous value in
            // place.
            this.Value = null;
            try
            {
                var data = access.Read(this.ID);
                // ErrorInfo is copied before the value is examined, so it is kept even when
                // decoding throws later.
                this.ErrorInfo = data.ErrorInfo;
                var value = data.Value;
                if (value != null)
                {
                    if(value is BinaryByteArrayValue)
                    {
                        var strValue = value as BinaryByteArrayValue;
                        // Decodes the whole array from index 0. An empty array makes
                        // UnpackAsciiString throw, and the catch below turns that into a false
                        // result.
                        var res = HartDataConverter.UnpackAsciiString(strValue.Value.Count(), strValue.Value, 0);
                        this.Value = new StringValue(res);
                    }
                    else if(value is StringValue)
                    {
                        // A string is copied into a new StringValue; a value of any other type
                        // leaves Value null, and Read returns false.
                        var strValue = value as StringValue;
                        this.Value = new StringValue(strValue.Value);
                    }
                }
            }
            catch 
            {
                this.Value = null; // ErrorInfoがあろうとなかろうと、ごつっとValueをnullにしている。※エラー発生時。
            }
            // True only when one of the two branches produced a value.
            return (this.Value != null);
        }
    }

    /// <summary>
    /// Static helpers for the 6-bit packed-ASCII layout, where each group of three bytes carries
    /// four consecutive characters, most significant bits first.
    /// </summary>
    public class HartDataConverter
    {
        /// <summary>
        /// Walks dwLength bytes from offsetIndex. nCount tracks the position inside each three-byte
        /// group, and tmp carries the leftover bits of one byte into the next character. Example:
        /// bytes 0x04 0x20 0xC4 give the 6-bit codes 1, 2, 3, 4 and decode to "ABCD". A length that
        /// is not a multiple of three emits one character per leftover byte and drops the
        /// unfinished bits.
        /// </summary>
        public static string UnpackAsciiString(int dwLength, byte[] pbyData, int offsetIndex)
        {
            // A zero length and null data both raise ArgumentNullException; a negative offset or a
            // range past the array end raises an index exception from the loop.
            if(dwLength == 0 || pbyData == null)
            {
                throw new System.ArgumentNullException();
            }

            int tmp = 0;                // 作業用テンポラリ変数
            int nCount = 0;
            int i;

            i = offsetIndex;

            string csData = "";

            // The bound is dwLength + offsetIndex, so offsetIndex shifts the window without
            // shortening it.
            while (i < dwLength + offsetIndex)
            {
                // Each pass emits one or two characters, and the slot after the last real one
                // holds '\0' to mark where the output stops.
                char[] cstr = new char[3]; // NULL文字も含めるので要素数3

                switch (nCount)
                {
                    case 0:
                        tmp = pbyData[i]; // １バイト目
                        // The top six bits of the first byte form the first character; its low two
                        // bits are saved in tmp as bits 4-5 of the next character.
                        cstr[0] = (char)((tmp & 0xfc) >> 2);
                        tmp = (pbyData[i] & 0x03) << 4;
                        // Codes 0x00-0x1F become 0x40-0x5F ('@' to '_'), while codes 0x20-0x3F
                        // stay as space to '?'. This restores the printable range 0x20-0x5F from
                        // six bits, so a decoded character is never zero.
                        if ((cstr[0] & 0x20) == 0)
                            cstr[0] |= (char)0x40;
                        cstr[1] = '\0';
                        ++i;
                        ++nCount;
                        break;
                    case 1:
                        // The high nibble of the second byte joins the two saved bits to complete
                        // character two; the low nibble becomes bits 2-5 of character three.
                        tmp |= (pbyData[i] & 0xf0) >> 4; // ２バイト目
                        cstr[0] = (char)(tmp & 0x3f);
                        tmp = (pbyData[i] & 0x0f) << 2;
                        if ((cstr[0] & 0x20) == 0)
                            cstr[0] |= (char)0x40;
                        cstr[1] = '\0';
                        ++i;
                        ++nCount;
                        break;
                    case 2:
                        // In the third byte, the top two bits finish character three and the low
                        // six bits are character four, so this case outputs two characters and
                        // restarts the group.
                        tmp |= (pbyData[i] & 0xc0) >> 6; // ３バイト目
                        cstr[0] = (char)(tmp & 0x3f);
                        cstr[1] = (char)(pbyData[i] & 0x3f);
                        cstr[2] = '\0';
                        if ((cstr[0] & 0x20) == 0)
                            cstr[0] |= (char)0x40;
                        if ((cstr[1] & 0x20) == 0)
                            cstr[1] |= (char)0x40;
                        ++i;
                        nCount = 0;
                        break;
                    default:
                        throw new System.ArgumentException();
                }
                // NULL文字を探す
                int sz = 0;
                // Finds the '\0' marker to learn how many characters this pass produced. Decoded
                // characters are never zero, so the first zero is always the marker.
                for (int j = 0; j < 3; ++j)
                {
                    if (cstr[j] == 0x20)
                    {
                        cstr[j] = ' '; // スペースは安全なのでそのまま入れる。
                    }

                    if (cstr[j] == 0x00)
                    {
                        sz = j;
                        break;
                    }

                }
                // Appends the one or two characters of this pass to the running result.
                csData += new string(cstr, 0, sz); // NULL文字より前の文字だけを追加
            }
            return csData;
        }

        /// <summary>
        /// Writes dwPackedLength bytes into pbsResultHexString starting at offsetIndex, taking four
        /// characters of pcData for every three bytes. Example: dwPackedLength 6 consumes the first
        /// 8 characters. pcData needs at least that many characters, and the target array needs
        /// room up to offsetIndex + dwPackedLength.
        /// </summary>
        public static void PackAsciiString(int dwPackedLength, int offsetIndex, byte[] pbsResultHexString, string pcData)
        {
            if (dwPackedLength <= 0 || pcData == null)
            {
                throw new System.ArgumentNullException();
            }

            if (offsetIndex < 0 || pbsResultHexString == null)
            {
                throw new System.ArgumentNullException();
            }

            // Only whole three-byte groups are accepted.
            if (dwPackedLength % 3 != 0)
            {
                throw new System.ArgumentException();
            }

            int nLength = 4 * (dwPackedLength / 3);
            // Upper-casing matters because only the low six bits are kept: 'a' (0x61) would become
            // 0x21 and decode as '!', while 'A' (0x41) becomes 0x01 and decodes back to 'A'.
            pcData = pcData.ToUpper(); // これで大文字の文字列に変換

            for (byte i = 0; i < (byte)nLength / 4; i++)
            {
                byte[] byData = new byte[4];
                for (int j = 0; j < 4; j++) // 文字コード６ビットを抜き出す
                {
                    byData[j] = (byte)((byte)pcData[4 * i + j] & 0x3f);
                }

                // パック
                byte byResult = (byte)((byData[0] << 2) + (byData[1] >> 4));
                // The shifts spread each character's six bits across byte boundaries, and the byte
                // casts drop bits pushed past bit 7. Codes 1, 2, 3, 4 give 0x04, 0x20, 0xC4, the
                // bytes UnpackAsciiString turns back into "ABCD".
                pbsResultHexString[offsetIndex + i * 3 + 0] = byResult;
                byResult = (byte)((byData[1] << 4) + (byData[2] >> 2));
                pbsResultHexString[offsetIndex + 1 + i * 3] = byResult;
                byResult = (byte)((byData[2] << 6) + byData[3]);
                pbsResultHexString[offsetIndex + 2 + i * 3] = byResult;
            }
        }
    }
}
