/*
 * Holds CSV-style configuration rows as lists of cells and indexes their label rows.
 * GetKeyLabelInfoList finds each row whose first cell matches a regex, such as Pattern_Bracket for
 * bracketed headings, and records the label text, its row index, how many rows it spans and
 * whether it starts with the comment prefix. The constructor sets "#" as that prefix and empty
 * lists, and the base Initialize returns false. TryParse reads decimal or 0x-prefixed hex text
 * into a uint.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Fdt.Dtm.Infrastructure
{
    public class CsvConfigFile
    {
        /// <summary>
        /// Unanchored and non-greedy, so it matches a bracketed part with at least one character
        /// inside anywhere in a cell: "x[a]y" matches, "[]" does not.
        /// </summary>
        public static string Pattern_Bracket = @"\[.+?\]";     //見出し兼変数

        /// <summary>
        /// Prefix that marks a label cell as a comment in GetKeyLabelInfoList.
        /// </summary>
        private string _commentString;
        private string _path;
        private List<List<string>> _lines;
        private List<KeyLabelInfo> _bracketLabelInfoList;       //Keyと行数情報
      
        public CsvConfigFile(string path)
        {
            _commentString = "#";
            _path = path;
            _lines = new List<List<string>>();
            _bracketLabelInfoList = new List<KeyLabelInfo>();
        }

        #region Properties
        public string CommentString
        {
            get { return _commentString; }
            set { this._commentString = value; }
        }

        public string Path
        {
            get { return _path; }
            set { this._path = value; }
        }
        public List<List<string>> Lines
        {
            get { return _lines; }
            set { this._lines = value; }
        }
        public List<KeyLabelInfo> BracketLabelInfoList
        {
            get { return _bracketLabelInfoList; }
            set { this._bracketLabelInfoList = value; }
        }
        #endregion
        /// <summary>
        /// The base version loads nothing and reports false.
        /// </summary>
        public virtual bool Initialize()
        {
            return false;
        }

        /// <summary>
        /// DataCount covers the label row itself plus the rows up to the next label or the end:
        /// with 6 rows and labels at rows 1 and 4, label 1 gets 3 and label 4 gets 2, while row 0
        /// before the first label belongs to none. Null lines or an empty pattern give an empty
        /// list, and every row needs at least one cell.
        /// </summary>
        public List<KeyLabelInfo> GetKeyLabelInfoList(List<List<string>> lines, string labelPattern)
        {
            List<KeyLabelInfo> labelInfoList = new List<KeyLabelInfo>();
            if (lines == null) return labelInfoList;
            if (string.IsNullOrEmpty(labelPattern)) return labelInfoList;
            Regex labelRegex = new Regex(labelPattern);

            int prevLabelIndex = -1;
            int dataLineCount = 0;  //見出しに対する行数
            var lineCount = lines.Count();
            int lastIndex = lineCount - 1;
            foreach (int lineIdx in Enumerable.Range(0, lineCount))
            {
                var csvLine = lines[lineIdx];
                if (labelRegex.IsMatch(csvLine[0]))
                {
                    dataLineCount = lineIdx - prevLabelIndex;
                    // The previous label's span is closed only when the next label appears; for
                    // the first label prevLabelIndex is -1, no entry matches and nothing is set.
                    var index = labelInfoList.FindIndex(l => l.LabelIndex == prevLabelIndex);
                    if (index != -1)
                    {
                        (labelInfoList[index]).DataCount = dataLineCount;
                    }
                    prevLabelIndex = lineIdx;
                    //接頭辞#で始まる行は、コメント行とみなす
                    KeyLabelInfo keyLabel = new KeyLabelInfo(csvLine[0], prevLabelIndex);
                    // IndexOf == 0 means the comment string must begin the cell, not merely occur
                    // in it.
                    if (csvLine[0].IndexOf(_commentString) == 0) keyLabel.IsCommentLine = true;
                    labelInfoList.Add(keyLabel);
                }

                // The end of the rows closes the last label's span; a label on the final row gets
                // a DataCount of 1.
                if (lineIdx == lastIndex)
                {
                    dataLineCount = lineCount - prevLabelIndex;
                    var index = labelInfoList.FindIndex(l => l.LabelIndex == prevLabelIndex);
                    if (index != -1)
                    {
                        (labelInfoList[index]).DataCount = dataLineCount;
                    }
                }
            }

            return labelInfoList;
        }

        /// <summary>
        /// A "0x" or "0X" prefix is stripped and the rest is read as hex, e.g. "0x1F" gives 31;
        /// other text is read as decimal. Null, empty, malformed or overflowing text returns false
        /// with answer left at 0.
        /// </summary>
        public static bool TryParse(string text, out uint answer)
        {
            answer = 0;
            if (String.IsNullOrEmpty(text))
                return false; // null cannot be parsed
            try
            {
                if (text.StartsWith("0x", StringComparison.CurrentCultureIgnoreCase))
                {
                    text = text.Substring(2);
                    answer = UInt32.Parse(text, System.Globalization.NumberStyles.AllowHexSpecifier);
                }
                else
                {
                    answer = UInt32.Parse(text);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
    public class KeyLabelInfo
    {
        public bool IsCommentLine { get; set; }
        public string Label { get; set; }
        public int LabelIndex { get; set; }     //ラベル行の行数
        /// <summary>
        /// Stays 0 until GetKeyLabelInfoList sets it.
        /// </summary>
        public int DataCount { get; set; } //ラベルに対するデータ行数

        public KeyLabelInfo(string label, int labelIdx)
        {
            IsCommentLine = false;
            Label = label;
            LabelIndex = labelIdx;
        }
    }
}
