/*
 * Maps parameter ids to their index, subindex, byte length and type; the static constructor fills
 * the table before first use, and ReadParameter looks ids up here.
 */
using System;
using System.Collections.Generic;

namespace QualeNor.Common.WN100.Models
{
    internal enum ParameterType
    {
        INT,
        FLOAT,
        UINT16,
        PACKEDDATA,
        DATETIME
    }

    class ParameterDefine
    {
        static ParameterDefine()
        {
            ParameterDic = new Dictionary<string, Parameter>();
            // 53 bytes give the 106 hex characters that PackedDataParser indexes.
            ParameterDic.Add("packedData", new Parameter() { Index = 0x0FDC, SubIndex = 0x00, DataLength = 53, ParameterType = ParameterType.PACKEDDATA });
            // Six bytes: four of seconds and two of fraction for DateTimeParser.
            ParameterDic.Add("measurementTime", new Parameter() { Index = 0x0FC2, SubIndex = 0x00, DataLength = 6, ParameterType = ParameterType.DATETIME });
            ParameterDic.Add("measurementPeriod", new Parameter() { Index = 0x0FC1, SubIndex = 0x00, DataLength = 2, ParameterType = ParameterType.UINT16 });
        }

        /// <summary>
        /// The setter lets code in this assembly replace the whole table.
        /// </summary>
        internal static Dictionary<string, Parameter> ParameterDic { get; set; }
    }

    class Parameter
    {
        public UInt16 Index { get; set; }
        public UInt16 SubIndex { get; set; }
        public ParameterType ParameterType { get; set; }
        public int DataLength { get; set; }
    }
}
