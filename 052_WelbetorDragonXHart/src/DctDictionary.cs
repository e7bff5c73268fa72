using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Welbetor.Dds.Hart;

namespace Welbetor.DragonX.Hart
{
    /// <summary>
    /// Maps a label through its index: NSI leaves text unchanged; SI finds the text in the non-SI
    /// dictionary and returns the SI entry with the same index.
    /// </summary>
    public class Translater
    {
        DctDictionary SiDct;
        DctDictionary NSiDct;

        /// <summary>
        /// Starts as NSI from the constructor. Translate tests only for NSI, so any other value,
        /// including Auto, makes it look the text up.
        /// </summary>
        public DictionaryType dictionaryType
        {
            get;
            set;
        }

        /// <summary>
        /// Both folders are read here, once. A folder that does not exist leaves that dictionary
        /// with no entries.
        /// </summary>
        public Translater( String NSiPath, String SiPath )
        {
            this.SiDct = new DctDictionary( SiPath );
            this.NSiDct = new DctDictionary( NSiPath );
            this.dictionaryType = DictionaryType.NSI;
        }

        public String Translate( String Target )
        {
            if( this.dictionaryType == DictionaryType.NSI )
            {
                return Target;
            }

            // UInt64.MaxValue is the not-found result of FindContent, so unknown text passes
            // through unchanged.
            UInt64 index = this.NSiDct.FindContent( Target );

            if( index == UInt64.MaxValue )
            {
                return Target;
            }
            else
            {
                // If the SI dictionary has no entry with this index, FindIndex returns "", so the
                // label comes back empty.
                return this.SiDct.FindIndex( index );
            }
        }
    }
}

namespace Welbetor.DragonX.Hart
{
    public class DctData
    {
        public UInt64 Index
        {
            get;
            private set;
        }

        /// <summary>
        /// Marks a language-tagged content such as "|en|Pressure", which Content reads as
        /// "Pressure".
        /// </summary>
        private static readonly Char searchData = '|';

        public String Label
        {
            get;
            private set;
        }

        /// <summary>
        /// Filled by Set with a fresh array, so later changes to the caller's array do not reach
        /// this entry.
        /// </summary>
        private String[] Contents;

        /// <summary>
        /// Returns the first content that does not start with '|', or the text after a "|en|"
        /// prefix; an empty content ends the search with "".
        /// </summary>
        public String Content
        {
            get
            {
                foreach (String Content in this.Contents)
                {
                    if (String.IsNullOrEmpty(Content) == true)
                    {
                        return "";
                    }

                    if (Content[0] != searchData)
                    {
                        return Content;
                    }
                    else if (String.Compare(Content, 0, "|en|", 0, 4) == 0)
                    {
                        return Content.Substring(4);
                    }
                }

                return "";
            }
        }

        public DctData()
        {

        }

        public DctData( UInt64 index, String label, String[] contents )
        {
            Set( index, label, contents );
        }

        /// <summary>
        /// Joins the two header numbers into one index with front32 in the high half, e.g. [1,2]
        /// gives (1 &lt;&lt; 32) | 2 = 4294967298.
        /// </summary>
        public DctData( UInt32 front32, UInt32 back32, String label, String[] contents )
        {
            Set( ( (UInt64)front32 << 32 ) | ( back32 ), label, contents );
        }

        public void Set(UInt64 index, String label, String[] contents)
        {
            this.Index = index;
            this.Label = label;

            this.Contents = new String[ contents.Length ];
            contents.CopyTo( this.Contents, 0 );
        }
    }
}

namespace Welbetor.DragonX.Hart
{
    public class DctDictionary
    {
        DctData[] dctData = new DctData[ 0 ];

        public DctDictionary()
        {
            this.dctData = new DctData[ 0 ];
        }

