/*
 * Supplies fixed, lazily built tables of read-only parameter definitions: four common string and
 * date entries, forty-five history entries, six entries read from fixed memory addresses, and a
 * read-only list of thirty-nine labels. Each table lives in a private field that stays null until
 * its property is first read. That first read builds the table, and every later read returns the
 * same instance. Initialize does not touch these fields, so tables built before it runs are kept.
 * The label list refers to entries from the three other tables by their display text, in a set
 * order, and covers only part of the history table.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using QualeNor.Model;
using QualeNor.Service.EJX910.Model.Variables;

namespace QualeNor.Service.EJX910.Model
{
    /// <summary>
    /// Overrides the three definition properties of EJX910ServiceVariables and adds
    /// UploadParamLabelList, which is declared here without override and so is reached only through
    /// this type.
    /// </summary>
    public class EJX910Service1Variables : EJX910ServiceVariables
    {
        /// <summary>
        /// Cache for CommonVariablesDefine: null until that getter first runs, then the list that
        /// the getter hands to every caller.
        /// </summary>
        private List<ParameterInfo> commonVariablesDefine;
        /// <summary>
        /// Cache for HistoryVariablesDefine, filled on its first read in the same way.
        /// </summary>
        private List<HistoryParameterInfo> historyVariablesDefine;
        /// <summary>
        /// Cache for MemoryVariablesDefine, filled on its first read in the same way.
        /// </summary>
        private List<MemoryParameterInfo> memoryVariablesDefine;
        /// <summary>
        /// Holds a ReadOnlyCollection wrapper rather than a List. Callers of UploadParamLabelList
        /// therefore cannot add, remove or reorder labels, unlike the three List caches beside it.
        /// </summary>
        private ReadOnlyCollection<LabelInfo> uploadParamLabelList;

        /// <summary>
        /// Only forwards to the base class. The four caches are not cleared, so definitions built
        /// before this call stay in place and are not rebuilt afterwards.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
        }
        /// <summary>
        /// Four entries, each with -1 as the first argument and READ access. The size follows the
        /// type: 32 for each of the three string entries, which format with ":s", and 7 for the
        /// DATEANDTIME entry, which has an empty format string.
        /// </summary>
        public override List<ParameterInfo> CommonVariablesDefine
        {
            get
            {
                // A null field means the list has not been built yet. Once it is assigned, nothing
                // in this class clears it, so the list is built at most once per instance, on the
                // first read.
                if (this.commonVariablesDefine == null) {
                    // 共通変数(EEP・SRAM共通変数)の定義を構築
                    commonVariablesDefine = new List<ParameterInfo>()
                    {
                        new ParameterInfo(-1, "PD Tag"                            , "MIB", "PD_TAG"                     , "", TValueType.VALTYPE_STRING    , 32, false, ":s" , ""         , ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new ParameterInfo(-1, "Sensor Serial Number"             , "STB", "SENSOR_SN"                  , "", TValueType.VALTYPE_STRING    , 32, false, ":s" , ""         , ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new ParameterInfo(-1, "Manufacture Date"                , "STB", "MANUFAC_DATE"               , "", TValueType.VALTYPE_DATEANDTIME, 7 , false, ""    , ""         , ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new ParameterInfo(-1, "Soft rev"                        , "RS" , "SOFT_REV"                   , "", TValueType.VALTYPE_STRING    , 32, false, ":s" , ""         , ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                    };

                }
                // Returns the cached List itself, not a copy. A caller that adds, removes or edits
                // entries changes what every later caller of this property sees.
                return this.commonVariablesDefine;
            }
        }

        /// <summary>
        /// All forty-five entries share the arguments from "STB" through the second "TEST_KEY1",
        /// "2". They differ only in the leading number, the name, the number after "2", the key
        /// string after that number, the suffix string, and the type, size, flag and format.
        /// Standalone entries lead with -1 and have an empty suffix. Grouped entries share the
        /// number after "2": ErrRec nA leads with 0 and suffix "", and ErrRec nB leads with 1 and
        /// suffix "1", both with number n. The four single-precision groups (110, 111, 113, 112)
        /// run 0 to 3, with suffixes "", "1", "2", "3".
        /// </summary>
        public override List<HistoryParameterInfo> HistoryVariablesDefine
        {
            get
            {
                // The integer entries use TEST_KEY3, true as the flag, a size equal to the type
                // width (UINT32 → 4, UINT16 → 2) and a hex format of matching width. Under
                // standard .NET hex formatting, a 2-byte value of 42 prints as 002A and a 4-byte
                // value of 42 as 0000002A. The sixteen SINGLE entries instead use TEST_KEY2, size
                // 4, false and ":G". A new entry should take its key string, size, flag and format
                // from a neighbour of the same type.
                if (this.historyVariablesDefine == null) {
                    // 履歴変数の定義を構築
                    historyVariablesDefine = new List<HistoryParameterInfo>()
                    {
                        new HistoryParameterInfo(-1, "Runtime"                          , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 20, "TEST_KEY3", ""     , TValueType.VALTYPE_UINT32, 4, true , ":X8", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(-1, "Runtime Count"                   , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 30, "TEST_KEY3", ""     , TValueType.VALTYPE_UINT16, 2, true , ":X4", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(-1, "ErrRec Count"                    , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 31, "TEST_KEY3", ""     , TValueType.VALTYPE_UINT16, 2, true , ":X4", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(-1, "MaxMin Count"                    , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 32, "TEST_KEY3", ""     , TValueType.VALTYPE_UINT16, 2, true , ":X4", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(-1, "Runtime@Error(latest)"           , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 21, "TEST_KEY3", ""     , TValueType.VALTYPE_UINT32, 4, true , ":X8", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(0 , "ErrRec 1A"                      , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 1 , "TEST_KEY3", ""     , TValueType.VALTYPE_UINT32, 4, true , ":X8", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(1 , "ErrRec 1B"                      , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 1 , "TEST_KEY3", "1"    , TValueType.VALTYPE_UINT32, 4, true , ":X8", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(0 , "ErrRec 2A"                      , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 2 , "TEST_KEY3", ""     , TValueType.VALTYPE_UINT32, 4, true , ":X8", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(1 , "ErrRec 2B"                      , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 2 , "TEST_KEY3", "1"    , TValueType.VALTYPE_UINT32, 4, true , ":X8", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(0 , "ErrRec 3A"                      , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 3 , "TEST_KEY3", ""     , TValueType.VALTYPE_UINT32, 4, true , ":X8", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(1 , "ErrRec 3B"                      , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 3 , "TEST_KEY3", "1"    , TValueType.VALTYPE_UINT32, 4, true , ":X8", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(0 , "ErrRec 4A"                      , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 4 , "TEST_KEY3", ""     , TValueType.VALTYPE_UINT32, 4, true , ":X8", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(1 , "ErrRec 4B"                      , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 4 , "TEST_KEY3", "1"    , TValueType.VALTYPE_UINT32, 4, true , ":X8", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(0 , "ErrRec 5A"                      , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 5 , "TEST_KEY3", ""     , TValueType.VALTYPE_UINT32, 4, true , ":X8", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(1 , "ErrRec 5B"                      , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 5 , "TEST_KEY3", "1"    , TValueType.VALTYPE_UINT32, 4, true , ":X8", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(0 , "ErrRec 6A"                      , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 6 , "TEST_KEY3", ""     , TValueType.VALTYPE_UINT32, 4, true , ":X8", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(1 , "ErrRec 6B"                      , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 6 , "TEST_KEY3", "1"    , TValueType.VALTYPE_UINT32, 4, true , ":X8", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(0 , "ErrRec 7A"                      , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 7 , "TEST_KEY3", ""     , TValueType.VALTYPE_UINT32, 4, true , ":X8", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(1 , "ErrRec 7B"                      , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 7 , "TEST_KEY3", "1"    , TValueType.VALTYPE_UINT32, 4, true , ":X8", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(0 , "ErrRec 8A"                      , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 8 , "TEST_KEY3", ""     , TValueType.VALTYPE_UINT32, 4, true , ":X8", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(1 , "ErrRec 8B"                      , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 8 , "TEST_KEY3", "1"    , TValueType.VALTYPE_UINT32, 4, true , ":X8", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(-1, "Interval 1"                      , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 11, "TEST_KEY3", ""     , TValueType.VALTYPE_UINT16, 2, true , ":X4", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(-1, "Interval 2"                      , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 12, "TEST_KEY3", ""     , TValueType.VALTYPE_UINT16, 2, true , ":X4", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(-1, "Interval 3"                      , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 13, "TEST_KEY3", ""     , TValueType.VALTYPE_UINT16, 2, true , ":X4", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(-1, "Interval 4"                      , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 14, "TEST_KEY3", ""     , TValueType.VALTYPE_UINT16, 2, true , ":X4", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(-1, "Interval 5"                      , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 15, "TEST_KEY3", ""     , TValueType.VALTYPE_UINT16, 2, true , ":X4", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(-1, "Interval 6"                      , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 16, "TEST_KEY3", ""     , TValueType.VALTYPE_UINT16, 2, true , ":X4", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(-1, "Interval 7"                      , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 17, "TEST_KEY3", ""     , TValueType.VALTYPE_UINT16, 2, true , ":X4", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(-1, "Interval 8"                      , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 18, "TEST_KEY3", ""     , TValueType.VALTYPE_UINT16, 2, true , ":X4", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(0 , "DPcomp Max"                    , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 110, "TEST_KEY2", ""    , TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(1 , "DPcomp Min"                    , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 110, "TEST_KEY2", "1"   , TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(2 , "SPcomp Max"                    , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 110, "TEST_KEY2", "2"   , TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(3 , "SPcomp Min"                    , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 110, "TEST_KEY2", "3"   , TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(0 , "CapTemp Max"                    , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 111, "TEST_KEY2", ""     , TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(1 , "CapTemp Min"                    , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 111, "TEST_KEY2", "1"    , TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(2 , "AmpTemp Max"                    , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 111, "TEST_KEY2", "2"   , TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(3 , "AmpTemp Min"                    , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 111, "TEST_KEY2", "3"   , TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(0 , "Fc@Error"                    , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 113, "TEST_KEY2", ""      , TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(1 , "Fr@Error"                    , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 113, "TEST_KEY2", "1"    , TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(2 , "Fts@Error"                    , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 113, "TEST_KEY2", "2"   , TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(3 , "Fta@Error"                    , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 113, "TEST_KEY2", "3"   , TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(0 , "ext_temp_max"                    , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 112, "TEST_KEY2", ""      , TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(1 , "ext_temp_min"                    , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 112, "TEST_KEY2", "1"    , TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(2 , "flow_max"                    , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 112, "TEST_KEY2", "2"   , TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new HistoryParameterInfo(3 , "flow_min"                    , "STB", "TEST_KEY1", "1", 5249, "TEST_KEY1", "2", 112, "TEST_KEY2", "3"   , TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                    };
                }
                // The group numbered 113 (Fc@Error to Fta@Error) appears before the group numbered
                // 112 (ext_temp_max to flow_min). Code that walks this list in order meets them in
                // that order, not in numeric order.
                return this.historyVariablesDefine;
            }
        }

        /// <summary>
        /// Each entry reads a raw value from a fixed device address. The size argument must match
        /// the value type: 4 bytes for UINT32 (the two ranges, float bits that the report decodes)
        /// and 2 bytes for UINT16. The four counters sit 2 bytes apart, from 0x0040012C up to
        /// 0x00400132, so each one takes exactly its own 2 bytes.
        /// </summary>
        public override List<MemoryParameterInfo> MemoryVariablesDefine
        {
            get
            {
                // All six entries repeat the same "STB" and "TEST_4" strings with empty strings
                // between them, use READ access and true as the flag. They differ only in name,
                // address, type, size and format. The two UINT32 entries are 0x10 bytes apart
                // (0x020010C4 and 0x020010D4), so their 4-byte spans do not overlap. These two
                // format with ":F", while the four counters use the lowercase ":x4".
                if (this.memoryVariablesDefine == null) {
                    // SRAM変数の定義を構築
                    memoryVariablesDefine = new List<MemoryParameterInfo>()
                    {
                          new MemoryParameterInfo("DP Max Range", "STB", "TEST_4", "", "TEST_4", "", 0x020010C4, TValueType.VALTYPE_UINT32, 4, true, ":F"  , "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new MemoryParameterInfo("SP Max Range", "STB", "TEST_4", "", "TEST_4", "", 0x020010D4, TValueType.VALTYPE_UINT32, 4, true, ":F"  , "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new MemoryParameterInfo("Fc Unosc Count", "STB", "TEST_4", "", "TEST_4", "", 0x0040012C, TValueType.VALTYPE_UINT16, 2, true, ":x4"  , "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new MemoryParameterInfo("Fr Unosc Count", "STB", "TEST_4", "", "TEST_4", "", 0x0040012E, TValueType.VALTYPE_UINT16, 2, true, ":x4"  , "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new MemoryParameterInfo("Fc Outside Count", "STB", "TEST_4", "", "TEST_4", "", 0x00400130, TValueType.VALTYPE_UINT16, 2, true, ":x4"  , "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                        , new MemoryParameterInfo("Fr Outside Count", "STB", "TEST_4", "", "TEST_4", "", 0x00400132, TValueType.VALTYPE_UINT16, 2, true, ":x4"  , "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE)
                    };
                }
                // Like the other two getters, returns the cached List itself rather than a copy.
                return this.memoryVariablesDefine;
            }
        }

        /// <summary>
        /// An ordered list of thirty-nine labels. It holds the four common entries, then the two
        /// memory ranges, then the first twenty-nine history entries from Runtime through Interval
        /// 8, and last the four memory counters. The sixteen SINGLE history entries from DPcomp Max
        /// to flow_min have no label in this list.
        /// </summary>
        public ReadOnlyCollection<LabelInfo> UploadParamLabelList
        {
            get
            {
                // Same build-once pattern as the definition getters. The difference is that the
                // cached value is a read-only wrapper, so the list cannot be changed through this
                // property after the first read.
                if (this.uploadParamLabelList == null) {
                    // Every LabelInfo passes the same text twice, and that text equals a display
                    // name in one of the three definition tables. Nothing in this class ties the
                    // two together. Renaming an entry in a table without editing its label here
                    // leaves them out of step.
                    var tmplist = new List<LabelInfo>()
                    {
                          new LabelInfo("PD Tag", "PD Tag")
                        , new LabelInfo("Sensor Serial Number", "Sensor Serial Number")
                        , new LabelInfo("Manufacture Date", "Manufacture Date")
                        , new LabelInfo("Soft rev", "Soft rev")

                        , new LabelInfo("DP Max Range", "DP Max Range")
                        , new LabelInfo("SP Max Range", "SP Max Range")

                        , new LabelInfo("Runtime", "Runtime")
                        , new LabelInfo("Runtime Count", "Runtime Count")
                        , new LabelInfo("ErrRec Count", "ErrRec Count")
                        , new LabelInfo("MaxMin Count", "MaxMin Count")
                        , new LabelInfo("Runtime@Error(latest)", "Runtime@Error(latest)")
                        , new LabelInfo("ErrRec 1A", "ErrRec 1A")
                        , new LabelInfo("ErrRec 1B", "ErrRec 1B")
                        , new LabelInfo("ErrRec 2A", "ErrRec 2A")
                        , new LabelInfo("ErrRec 2B", "ErrRec 2B")
                        , new LabelInfo("ErrRec 3A", "ErrRec 3A")
                        , new LabelInfo("ErrRec 3B", "ErrRec 3B")
                        , new LabelInfo("ErrRec 4A", "ErrRec 4A")
                        , new LabelInfo("ErrRec 4B", "ErrRec 4B")
                        , new LabelInfo("ErrRec 5A", "ErrRec 5A")
                        , new LabelInfo("ErrRec 5B", "ErrRec 5B")
                        , new LabelInfo("ErrRec 6A", "ErrRec 6A")
                        , new LabelInfo("ErrRec 6B", "ErrRec 6B")
                        , new LabelInfo("ErrRec 7A", "ErrRec 7A")
                        , new LabelInfo("ErrRec 7B", "ErrRec 7B")
                        , new LabelInfo("ErrRec 8A", "ErrRec 8A")
                        , new LabelInfo("ErrRec 8B", "ErrRec 8B")
                        , new LabelInfo("Interval 1", "Interval 1")
                        , new LabelInfo("Interval 2", "Interval 2")
                        , new LabelInfo("Interval 3", "Interval 3")
                        , new LabelInfo("Interval 4", "Interval 4")
                        , new LabelInfo("Interval 5", "Interval 5")
                        , new LabelInfo("Interval 6", "Interval 6")
                        , new LabelInfo("Interval 7", "Interval 7")
                        , new LabelInfo("Interval 8", "Interval 8")

                        , new LabelInfo("Fc Unosc Count", "Fc Unosc Count")
                        , new LabelInfo("Fr Unosc Count", "Fr Unosc Count")
                        , new LabelInfo("Fc Outside Count", "Fc Outside Count")
                        , new LabelInfo("Fr Outside Count", "Fr Outside Count")

                    };
                    // Wraps the local list. Once the getter returns, no other reference to tmplist
                    // exists, so the set and order of labels seen through the wrapper cannot
                    // change afterwards.
                    this.uploadParamLabelList = new ReadOnlyCollection<LabelInfo>(tmplist);
                }

                // After the first call, returns the same wrapper instance on every call.
                return this.uploadParamLabelList;
            }
        }
    }
}
