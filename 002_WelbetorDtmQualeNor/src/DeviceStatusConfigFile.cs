/*
 * Reads a device's comma-separated .cfg file and turns it into DeviceStatusConfigFileData, which
 * holds status items per diagnostic title and the HART command data tied to them. A constructor
 * picks the file: either a given path, or the name-wise last match of "HT000037<type><rev>*EN.cfg"
 * next to a DLL or in a directory. Initialize then loads every non-empty row into the shared
 * CsvConfigFile, finds the bracketed sections and fills the data. InitDiagInfo must run before
 * InitCommunicationData, because the HART section only accepts symbols that InitDiagInfo has
 * collected into _statusSymNameList from PARAM lines.
 */
using Fdt.Dtm.Infrastructure;
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Welbetor.Dtm.QualeNor
{
    public class DeviceStatusConfigFile
    {
        /// <summary>
        /// パースCSV ユニーク判定用定義
        /// </summary>
        private List<string> _statusSymNameList;

        /// <summary>
        /// Holds the chosen path, the parsed rows and the bracket-label index. Every Init step
        /// slices its section out of these rows.
        /// </summary>
        private CsvConfigFile _configFile;
        /// <summary>
        /// Filled piece by piece by InitDiagInfo and InitCommunicationData, so it is only complete
        /// after Initialize returns true.
        /// </summary>
        private DeviceStatusConfigFileData _configFileData;

        public DeviceStatusConfigFileData ConfigFileData { get { return _configFileData; } }

        /// <summary>
        /// Four characters of device type followed by two of revision. For example,
        /// "Welbetor.Dtm.QualeNor._1A2B03.dll" gives DevTypeId "1A2B" and DevRev "03".
        /// </summary>
        private static string Pattern_QualeNorDllName = "Welbetor.Dtm.QualeNor._(?<DevTypeId>[0-9|a-z|A-Z]{4})(?<DevRev>[0-9|a-z|A-Z]{2}).dll";
        /// <summary>
        /// TITLE and PARAM match to the end of the joined record. STR, ALM and HELP use lazy
        /// quotes, so each stops at its own closing quote. VAL needs a 0x hex literal.
        /// </summary>
        private static string Pattern_Title = "TITLE=\\'.+\\'";
        private static string Pattern_Param = "PARAM=.+";
        private static string Pattern_Val = "VAL=0x[\\da-fA-F]+";
        private static string Pattern_Str = "STR=\\'.*?\\'";
        private static string Pattern_Alm = "ALM=\\'.*?\\'";
        private static string Pattern_Help = "HELP=\\'.*?\\'";
        private static string Label_GenInfo = "[GEN_INFO]";
        private static string Label_DiagInfo = "[DIAG_INFO]";
        private static string Label_AddInfo = "[ADD_INFO]";
        private static string Label_HartCmd = "[HART_CMD]";
        private static string Label_Title = "TITLE=";
        private static string Label_Param = "PARAM=";
        private static string Title_DeviceStatus = "Device Status";
        private static string Title_HardwareFailure = "Hardware Failure";
        private static string Title_TransducerStatus = "Transducer Status";
        private static string Title_DiagStatus = "Diag Status";
        private static string Title_Configuration = "Configuration";

        public DeviceStatusConfigFile(string path)
        {
            this._statusSymNameList = new List<string>();

            // The path is used as given; Initialize checks whether the file exists.
            _configFile = new CsvConfigFile(path);
            _configFileData = new DeviceStatusConfigFileData();
        }

        public DeviceStatusConfigFile(string dllNameForDeviceIdentify, string assemblyLocationForCfgSearch)
        {
            var strDevTypeId = string.Empty;
            var strDevRev = string.Empty;
            var configFilePath = string.Empty;

            // If the DLL name does not fit the pattern, no search runs and configFilePath stays
            // empty, so Initialize later returns false.
            if (ResolveDeviceIdentify(dllNameForDeviceIdentify, out strDevTypeId, out strDevRev))
            {
                // Example: type 1A2B and revision 03 give the wildcard "HT0000371A2B03*EN.cfg".
                var patternCfgFileName = string.Format("HT000037{0}{1}*EN.cfg", strDevTypeId, strDevRev);
                // The search runs in the folder that contains the given assembly path.
                ResolveLatestRevOfCfgFile(assemblyLocationForCfgSearch, patternCfgFileName, out configFilePath);
            }

            this._statusSymNameList = new List<string>();

            _configFile = new CsvConfigFile(configFilePath);
            _configFileData = new DeviceStatusConfigFileData();
        }

        /// <summary>
        /// Looks for the latest "HT000037&lt;type&gt;&lt;rev&gt;*EN.cfg" in the device configuration
        /// directory; if none is found the path stays empty and Initialize returns false.
        /// </summary>
        public DeviceStatusConfigFile(DirectoryInfo deviceConfigDirInfo, string strDevTypeId, string strDevRev)
        {
            var configFilePath = string.Empty;
            var patternCfgFileName = string.Format("HT000037{0}{1}*EN.cfg", strDevTypeId, strDevRev);
            if (deviceConfigDirInfo != null)
            {
                // Combining the directory with the pattern gives a file path whose Directory is
                // deviceConfigDirInfo, and that is the folder ResolveLatestRevOfCfgFile searches.
                ResolveLatestRevOfCfgFile(Path.Combine(deviceConfigDirInfo.FullName, patternCfgFileName), patternCfgFileName, out configFilePath);
            }

            this._statusSymNameList = new List<string>();

            _configFile = new CsvConfigFile(configFilePath);
            _configFileData = new DeviceStatusConfigFileData();
        }

        /// <summary>
        /// Like Initialize(), and in addition fills StatusItemsCollection with one list per
        /// title, keyed by the title.
        /// </summary>
        public bool Initialize(IEnumerable<string> titles)
        {
            // Kept in a field because InitDiagInfo reads it. It stays set for any later call to
            // Initialize().
            _statusTitles = titles;
            return Initialize();
        }

        private IEnumerable<string> _statusTitles;

        public bool Initialize()
        {
            // A missing file ends here without touching the data. This includes the empty path
            // left by a failed search.
            if (File.Exists(_configFile.Path) == false) { return false; }

            using (var csvReader = new TextFieldParser(_configFile.Path))
            {
                csvReader.TextFieldType = FieldType.Delimited;
                csvReader.SetDelimiters(new string[] { "," });
                // Quoted fields may contain commas.
                csvReader.HasFieldsEnclosedInQuotes = true;

                string[] rowBuffer;
                while ((rowBuffer = csvReader.ReadFields()) != null)
                {
                    var columnsInRow = rowBuffer.ToList();
                    if (columnsInRow == null) { continue; }
                    if (columnsInRow.Any() == false) { continue; }

                    // Rows that parse to no fields are skipped above, so Lines holds only rows
                    // with data, and the section slices below index into it by position.
                    _configFile.Lines.Add(columnsInRow);
                }
            }

            _configFile.BracketLabelInfoList = _configFile.GetKeyLabelInfoList(_configFile.Lines, CsvConfigFile.Pattern_Bracket);

            // A file with no bracketed section at all is not in the expected format.
            if (_configFile.BracketLabelInfoList.Count() == 0)
            {
                return false;
            }

            // Device Statusの設定処理
            if (!InitDiagInfo()) { return false; }

            // 通信制御データの設定処理
            if (!InitCommunicationData()) { return false; }

            return true;
        }

        /// <summary>
        /// Returns false only when [DIAG_INFO] is absent; titles with no entry just give empty
        /// lists. Each CreateStatusItemList call also registers PARAM names in _statusSymNameList.
        /// </summary>
        private bool InitDiagInfo()
        {
            var infoDiag = _configFile.BracketLabelInfoList.FirstOrDefault(kv => kv.Label == Label_DiagInfo);
            if (infoDiag == null) { return false; }

            // The TITLE entries are found within this slice, and the same slice is passed to
            // CreateStatusItemList, so their positions line up with it rather than with the whole
            // file.
            var contentDiagInfo
            = _configFile.Lines.Skip(infoDiag.LabelIndex).Take(infoDiag.DataCount).ToList();

            var kvDiagInfo = _configFile.GetKeyLabelInfoList(contentDiagInfo, Pattern_Title);

            // [DeviceStatus]に関する項目は* Device Status*と
            // ident文字列で始まる要素群に格納される項目群である
            _configFileData.DeviceStatusItems
            = CreateStatusItemList(contentDiagInfo, kvDiagInfo, Title_DeviceStatus);

            _configFileData.HardwareFailureItems
                = CreateStatusItemList(contentDiagInfo, kvDiagInfo, Title_HardwareFailure);

            _configFileData.TransducerStatusItems
                = CreateStatusItemList(contentDiagInfo, kvDiagInfo, Title_TransducerStatus);

            _configFileData.DiagStatusItems
                = CreateStatusItemList(contentDiagInfo, kvDiagInfo, Title_DiagStatus);

            _configFileData.ConfigurationItems
                = CreateStatusItemList(contentDiagInfo, kvDiagInfo, Title_Configuration);

            // Extra titles are parsed only when Initialize(titles) supplied them; otherwise
            // StatusItemsCollection is left as it was.
            if (_statusTitles != null)
            {
                _configFileData.StatusItemsCollection = new Dictionary<string, List<StatusItem>>();
                foreach (var title in _statusTitles)
                {
                    // The indexer overwrites, so a title given twice keeps a single list. A title
                    // with no matching TITLE entry gets an empty list.
                    _configFileData.StatusItemsCollection[title]
                        = CreateStatusItemList(contentDiagInfo, kvDiagInfo, title);
                }
            }

            return true;
        }

        /// <summary>
        /// Builds one CommunicationData for each [HART_CMD] row whose symbol was registered as a
        /// PARAM name. Rows with unknown symbols or numbers that do not parse are dropped, and only
        /// a missing section returns false.
        /// </summary>
        private bool InitCommunicationData()
        {
            var infoDev = _configFile.BracketLabelInfoList.FirstOrDefault(kv => kv.Label == Label_HartCmd);
            if (infoDev == null) { return false; }

            var contentHartCmd
             = _configFile.Lines.Skip(infoDev.LabelIndex).Take(infoDev.DataCount).ToList();

            var commDatas = new List<ICommunicationData>();

            foreach (var record in contentHartCmd)
            {
                var confStatusSymbol = string.Empty;
                var strCmdNoWr = string.Empty;
                var strCmdNoRd = string.Empty;
                var strOffset = string.Empty;

                // Field 0 holds "symbol=number", and the number becomes the write command. Fields
                // 3 and 4 hold the read command number and the offset.
                var strSymNameAndCmdNo = record[0].Split(new char[] { '=' });

                // CSVのCmdSymはstatusSymNameListで定義されたローカル定義のステータス名称
                confStatusSymbol = _statusSymNameList.FirstOrDefault(s => { return strSymNameAndCmdNo[0].Trim(new char[] { '\t' }) == s; });

                // The match is exact after trimming only tabs, so any difference in case or
                // surrounding spaces drops the row here.
                if (string.IsNullOrEmpty(confStatusSymbol))
                {
                    // CSVのCmdSym定義は、ローカル定義のステータス名称には見つからなかったので、
                    // データとして情報が不足している
                    continue;
                }

                // CMDシンボルで始まるHART_CMD確定

                UInt32 iCmdNoWrTmp = 0;
                // Parsed as unsigned, then narrowed to short for CommunicationData.
                if (!CsvConfigFile.TryParse(strSymNameAndCmdNo[1], out iCmdNoWrTmp)) { continue; }
                short iCmdNoWr = Convert.ToInt16(iCmdNoWrTmp);

                UInt32 iCmdNoRd = 0;
                if (!CsvConfigFile.TryParse(record[3], out iCmdNoRd)) { continue; }

                UInt32 iOffset = 0;
                if (!CsvConfigFile.TryParse(record[4], out iOffset)) { continue; }

                var commCtrlData
                     = new CommunicationData(confStatusSymbol, iCmdNoWr, iCmdNoRd, iOffset);

                commDatas.Add(commCtrlData);
            }

            // Replaces any earlier list. It is empty if no row qualified.
            _configFileData.CommunicationData = commDatas;
            return true;
        }

        /// <summary>
        /// Uses the first TITLE entry whose label contains title as a substring, slices its rows,
        /// and walks each PARAM block. Inside a block, PARAM= sets the current name, and every
        /// later record with a valid VAL becomes a StatusItem under that name.
        /// </summary>
        private List<StatusItem> CreateStatusItemList(List<List<string>> lines, List<KeyLabelInfo> lblInfoLst, string title)
        {
            var statusItems = new List<StatusItem>();

            // CSVファイル内の各パラメータ情報を格納します
            var deviceStatusInfo = lblInfoLst.FirstOrDefault(kv => kv.Label.Contains(title));

            // CSVファイル内の[xxxx]に該当するパラメータ情報が存在しないので、終了。
            if (deviceStatusInfo == null) { return statusItems; }

            // * Device Status*と指定された行がコメント行なので、終了。
            if (deviceStatusInfo.IsCommentLine) { return statusItems; }

            // The title's rows are sliced from lines by LabelIndex and DataCount, then split into
            // PARAM blocks the same way.
            var cntntDevStatus
                =                                     lines.Skip(deviceStatusInfo.LabelIndex).Take(deviceStatusInfo.DataCount).ToList();

            var kvDevStatus = _configFile.GetKeyLabelInfoList(cntntDevStatus, Pattern_Param);
            foreach (var kvProp in kvDevStatus)
            {
                var cntntProp = cntntDevStatus.Skip(kvProp.LabelIndex).Take(kvProp.DataCount);
                // Reset for each PARAM block, so records that come before the block's PARAM= line
                // carry an empty name.
                var paramName = string.Empty;

                foreach (var rcrdProp in cntntProp)
                {
                    var ofsLstCount = rcrdProp.Count();

                    var strValue = string.Empty;
                    var strString = string.Empty;
                    var strAlm = string.Empty;
                    var strHelp = string.Empty;

                    var iVal = 0u;
                    var iStatus = 0u;

                    // Fields are joined back with commas so the key=value patterns can match
                    // anywhere in the record, whatever column they were in.
                    var strRcrdProp = string.Join(",", rcrdProp);

                    // Records starting with # are comments. A record that is exactly DISPLAY_ALARM
                    // is also skipped.
                    if (strRcrdProp.FirstOrDefault() == '#') { continue; }

                    if (strRcrdProp == "DISPLAY_ALARM") { continue; }

                    var regex_Param = new Regex(Pattern_Param);
                    var match_Param = regex_Param.Match(strRcrdProp);
                    if (match_Param.Success)
                    {
                        // Everything after PARAM= becomes the name; for example, "PARAM=DEV_STAT"
                        // gives "DEV_STAT". Each name is registered once for
                        // InitCommunicationData.
                        paramName = match_Param.Value.Replace(Label_Param, "");

                        if (!_statusSymNameList.Any(s => s == paramName))
                        {
                            _statusSymNameList.Add(paramName);
                        }

                        // A PARAM record yields no item itself.
                        continue;
                    }

                    var regex_Val = new Regex(Pattern_Val);

                    var matchVal = regex_Val.Match(strRcrdProp);
                    if (matchVal.Success)
                    {
                        // Each matched key is cut out and leading commas are trimmed. After VAL,
                        // STR, ALM and HELP only leftover text, such as a WARN marker, remains for
                        // the status test.
                        strRcrdProp = strRcrdProp.Replace(matchVal.Value, "");
                        strRcrdProp = strRcrdProp.TrimStart(new char[] { ',' });

                        strValue = matchVal.Value.Replace("VAL=", "");

                        // A VAL that TryParse rejects drops the whole record.
                        if (!CsvConfigFile.TryParse(strValue, out iVal)) { continue; }
                    }

                    var regex_Str = new Regex(Pattern_Str);
                    var matchStr = regex_Str.Match(strRcrdProp);
                    if (matchStr.Success)
                    {
                        strRcrdProp = strRcrdProp.Replace(matchStr.Value, "");
                        strRcrdProp = strRcrdProp.TrimStart(new char[] { ',' });

                        strString = matchStr.Value.Replace("STR=", "");
                        // Enclosing single quotes are stripped; for example, STR='Open' gives
                        // Open.
                        strString = strString.Trim(new char[] { '\'' });
                    }

                    var regex_Alm = new Regex(Pattern_Alm);
                    var matchAlm = regex_Alm.Match(strRcrdProp);
                    if (matchAlm.Success)
                    {
                        strRcrdProp = strRcrdProp.Replace(matchAlm.Value, "");
                        strRcrdProp = strRcrdProp.TrimStart(new char[] { ',' });

                        strAlm = matchAlm.Value.Replace("ALM=", "");
                        strAlm = strAlm.Trim(new char[] { '\'' });
                    }

                    var regex_Help = new Regex(Pattern_Help);
                    var matchHelp = regex_Help.Match(strRcrdProp);
                    if (matchHelp.Success)
                    {
                        strRcrdProp = strRcrdProp.Replace(matchHelp.Value, "");
                        strRcrdProp = strRcrdProp.TrimStart(new char[] { ',' });

                        strHelp = matchHelp.Value.Replace("HELP=", "");

                        // これはシングルコーテーションを除去するための処理
                        strHelp = strHelp.Trim(new char[] { '\'' });

                        // 文字列\nを改行に変換
                        strHelp = strHelp.Replace(@"\n", "\n");
                    }

                    // Example: "VAL=0x04,STR='Open',ALM='A1',HELP='Check\nwire',WARN" leaves
                    // "WARN" after the cuts, so the status is 1. With no WARN in the leftover
                    // text, the status is 2.
                    int iAlm = strRcrdProp.Contains("WARN") ? 1 : 2;
                    iStatus = Convert.ToUInt32(iAlm);

                    // Only records with a VAL produce an item; records with text only are dropped
                    // after parsing.
                    if (!string.IsNullOrEmpty(strValue))
                    {
                        var statusItem = new StatusItem(paramName, iVal, strString, strAlm, strHelp, iStatus);

                        statusItems.Add(statusItem);
                    }
                }
            }

            return statusItems;
        }

        /// <summary>
        /// Both outs stay empty when the name does not match. A match always fills both groups,
        /// since neither is optional.
        /// </summary>
        private bool ResolveDeviceIdentify(string dllNameForDeviceIdentify, out string strDevTypeId, out string strDevRev)
        {
            strDevTypeId = string.Empty;
            strDevRev = string.Empty;

            var regex = new Regex(DeviceStatusConfigFile.Pattern_QualeNorDllName);
            var match = regex.Match(dllNameForDeviceIdentify);
            if (match.Success == false)
            {
                return false;
            }

            var groupDevTypeId = match.Groups["DevTypeId"];
            if (groupDevTypeId.Success == false)
            {
                return false;
            }
            else
            {
                strDevTypeId = groupDevTypeId.Value;
            }

            var groupDevRev = match.Groups["DevRev"];
            if (groupDevRev.Success == false)
            {
                return false;
            }
            else
            {
                strDevRev = groupDevRev.Value;
            }

            return true;
        }

        /// <summary>
        /// Searches the directory that contains the given path, not the path itself. Matches are
        /// sorted by name in descending order and the first is taken; for example, "...0302EN.cfg"
        /// wins over "...0301EN.cfg". When nothing matches, FirstOrDefault yields null, and the
        /// exception from reading its name is caught like any other, so the path stays empty and
        /// false is returned.
        /// </summary>
        private bool ResolveLatestRevOfCfgFile(string assemblyLocationForCfgSearch, string patternCfgFileName, out string latestCfgFilePath)
        {
            latestCfgFilePath = string.Empty;

            try
            {
                var fileInfo = new FileInfo(assemblyLocationForCfgSearch);
                var latestCfgFile
                    = fileInfo.Directory.EnumerateFiles(patternCfgFileName)
                        .OrderByDescending(f => f.Name);
                latestCfgFilePath = latestCfgFile.FirstOrDefault().FullName;

                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