        public DctDictionary(String path)
        {
            // GetFiles below searches only this folder, not its subfolders.
            DirectoryInfo di = new DirectoryInfo(path);

            if (di.Exists == false)
            {
                return;
            }

            List<FileInfo> fil = new List<FileInfo>();

            fil.AddRange(di.GetFiles("*.dct"));

            List<DctData> result = new List<DctData>();

            foreach (FileInfo fi in fil)
            {
                // A three-letter extension pattern such as "*.dct" also matches longer extensions,
                // so this exact test keeps only ".dct". The test is case-sensitive, so ".DCT"
                // files are skipped.
                if (fi.Extension != ".dct")
                {
                    continue;
                }

                result.AddRange(GetDctData(ReadFile(fi)));
            }

            this.dctData = result.ToArray();
        }

        public DctDictionary(String path, String file)
        {
            // Joins with a backslash. A missing file leaves the dictionary empty.
            FileInfo fileinfo = new FileInfo(path + @"\" + file);

            if (fileinfo.Exists == false)
            {
                return;
            }

            this.dctData = GetDctData(ReadFile(fileinfo)).ToArray();
        }

        private String ReadFile(FileInfo fileInfo)
        {
            String text = "";

            using (StreamReader sr = new StreamReader(fileInfo.FullName, Encoding.Default))
            {
                text = sr.ReadToEnd();
            }

            return text;
        }

        private List<DctData> GetDctData(String DctFileData)
        {
            List<DctData> result = new List<DctData>();

            DctFileData = Regex.Replace(DctFileData, @"/\*.*?\*/", "", RegexOptions.Singleline);
            // The "*" quantifiers also accept an empty number, as in "[,5]".
            MatchCollection mc = Regex.Matches(DctFileData, @"\[[0-9]*,[0-9]*\]");

            for (int i = 0; i < mc.Count; i++)
            {
                int current = mc[i].Index;
                // Each entry's text runs from its header to the next header, or to the end of the
                // text for the last one.
                int next = ((i + 1) < mc.Count) ? mc[i + 1].Index : DctFileData.Length;

                String raw = DctFileData.Substring(current, (next - current));

                MatchCollection nums = Regex.Matches(mc[i].Value, @"[0-9]+");

                // A header with an empty number yields fewer than two digit runs. The whole call
                // then returns an empty list and drops the entries already parsed, e.g. one "[,5]"
                // empties the file's result.
                if (nums.Count != 2)
                {
                    return new List<DctData>();
                }

                // Removes the header so that its digits are not taken as the label.
                raw = raw.Substring(mc[i].Value.Length);

                // If no identifier follows the header, Value is "" and the label is empty.
                Match labelmatch = Regex.Match(raw, @"[a-zA-Z0-9_]+");

                // "." does not match a newline, so each line gives at most one match, running from
                // its first quote to its last. Quotes and carriage returns are then stripped, so
                // the line "|en|Pressure" in quotes yields |en|Pressure.
                MatchCollection match = Regex.Matches(raw, "\".*\"?");

                List<String> datalist = new List<String>();

                foreach (Match m in match)
                {
                    datalist.Add(Regex.Replace(m.Value, "\"|\r", "", RegexOptions.Singleline));
                }

                // A number above UInt32.MaxValue makes UInt32.Parse throw an OverflowException.
                DctData data = new DctData(UInt32.Parse(nums[0].Value), UInt32.Parse(nums[1].Value), labelmatch.Value, datalist.ToArray());

                result.Add(data);
            }

            return result;
        }

        /// <summary>
        /// Compares Content, which already removes a "|en|" prefix. Only the first match counts, so
        /// a duplicate text returns the earlier entry's index.
        /// </summary>
        public UInt64 FindContent(String Target)
        {
            DctData[] nList = this.dctData.Where( ( one ) => one.Content == Target ).ToArray();

            if( nList.Length > 0 )
            {
                return nList[ 0 ].Index;
            }

            return UInt64.MaxValue;
        }

        /// <summary>
        /// Returns the first entry with this index, or "" when there is none.
        /// </summary>
        public String FindIndex(UInt64 Target)
        {
            DctData[] nList = this.dctData.Where( ( one ) => one.Index == Target ).ToArray();

            if( nList.Length > 0 )
            {
                return nList[ 0 ].Content;
            }

            return "";
        }
    }
}
