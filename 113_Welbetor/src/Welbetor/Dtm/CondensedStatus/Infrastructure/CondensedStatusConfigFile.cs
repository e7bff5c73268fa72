/*
 * Reads the condensed-status definition CSV and turns its [Condensed Status] section into a list
 * of CondensedStatus rows. Initialize must run before the data property is read. It loads the
 * non-empty rows into the CsvConfigFile and finds the bracketed section labels, then
 * InitCondensedStatusList walks the condensed-status section and stores the rows in
 * CondensedStatusConfigFileData. Each data row gives byte, bit and map columns, up to three parent
 * byte/bit pairs, a used flag, label, help and alarm code. Byte numbers are shifted up by one so
 * that the Device Status row can sit at byte 0, and parent byte numbers are shifted the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Fdt.Dtm.Infrastructure;
using CondensedStatus.Infrastructure;

namespace Welbetor.Dtm.CondensedStatus.Infrastructure
{
    /// <summary>
    /// CSVファイルから読み込んだデータ
    /// </summary>
    public class CondensedStatusConfigFileData
    {
        /// <summary>
        /// Stays null until InitCondensedStatusList finds the condensed-status section.
        /// </summary>
        public List<CondensedStatus> CondensedStatusList { get; set; }
    }

    /// <summary>
    /// CSVファイル
    /// </summary>
    public class CondensedStatusConfigFile
    {
        #region 定数
        /// <summary>
        /// The file name used by the constructor that takes a directory; it is combined with that
        /// directory's full path.
        /// </summary>
        public static string Name = "YKHTNE107Def.csv";

        public static string Label_PublicInformation = "[PUBLIC INFORMATION]";
        public static string Label_ProcessVariables = "[Process Variables]";
        public static string Label_CondensedStatus = "[Condensed Status]";
        #endregion

        #region フィールド

        private CsvConfigFile _csvConfigFile;
        private CondensedStatusConfigFileData _condensedStatusConfigFileData;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path">ファイルパス</param>
        public CondensedStatusConfigFile(string path)
        {
            // Nothing is read here; Initialize loads the file.
            this._csvConfigFile = new CsvConfigFile(path);
            this._condensedStatusConfigFileData = new CondensedStatusConfigFileData();
        }

        /// <summary>
        /// コンストラクタ: the file is looked for by its Name in the device configuration directory.
        /// </summary>
        /// <param name="deviceConfigDirInfo">デバイス設定ファイルのディレクトリ</param>
        public CondensedStatusConfigFile(DirectoryInfo deviceConfigDirInfo)
            : this(Path.Combine(deviceConfigDirInfo.FullName, Name))
        {
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// CSVファイルから取り出したデータ
        /// </summary>
        public CondensedStatusConfigFileData CondensedStatusConfigFileData
        {
            get
            {
                return this._condensedStatusConfigFileData;
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// CSVファイルからデータを取り出す
        /// </summary>
        /// <returns>成功した場合は true, 失敗した場合は false.</returns>
        public bool Initialize()
        {
            // A missing file returns false and leaves the data untouched.
            if (!File.Exists(this._csvConfigFile.Path))
            {
                return false;
            }

            //CSVファイルから空でない行を読み込む
            using (CsvReader reader = new CsvReader(this._csvConfigFile.Path))
            {
                List<string> list = null;

                // ReadRow returning null ends the loop; rows with no cells are not kept.
                while ((list = reader.ReadRow()) != null)
                {
                    if (list == null || list.Count() <= 0)
                    {
                        continue;
                    }

                    this._csvConfigFile.Lines.Add(list);
                }
            }


            // Collects the bracketed section labels with their positions. If there are none, the
            // file cannot be split into sections and loading fails.
            this._csvConfigFile.BracketLabelInfoList = this._csvConfigFile.GetKeyLabelInfoList(this._csvConfigFile.Lines, CsvConfigFile.Pattern_Bracket);
            if (this._csvConfigFile.BracketLabelInfoList.Count() == 0)
            {
                return false;
            }


            if (!InitCondensedStatusList())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Condensedステータスのリストを初期化
        /// </summary>
        private bool InitCondensedStatusList()
        {
            // Without a [Condensed Status] section the list is left unset and loading fails.
            var labelInfo = this._csvConfigFile.BracketLabelInfoList.FirstOrDefault(kv => kv.Label == Label_CondensedStatus);
            if (labelInfo == null)
            {
                return false;
            }
            var retVal = new List<CondensedStatus>();
            // Walks the lines of that section, skipping LabelIndex lines and taking DataCount
            // lines as CsvConfigFile computed them. Each kept row is read up to column 12, so a
            // row needs at least 13 cells.
            foreach (List<string> line in this._csvConfigFile.Lines.Skip(labelInfo.LabelIndex).Take(labelInfo.DataCount))
            {
                //空の行はスキップする
                if (string.IsNullOrEmpty(line[0]))
                {
                    continue;
                }

                //タイトルが存在したらスキップ
                if (line[0] == Label_CondensedStatus)
                {
                    continue;
                }

                //タイトル行だったらスキップ
                if (line[0] == "byte" && line[1] == "bit" && line[2] == "map")
                {
                    continue;
                }
                //コンデンスドステータスが0かコンデンスドステータスは1スタートの場合
                UInt32 byteNum = 0;
                // A Device Status row takes byte 0, and a numeric byte column is shifted by one;
                // for example, "3" becomes byte 4. A byte cell that does not parse drops the row.
                if (line[0] == "Device Status")
                {
                    byteNum = 0;
                }
                else
                {
                    UInt32 byteTmp = 0;
                    if (!CsvConfigFile.TryParse(line[0], out byteTmp))
                    {
                        continue;
                    }
                    byteNum = byteTmp + 1;
                }

                UInt32 bit = 0;
                // A bit cell that does not parse drops the row; bits are not shifted.
                if (!CsvConfigFile.TryParse(line[1], out bit))
                {
                    continue;
                }

                StatusMap map = GetStatusMap(line[2]);
                // Columns 3 to 8 hold up to three parent pairs, laid out as byte, bit, byte, bit,
                // byte, bit.
                ParentInfo[] parentInfo = GetParentInfo(line[3], line[4], line[5], line[6], line[7], line[8]);
                // Only the exact text Used marks a row as used; anything else, including an empty
                // cell, gives NotUsed.
                Use utilize = (line[9] == "Used") ? Use.Used : Use.NotUsed;
                string label = line[10];
                string help = line[11];
                string alarm = line[12];

                var item = new CondensedStatus(byteNum, bit, map, parentInfo, utilize, label, help, alarm);
                retVal.Add(item);
            }

            this._condensedStatusConfigFileData.CondensedStatusList = retVal;
            return true;
        }

        /// <summary>
        /// 親インフォ
        /// </summary>
        private ParentInfo[] GetParentInfo(string p, string p_2, string p_3, string p_4, string p_5, string p_6)
        {
            // Bytes come from the first, third and fifth parent columns and bits from the second,
            // fourth and sixth; empty cells are dropped from each list.
            var parentBytes = GetParentByteArray(p, p_3, p_5);
            var parentBits = GetParentBitArray(p_2, p_4, p_6);

            if (parentBytes != null && parentBits != null)
            {
                return ParentInfo.NewParentArray(parentBytes, parentBits);
            }

            // If all parent byte cells or all parent bit cells are empty, the row gets the single
            // default parent at byte 0, bit 0.
            return ParentInfo.NewParentArray();
        }

        /// <summary>
        /// 空でない親バイト番号を取り出す
        /// </summary>
        private UInt32[] GetParentByteArray(string p1, string p2, string p3)
        {
            var count = 0;
            var list = new List<string>();
            
            if (!string.IsNullOrEmpty(p1))
            {
                list.Add(p1);
                count++;
            }
            if (!string.IsNullOrEmpty(p2))
            {
                list.Add(p2);
                count++;
            }
            if (!string.IsNullOrEmpty(p3))
            {
                list.Add(p3);
                count++;
            }

            if (count != 0)
            {
                var retVal = new UInt32[count];
                var index = 0;
                
                foreach(var parent in list)
                {
                    UInt32 result = 0;
                    // DS stays 0, matching the Device Status row, while a number is shifted by one
                    // like the row byte numbers. For example, a parent of "2" becomes 3, the byte
                    // given to the row whose byte column reads 2.
                    if (!parent.Equals("DS") &&
                        CsvConfigFile.TryParse(parent, out result))
                    {
                        result++;
                    }
                    retVal[index] = result;
                    index++;
                }
                return retVal;
            }
            // Null when all three cells are empty, which sends GetParentInfo to the default
            // parent.
            return null;
        }

        /// <summary>
        /// 空でない親ビット番号を取り出す
        /// </summary>
        private UInt32[] GetParentBitArray(string p1, string p2, string p3)
        {
            var count = 0;
            var list = new List<string>();

            if (!string.IsNullOrEmpty(p1))
            {
                list.Add(p1);
                count++;
            }
            if (!string.IsNullOrEmpty(p2))
            {
                list.Add(p2);
                count++;
            }
            if (!string.IsNullOrEmpty(p3))
            {
                list.Add(p3);
                count++;
            }

            if (count != 0)
            {
                var retVal = new UInt32[count];
                var index = 0;

                foreach (var parent in list)
                {
                    UInt32 result = 0;
                    // Parent bits are not shifted, so a bit cell of 5 gives parent bit 5, matching
                    // the unshifted bit column of the rows.
                    CsvConfigFile.TryParse(parent, out result);
                    retVal[index] = result;
                    index++;
                }
                return retVal;
            }
            return null;
        }

        /// <summary>
        /// Mapのstringからenumを返す
        /// </summary>
        private StatusMap GetStatusMap(string p)
        {
            // The single letters F, C, S and M map to the values of the same name, and N maps to
            // NoEffect; any other text, including an empty cell, gives NotDefined.
            switch (p)
            {
                case "F":
                    return StatusMap.F;
                case "C":
                    return StatusMap.C;
                case "S":
                    return StatusMap.S;
                case "M":
                    return StatusMap.M;
                case "N":
                    return StatusMap.NoEffect;
                default:
                    break;
            }

            return StatusMap.NotDefined;
        }
        #endregion
    }
}
