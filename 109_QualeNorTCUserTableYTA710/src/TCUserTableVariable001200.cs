/*
 * Registers the STB parameters this variant exchanges by appending five entries to the base
 * class's _commDataList, after the base constructor has received the communication object. Codes
 * run 0 to 4 in the order the entries are added. Four of them get 100-byte response buffers, for
 * temperature and electric tables split by name into points 1–25 and 26–50. The fifth,
 * TC_VALID_POINT, gets a one-byte buffer.
 */
using Welbetor.Dtm.QualeNor.TCUserTable;
namespace QualeNor.TCUserTable.YTA710
{
    public class TCUserTableVariable001200 : TCUserTableVariable
    {
        public TCUserTableVariable001200(ITCUserTableCommunicationFunction comm)
            : base(comm)
        {
            // Each entry's ResponseData length equals its single DataLength value, here 100.
            _commDataList.Add(new CommDataInfo
            {
                Code = 0,
                BlockTag = "STB",
                ParamName = "TC_TEMPERATURE_1_25",
                ElementName = "",
                ResponseData = new byte[100],
                DataLength = new short[] { 100 }
            });
            _commDataList.Add(new CommDataInfo
            {
                Code = 1,
                BlockTag = "STB",
                ParamName = "TC_TEMPERATURE_26_50",
                ElementName = "",
                ResponseData = new byte[100],
                DataLength = new short[] { 100 }
            });
            _commDataList.Add(new CommDataInfo
            {
                Code = 2,
                BlockTag = "STB",
                ParamName = "TC_ELECTRIC_1_25",
                ElementName = "",
                ResponseData = new byte[100],
                DataLength = new short[] { 100 }
            });
            _commDataList.Add(new CommDataInfo
            {
                Code = 3,
                BlockTag = "STB",
                ParamName = "TC_ELECTRIC_26_50",
                ElementName = "",
                ResponseData = new byte[100],
                DataLength = new short[] { 100 }
            });
            // Unlike the table entries, this one holds a single byte, so its buffer and DataLength
            // are both 1.
            _commDataList.Add(new CommDataInfo
            {
                Code = 4,
                BlockTag = "STB",
                ParamName = "TC_VALID_POINT",
                ElementName = "",
                ResponseData = new byte[1],
                DataLength = new short[] { 1 }
            });
        }
    }
}
