/*
 * Finds saved migration files and reads the small text file stored next to each one.
 * MigrationFileAccess builds the Migration folder path from a root read from the registry, lists
 * the .mig files there, derives each matching .txt path, and keeps only files whose DTMName is the
 * name mapped to the given device type ID. MigrationFile holds the details parsed from that text
 * file together with the text file's last write time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Win32;

namespace DeviceDtm.Gui.OptionDialog
{
    /// <summary>
    /// Migrationファイル情報クラス
    /// </summary>
    public class MigrationFile
    {

        /// <summary>
        /// 保存先
        /// </summary>
        public string MigFilePath { get; set; }
        /// <summary>
        /// 保存要因
        /// </summary>
        public string Reason { get; set; }
        /// <summary>
        /// 保存時間
        /// </summary>
        public string DateTime { get; set; }
        /// <summary>
        /// DTMName
        /// </summary>
        public string DTMName { get; set; }
        /// <summary>
        /// DTMVendor
        /// </summary>
        public string DTMVendor { get; set; }
        /// <summary>
        /// DTMRevision
        /// </summary>
        public string DTMRevision { get; set; }


        /// <summary>
        /// Construction throws if the text file cannot be opened; GetCompatibileMigrationFiles
        /// relies on that to skip such files.
        /// </summary>
        public MigrationFile(string txtfilePath, string migfilePath)
        {
            this.MigFilePath = migfilePath;
            string reason = "";
            string dtmname = "";
            string dtmvendor = "";
            string dtmrevision = "";
            
            ReadMigrationTxtFile(txtfilePath, ref reason, ref dtmname, ref dtmvendor, ref dtmrevision);

            // Taken from the text file, not the .mig file, and formatted with the current culture.
            DateTime = File.GetLastWriteTime(txtfilePath).ToString();

            this.Reason = reason;
            this.DTMName = dtmname;
            this.DTMVendor = dtmvendor;
            this.DTMRevision = dtmrevision;
        }

        /// <summary>
        /// migrationインフォメーションファイルを読み込む。
        /// </summary>
        /// <param name="txtFile"></param>
        /// <param name="reason"></param>
        /// <param name="dtmname"></param>
        /// <param name="dtmvendor"></param>
        /// <param name="dtmrevision"></param>
        public void ReadMigrationTxtFile(string txtFile, ref string reason, ref string dtmname, ref string dtmvendor, ref string dtmrevision)
        {
            StreamReader reader = new StreamReader(txtFile,
                         System.Text.Encoding.GetEncoding("Shift-JIS"));

            string reasonString = "Reason=";
            string ProdNameString = "DTMName=";
            string dtmNameString = "DTMVendor=";
            string dtmVerString = "DTMRevision=";

            // Each line is tested against the keys in order and only the first key it contains is
            // used; a key seen again later overwrites the earlier value, and keys never seen keep
            // the caller's value.
            while (!reader.EndOfStream)
            {
                string line = reader.ReadLine();
                if (line.Contains(reasonString))
                {
                    // The value is cut at the key's length from the start of the line, so
                    // "Reason=Backup" gives "Backup".
                    reason = line.Substring(reasonString.Length);
                }
                else if (line.Contains(ProdNameString))
                {
                    dtmname = line.Substring(ProdNameString.Length);
                }
                else if (line.Contains(dtmNameString))
                {
                    dtmvendor = line.Substring(dtmNameString.Length);
                }
                else if (line.Contains(dtmVerString))
                {
                    dtmrevision = line.Substring(dtmVerString.Length);
                }

            }
            reader.Close();
        }
    }

    /// <summary>
    /// Migrationファイル取得クラス
    /// </summary>
    public class MigrationFileAccess
    {
        private const string FILE_EXT_MIG = ".mig";
        private const string FILE_EXT_TXT = ".txt";
        private const string SERCH_MIG = "*.mig";
        private const string SERCH_TXT = "*.txt";

        /// <summary>
        /// DTMName default :: Model
        /// </summary>
        public static Dictionary<string, string> SupportedDeviceOfUDtm = new Dictionary<string, string>() { { "0x3751", "EJX HART7 DTM" }, { "0x005C", "EJA-NEXT HART DTM" }, { "0x375C", "EJA-NEXT HART7 DTM" } };

        /// <summary>
        /// DeviceTypeIdとDTMのペアが一致すれば、正しいペア。
        /// </summary>
        /// <param name="devTypeId"></param>
        /// <param name="dtmName"></param>
        /// <returns></returns>
        public static bool IsCompatibility(string devTypeId, string dtmName)
        {
            // True only when the ID is a key and its mapped name equals dtmName exactly; both the
            // dictionary lookup and Equals are ordinal and case-sensitive, so "0x375c" does not
            // match "0x375C".
            bool ret = false;

            if (!SupportedDeviceOfUDtm.ContainsKey(devTypeId))
            {
                return ret;
            }

            if (SupportedDeviceOfUDtm[devTypeId].Equals(dtmName))
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Migration群の読み込む環境であるかの判定
        /// </summary>
        /// <returns>true:ページロード時にMigrationのデータ by GetCompatibileMigrationFiles(DevModelId) / false:環境</returns>

        public static bool IsSpecialMigrationMode()
        {
            // A missing key leaves 0, and a missing value gives null, which Convert.ToInt32 turns
            // into 0; both mean false, and only a stored 1 means true.
            int specialmode = 0;

            // レジストリにより配置されているか確認します。

            RegistryKey reg = Registry.LocalMachine.OpenSubKey(@"Software\WELBETOR\DTM\FDT2DTM\Preferences", false);

            if (reg != null)
            {
                // A stored string that is not a number makes Convert.ToInt32 throw, and this
                // method does not catch it.
                specialmode = Convert.ToInt32(reg.GetValue("SpecialMigration"));

            }

            return (specialmode == 1);
        }

        /// <summary>
        /// スナップショットデータのパスを取得する
        /// デフォルトは全パスを取得
        /// </summary>
        /// <param name="searchPattern"></param>
        /// <returns></returns>
        public static string[] GetMigrationFiles(string searchPattern = SERCH_MIG)
        {
            // レジストリにより配置されているか確認します
            string[] ret = null;
            // If the registry key is missing this stays empty, so the folder path below starts
            // with a backslash and resolves from the current drive's root.
            string fileconfigtop = "";

            try
            {
                RegistryKey reg = Registry.LocalMachine.OpenSubKey(@"Software\WELBETOR\FM\Common", false);

                if (reg != null)
                {
                    // A key without a Top value makes GetValue return null and ToString throw; the
                    // catch then returns null.
                    fileconfigtop = reg.GetValue("Top").ToString();

                }

                // Migrationフォルダの存在チェックする。
                string migrationdir = fileconfigtop + @"\DB\MaintenanceInfo" + @"\Migration";

                // Example: Top set to D:\Data gives D:\Data\DB\MaintenanceInfo\Migration. A
                // missing folder leaves the result null, not an empty array.
                if (System.IO.Directory.Exists(migrationdir))
                {
                    ret = System.IO.Directory.GetFiles(migrationdir, searchPattern);
                }
            }
            catch (Exception)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// Migrationファイルを取得する。
        /// </summary>
        /// <param name="devTypeId"></param>
        /// <returns></returns>
        public static string[] GetCompatibileMigrationFiles(string devTypeId)
        {
            List<string> ret = new List<string>();
            string[] migfileary;
            migfileary = GetMigrationFiles(SERCH_MIG);
            try
            {
                // A null array from GetMigrationFiles throws here and ends with an empty result.
                // A file whose text file is missing or unreadable is skipped and the scan goes on.
                foreach (string migFilePath in migfileary)
                {
                    MigrationFile mig;
                    try
                    {
                        mig = new MigrationFile(GetMigrationTxtFilePath(migFilePath), migFilePath);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    string model = mig.DTMName;

                    // Compatibility rests only on the DTMName read from the text file; results
                    // keep the order Directory.GetFiles returns, which is not promised to be
                    // sorted.
                    if (IsCompatibility(devTypeId , model))
                    {
                        ret.Add(migFilePath);
                    }
                }
            }
            catch (Exception)
            {
                return ret.ToArray();
            }
            return ret.ToArray();
        }


        /// <summary>
        /// TXTパスを返す
        /// </summary>
        /// <param name="migFilePath"></param>
        /// <returns></returns>
        public static string GetMigrationTxtFilePath(string migFilePath)
        {
            string txtfilePath = "";

            // Contains and Replace are case-sensitive and act on the whole path: "x.MIG" gives an
            // empty string, and every ".mig" in a folder name is replaced as well.
            if (migFilePath.Contains(FILE_EXT_MIG))
            {
                txtfilePath = migFilePath.Replace(FILE_EXT_MIG, FILE_EXT_TXT);
            }

            // An empty result makes the MigrationFile constructor throw, so
            // GetCompatibileMigrationFiles skips such files.
            return txtfilePath;
        }

    }

}
