/*
 * Holds one mapping row that ties a HART block and id to an FF block, parameter and element. The
 * FF data type, value type and length are kept as raw strings, and a flag records whether the
 * parameter is read by index.
 */
using Welbetor.IA.AdvFunc.FF.Datatypes;
using IaType  = Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.Rcct4.FF.ParameterInfoBuilder
{
    #region FF File Information class
    class FFParameterDefineInfo
    {
        internal string HartBlock { get; set; }
        internal string HartId { get; set; }
        internal string FFBlock { get; set; }
        internal string FFParameterName { get; set; }
        internal string FFElementName { get; set; }
        internal string FFDataType { get; set; }
        internal string FFvalueType { get; set; }
        /// <summary>
        /// The length stays a string; nothing here parses or range-checks it.
        /// </summary>
        internal string FFDataLength { get; set; }
        internal bool IsReadByIndex { get; set; }

        /// <summary>
        /// Used for rows that carry no index flag, so IsReadByIndex is left false.
        /// </summary>
        internal FFParameterDefineInfo(string hartBlock, string hartId, string ffBlock, string ffParameterName,
            string ffElementName, string dataType, string valueType, string dataLength)
        {
            this.HartBlock = hartBlock;
            this.HartId = hartId;
            this.FFBlock = ffBlock;
            this.FFParameterName = ffParameterName;
            this.FFElementName = ffElementName;
            this.FFDataType = dataType;
            this.FFvalueType = valueType;
            this.FFDataLength = dataLength;
            this.IsReadByIndex = false;
        }

        internal FFParameterDefineInfo(string hartBlock, string hartId, string ffBlock, string ffParameterName,
            string ffElementName, string dataType, string valueType, string dataLength, string isReadByIndex)
        {
            this.HartBlock = hartBlock;
            this.HartId = hartId;
            this.FFBlock = ffBlock;
            this.FFParameterName = ffParameterName;
            this.FFElementName = ffElementName;
            this.FFDataType = dataType;
            this.FFvalueType = valueType;
            this.FFDataLength = dataLength;
            // The comparison is exact and case-sensitive: only "True" sets the flag, while "true",
            // "1", empty or null all give false.
            this.IsReadByIndex = isReadByIndex == "True";
        }
    }
    #endregion
}
