/*
 * Static in-memory version of the CommInterface call names. Named reads and writes go through
 * dbDic as hex text keyed by "BlockTag_ParaName_ElemName". The data set round-trips through one
 * static array, and index reads, index writes, enum lookups and close return 0 with no effect. All
 * state is static and shared by every caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.Functions
{
    /// <summary>
    /// Communication interface invocation
    /// </summary>
    public class CommInterfaceMock
    {
        /// <summary>
        /// Holds the last array passed to StoreDataSet. RestoreDataSet hands back this same
        /// reference, and it is null before any store.
        /// </summary>
        static ManagedDataSet[] dataSetArray;

        /// <summary>
        /// Must be assigned before CommExReadFF or CommExWriteFF runs. Values are uppercase hex
        /// strings.
        /// </summary>
        public static Dictionary<String,string> dbDic;

        public CommInterfaceMock()
        {}

        public static int CloseActiveXControlRequest()
        {
            return 0;
        }

        public static int CommExReadFF(
        string strBlockTag,
        string strParaName,
        string strElemName,
        ref byte[] byteArray,
        ref short[] dataLe)
        {
            // A missing key gives a default pair whose Value is null, so the buffers stay as
            // passed and 0 is still returned. Example: "0A1B" sets the length to 4/2 = 2 and the
            // bytes to 0x0A, 0x1B.
            var db =  dbDic.Where(t => t.Key == strBlockTag + "_" + strParaName + "_" + strElemName).FirstOrDefault().Value;
            if(db != null)
            {
                dataLe = new short[] { (short)(db.Length/2) };
                byteArray = ConvertHexStringToBytes(db);
            }
            return 0;
        }

        public static int CommExWriteFF(
        string strBlockTag,
        string strParaName,
        string strElemName,
        byte[] byteArray,
        short dataLen)
        {
            // A null array stores an empty string. dataLen is not used, and the whole array is
            // written.
            string tempVal = BytesToHexString(byteArray);
            dbDic[strBlockTag + "_" + strParaName + "_" + strElemName] = tempVal;

            return 0;
        }

        public static int CommReadFF(
        ushort index,
        ushort subindex,
        ref byte[] byteArray,
        ref short[] dataLen)
        {
            return 0;
        }

        public static void CommunicationDevice(
            short cmd,
            byte[] byteRequest,
            ref byte[] byteResponse)
        {
            byteResponse = null;
        }

        public static int CommWriteFF(
        ushort index,
        ushort subindex,
        byte[] byteArray,
        short dataLen)
        {
            return 0;
        }

        public static int GetEnumList(
        string strBlockTag,
        string strParaName,
        string strElemName,
        List<CommEnumListItem> pEnumList)
        {
            return 0;
        }

        public static int GetStrOfEnumHelp(
        string strBlockTag,
        string strParaName,
        string strElemName,
        List<string> pEnumHelpList)
        {
            return 0;
        }

        public static int GetTagName(ref string tagName)
        {
            // Always reports an empty tag, so AdvanceFunctionAdaptor.DeviceTag queries again on
            // every read.
            tagName = "";
            return 0;
        }

        public static int GetUserInfo(ref ManagedUserInfo userInfo)
        {
            userInfo = new ManagedUserInfo();
            return 0;
        }

        public static int RestoreDataSet(ref ManagedDataSet[] DataSetArray)
        {
            DataSetArray = dataSetArray;
            return 0;
        }

        public static int StoreDataSet(
        ManagedDataSet[] DataSetArray)
        {
            dataSetArray = DataSetArray;
            return 0;
        }

        private static byte[] ConvertHexStringToBytes(string value)
        {
            List<byte> hexBytes = new List<byte>();

            // Takes two characters at a time, so with an odd length the last character is dropped:
            // "ABC" gives one byte, 0xAB. Non-hex text throws FormatException.
            for (int i = 0, length = value.Length - 1; i < length; i = i + 2)
            {
                hexBytes.Add(byte.Parse(value.Substring(i, 2), System.Globalization.NumberStyles.HexNumber));
            }

            return hexBytes.ToArray();
        }

        private static string BytesToHexString(byte[] bytes)
        {
            StringBuilder hexString = new StringBuilder();
            if (bytes != null)
            {
                foreach (byte b in bytes)
                {
                    // Writes two uppercase digits per byte, so 10 becomes "0A", the form
                    // ConvertHexStringToBytes reads back.
                    hexString.AppendFormat("{0:X2}", b);
                }
            }

            return hexString.ToString();
        }
    }



   
}
