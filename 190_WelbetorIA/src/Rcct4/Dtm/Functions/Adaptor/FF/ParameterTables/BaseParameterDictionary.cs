/*
 * Turns parameter definition rows, supplied by a subclass, into FFParameterInfo objects and
 * answers lookups between HART and FF identities. GetFFParameters builds a dictionary keyed by
 * HartId from every row. GetFFInfoByHartInfo and GetHartInfoByFFInfo scan the rows for the first
 * match. Each public method fetches the row list again through GetParematerDicCells, so no state
 * is kept between calls.
 */
namespace Welbetor.IA.Rcct4.Dtm.Functions.Adaptor.FF.ParameterTables {
    using Welbetor.IA.AdvFunc.FF.Datatypes;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.Rcct4.FF.ParameterInfoBuilder;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// リソースファイルで設定したパラメータの情報を管理クラス
    /// </summary>
    public abstract class BaseParameterDictionary : IParameterDictionary {
        /// <summary>
        /// Supplies the definition rows; their text fields must hold enum member names and a short
        /// number for the conversions below to succeed.
        /// </summary>
        internal abstract List<FFParameterDefineInfo> GetParematerDicCells();

        /// <summary>
        /// パラメータ情報取得
        /// </summary>
        public Dictionary<string, FFParameterInfo> GetFFParameters() {
            List<FFParameterDefineInfo> tables = this.GetParematerDicCells();
            Dictionary<string, FFParameterInfo> ret = new Dictionary<string, FFParameterInfo>();

            for (int i = 0; i < tables.Count;i++ ) {
                FFParameterInfo info = new FFParameterInfo();
                info.ID = tables[i].HartId;
                info.Block = new Block { Name = tables[i].FFBlock };
                info.ParameterName = tables[i].FFParameterName;
                info.SymbolName = tables[i].FFParameterName;
                info.ParameterElementName = tables[i].FFElementName;
                // Enum.Parse throws when the text names no member of the enum, and short.Parse
                // throws on non-numeric or out-of-range text, so one bad row aborts the whole
                // build.
                info.Type = (ParameterValueType)Enum.Parse(typeof(ParameterValueType), tables[i].FFDataType);
                info.DataValueType = (Datatype)Enum.Parse(typeof(Datatype), tables[i].FFvalueType);
                info.DataLength = short.Parse(tables[i].FFDataLength);
                info.IsReadByIndex = tables[i].IsReadByIndex;

                // Add throws on a repeated HartId, so every row must carry a distinct HartId.
                ret.Add(info.ID, info);
            }
            return ret;
        }

        public bool GetFFInfoByHartInfo(string hartBlock, string hartId, out FFParameterInfo ffParameterInfo) {
            var result = false;
            // Assigned before the scan so that when nothing matches, the out value is a blank
            // object rather than null.
            ffParameterInfo = new FFParameterInfo();
            var defineList = this.GetParematerDicCells();
            for (int i = 0; i < defineList.Count; i++) {
                // The first row matching both block and id wins, and any later duplicates are
                // ignored.
                if ((IsSameBloc(defineList[i].HartBlock, hartBlock)) && defineList[i].HartId == hartId) {
                    ffParameterInfo.ID = defineList[i].HartId;
                    ffParameterInfo.Block = new Block { Name = defineList[i].FFBlock };
                    ffParameterInfo.ParameterName = defineList[i].FFParameterName;
                    ffParameterInfo.SymbolName = defineList[i].FFParameterName;
                    ffParameterInfo.ParameterElementName = defineList[i].FFElementName;
                    ffParameterInfo.Type = (ParameterValueType)Enum.Parse(typeof(ParameterValueType), defineList[i].FFDataType);
                    ffParameterInfo.DataValueType = (Datatype)Enum.Parse(typeof(Datatype), defineList[i].FFvalueType);
                    ffParameterInfo.DataLength = short.Parse(defineList[i].FFDataLength);
                    ffParameterInfo.IsReadByIndex = defineList[i].IsReadByIndex;
                    result = true;
                    break;
                }
            }
            return result;
        }

        private bool IsSameBloc(string block1,string block2) {
            // どちらもnullまたは空の場合はtrue
            if (string.IsNullOrEmpty(block1)&& string.IsNullOrEmpty(block2)) return true;

            // The comparison is ordinal and case-sensitive: (null, "") is equal through the line
            // above, but ("A", null) or ("a", "A") is not.
            return (block1 == block2);
        }

        public bool GetHartInfoByFFInfo(string ffId, out string hartBlock, out string hartId) {
            var result = false;
            hartBlock = String.Empty;
            hartId = String.Empty;

            var defineList = this.GetParematerDicCells();
            for (int i = 0; i < defineList.Count; i++) {
                // The match is made on the HartId column, so a found hartId always equals ffId; on
                // no match both outputs stay empty strings.
                if (defineList[i].HartId == ffId) {
                    hartBlock = defineList[i].HartBlock;
                    hartId = defineList[i].HartId;
                    result = true;
                    break;
                }
            }
            return result;
        }
    }
}
