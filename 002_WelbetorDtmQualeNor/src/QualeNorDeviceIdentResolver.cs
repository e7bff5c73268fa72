/*
 * Derives a device type and revision from a QualeNor assembly's file name and locates the folder
 * for that device's configuration files. The constructor only stores the path. Initialize checks
 * that the file exists, parses its name, then picks the folder, returning false at the first step
 * that fails. The folder is a subfolder named after the revision beside the assembly, or the
 * assembly's own folder when that subfolder does not exist. The properties hold results only after
 * Initialize succeeds.
 */
using System.IO;
using System.Text.RegularExpressions;

namespace Welbetor.Dtm.QualeNor
{
    /// <summary>
    /// QualeNor DLLから
    /// デバイスの型番とリビジョンを解決する
    /// </summary>
    public class QualeNorDeviceIdentResolver
    {
        /// <summary>
        /// デバイス型番とリビジョンをDLL名から取得する正規表現のパターン
        /// </summary>
        static string Pattern_QualeNorDllName = "Welbetor.Dtm.QualeNor._(?<DevTypeId>[0-9|a-z|A-Z]{4})(?<DevRev>[0-9|a-z|A-Z]{2}).dll";

        // AdvUiのアセンブリから
        // デバイス設定ファイルの配置パスを指すディレクトリオブジェクトを取得する。
        // デバイス設定ファイルの
        // 存在チェックはここではしない。
        // AdvUiアセンブリが存在しない場合・・
        // Initializeメソッドが失敗に終わる。

        /// <summary>
        /// AdvUiのアセンブリ, Welbetor.Dtm.QualeNor._<Device_Type><Device_Rev>.dllへの
        /// ｢フルパス｝
        /// </summary>
        string assemblyLocation;

        /// <summary>
        ///  AdvUiのアセンブリ, Welbetor.Dtm.QualeNor._<Device_Type><Device_Rev>.dllに対する
        /// FileInfo instance
        /// </summary>
        FileInfo assemblyFileInfo;

        /// <summary>
        /// アセンブリより導出されたデバイス型番 (<Device_Type>)
        /// </summary>
        string strDevTypeId;

        /// <summary>
        ///  アセンブリより導出されたデバイスリビジョン (<Device_Rev>)
        /// </summary>
        string strDevRev;

        /// <summary>
        /// DD/DTMを格納する下記ディレクトリのDirectoryInfo instance
        /// <AdvUiアセンブリのフォルダ>/<Device_Rev>/
        /// </summary>
        DirectoryInfo deviceConfigDirInfo;

        /// <summary>
        /// 導出されたデバイス型番を取得する
        /// </summary>
        public string StrDevTypeId
        {
            get { return strDevTypeId; }
            set { strDevTypeId = value; }
        }

        /// <summary>
        /// 導出されたデバイスリビジョンを取得する
        /// </summary>
        public string StrDevRev
        {
            get { return strDevRev; }
            set { strDevRev = value; }
        }

        /// <summary>
        /// デバイス設定ファイルを格納した、親ディレクトリの情報を取得する
        /// </summary>
        public DirectoryInfo DeviceConfigDirInfo
        {
            get { return deviceConfigDirInfo; }
            set { deviceConfigDirInfo = value; }
        }

        /// <summary>
        /// asmLocation is the full path of the QualeNor assembly file whose name holds the device type
        /// and revision.
        /// </summary>
        public QualeNorDeviceIdentResolver(string asmLocation)
        {
            // Nothing is checked here; a missing file shows up later, as false from Initialize.
            assemblyLocation = asmLocation;
        }

        /// <summary>
        /// The steps must run in this order, because the folder lookup uses both assemblyFileInfo
        /// and the revision parsed from its name.
        /// </summary>
        public bool Initialize()
        {
            // アセンブリのファイルについて調べる。
            assemblyFileInfo = new FileInfo(assemblyLocation);

            if (!assemblyFileInfo.Exists)
            {
                // Exists is false for a missing file and also when the path names a directory.
                return false;
            }

            // アセンブリよりデバイス型番、リビジョンを導出する。

            if (!ResolveDeviceIdentify(assemblyFileInfo.Name))
            {
                // A file name that does not fit the pattern stops here, before any folder is
                // chosen.
                return false;
            }

            // 設定ファイルの配置先ディレクトリのDirectoryInfoをもとめる。

            if (!ResolveDeviceConfigDirecoryInfo())
            {
                return false;
            }

            return true;
        }

        private bool ResolveDeviceIdentify(string dllNameForDeviceIdentify)
        {
            // For "Welbetor.Dtm.QualeNor._001a03.dll" this gives DevTypeId "001a" and DevRev "03".
            // The pattern has no anchors, so the match can sit anywhere in the name, and only the
            // file name, not its folder, is tested.
            Regex rgx = new Regex(Pattern_QualeNorDllName);

            // パターンマッチ

            Match dllNameMatch = rgx.Match(dllNameForDeviceIdentify);

            if (!dllNameMatch.Success)
            {
                return false;
            }

            // デバイス型番

            Group devTypeGroup = dllNameMatch.Groups["DevTypeId"];

            if (!devTypeGroup.Success)
            {
                return false;
            }

            // Kept as text with its case unchanged; no hexadecimal conversion happens here.
            strDevTypeId = devTypeGroup.Value;

            // デバイスリビジョン

            Group devRevGroup = dllNameMatch.Groups["DevRev"];

            if (!devRevGroup.Success)
            {
                return false;
            }

            strDevRev = devRevGroup.Value;

            return true;
        }

        private bool ResolveDeviceConfigDirecoryInfo()
        {

            // AdvUiの本来のDeviceConfigフォルダ場所は <AdvUiアセンブリを含むフォルダ>/<Device_Rev>

            string deviceConfigPath = System.IO.Path.Combine(assemblyFileInfo.DirectoryName, strDevRev);
            // For revision "03" this is a folder named 03 next to the assembly file; its existence
            // is checked once, at this point.
            deviceConfigDirInfo = new DirectoryInfo(deviceConfigPath);
            //存在しない場合は、AdvUIアセンブリのフォルダを返す。
            if(!deviceConfigDirInfo.Exists)
            {
                deviceConfigDirInfo = assemblyFileInfo.Directory;
            }

            return true;
        }
    }
}
