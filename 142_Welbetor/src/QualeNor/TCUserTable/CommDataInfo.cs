using Welbetor.Dtm.QualeNor.TCUserTable;

namespace QualeNor.TCUserTable
{
    public class CommDataInfo
    {
        /// <summary>
        /// This is the key in the response dictionary, so a duplicate Code in one list makes
        /// Dictionary.Add throw.
        /// </summary>
        public byte Code { get;set; }

        public string BlockTag { get;set; }

        public string ParamName { get; set; }

        public string ElementName { get; set; }

        /// <summary>
        /// work to store communication read response data.
        /// </summary>
        public byte[] ResponseData { get; set; }

        /// <summary>
        /// work to store communication read response length.
        /// </summary>
        public short[] DataLength { get; set; }
    }
}
