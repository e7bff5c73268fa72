using System.IO;
using System.Reflection;
using QualeNor.WN100.Functions.Common;

namespace QualeNor.WN100.Functions
{
    /// <summary>
    /// フィールド機器のファイルパス解決クラス
    /// </summary>
    internal static class DevicePathUtility
    {
        /// <summary>
        /// アセンブリが配置されているディレクトリパス取得メソッド
        /// </summary>
        /// <returns>アセンブリが配置されているディレクトリパス</returns>
        public static string GetAssemblyDir()
        {
            // Every device path is rooted beside this plug-in's own assembly, not the host's
            // working directory.
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        /// <summary>
        /// ベンダー固有のデータを格納したディレクトリ
        /// </summary>
        /// <param name="vendor">ベンダーコード</param>
        /// <returns>ベンダー固有のデータを格納したディレクトリ</returns>
        public static string GetVendorDir(string vendor)
        {
            return Path.Combine(GetAssemblyDir(), vendor);
        }

        /// <summary>
        /// デバイス固有のデータを格納したディレクトリ
        /// </summary>
        /// <param name="vendor">ベンダーコード</param>
        /// <param name="model">WN100の機器コード</param>
        /// <returns>デバイス固有のデータを格納したディレクトリ</returns>
        public static string GetDeviceDir(string vendor, string model)
        {
            return Path.Combine(GetVendorDir(vendor), model);
        }

        /// <summary>
        /// リビジョン固有のデータを格納したディレクトリ
        /// </summary>
        /// <param name="vendor">ベンダーコード</param>
        /// <param name="model">WN100の機器コード</param>
        /// <param name="revision">WN100のリビジョン</param>
        /// <returns>リビジョン固有のデータを格納したディレクトリ</returns>
        public static string GetDeviceRevisionDir(string vendor, string model, string revision)
        { 
            // Gives assemblyDir\vendor\model\revision, e.g. assemblyDir\594543\3000\0A for
            // revision 10.
            return Path.Combine(GetDeviceDir(vendor, model), revision);
        }

        /// <summary>
        /// Welbetorのベンダーコード
        /// </summary>
        /// <returns></returns>
        public static string GetWelbetorCode()
        {
            return DeviceSettingsConst.WelbetorCode;
        }
    }
}
