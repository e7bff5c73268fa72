/*
 * Supplies the product details the base activation handler asks for by validating a license key
 * through LicenseManager and reading the result. GetProductCode validates the stored key, while
 * ParseProductInfo validates whichever key it is given. Every call builds a new LicenseManager and
 * runs a fresh validation.
 */
using Fdt.Dtm;
using Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART;
using Welbetor.IA.Dtm.Device.AdvFunc.Datatypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.License.Management;
using Welbetor.IA.License.Management.Info;
using Welbetor.IA.License.Management.Results;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.MessageHandlers
{
    /// <summary>
    /// HART通信の保守管理DTM用ライセンスチェック処理
    /// </summary>
    public class HartActivateDtmRequestHandler : ActivateDtmRequestHandler
    {
        /// <summary>
        /// HART通信の保守管理DTM用パラメータアクセサ
        /// </summary>
        private HartParameterAccessor parameterAccessor;

        /// <summary>
        /// ライセンスキー
        /// </summary>
        private string licenseKey;

        /// <summary>
        /// レジストリアクセス
        /// </summary>
        private RegistryUtilility registryUtilility;

        /// <summary>
        /// The adaptor passed in must be a HartParameterAccessor, or the cast below throws
        /// InvalidCastException.
        /// </summary>
        public HartActivateDtmRequestHandler(
            IFunctionComponentAdaptor componentAdaptor,
            string licenseKey,
            RegistryUtilility registryUtilility)
            : base(componentAdaptor)
        {
            // ハンドル固有のパラメータアクセサ
            this.parameterAccessor = (HartParameterAccessor)componentAdaptor;

            this.licenseKey = licenseKey;
            this.registryUtilility = registryUtilility;
        }

        /// <summary>
        /// ライセンスキーから製品コードを取得
        /// </summary>
        /// <returns>製品コード</returns>
        protected override string GetProductCode()
        {
            // Validates the stored key on each call and takes Product1 from the validation result.
            return GetLicenseData(this.licenseKey).ResultInfo.Product1;
        }

        /// <summary>
        /// ライセンスキーから対象バージョンを取得
        /// </summary>
        /// <returns>バージョン</returns>
        protected override string GetProductVersion()
        {
            // The version string is fixed and does not depend on the license key.
            return "1.0.0.0";
        }

        /// <summary>
        /// ライセンスキーを解析して、製品コードとバージョンを取得する
        /// </summary>
        /// <param name="licenseKey">ライセンスキー</param>
        /// <param name="code">製品コード</param>
        /// <param name="version">製品のバージョン</param>
        /// <returns>設定成否</returns>
        protected override bool ParseProductInfo(string licenseKey, out string code, out long version)
        {
            // The outputs start as an empty code and -1, so a failed validation returns false with
            // these values.
            bool result = false;

            code = string.Empty;
            version = -1;

            var infomation = GetLicenseData(licenseKey);
            if (infomation != null)
            {
                // Validateしたライセンス情報のチェック結果がOKだったら、チェック成功
                if (infomation.Result == KeyBasedLicenseResult.ResultCode.SUCCEED)
                {
                    // これら二つの処理、英字と数値が読み取れなかったら、失敗するので確認
                    code = infomation.ResultInfo.Product1;
                    // For example, a SUCCEED result with Ver 2 gives version 2 and a return value
                    // of true. Any other result code leaves the defaults set above.
                    version = infomation.ResultInfo.Ver;
                    result = true;
                }
            }
            return result;
        }

        #region 実体

        /// <summary>
        /// ライセンスキーをバリデートする
        /// </summary>
        /// <param name="licenseKey">ライセンスキー</param>
        /// <returns> バリデート結果 </returns>
        private static KeyBasedLicenseResult GetLicenseData(string licenseKey)
        {
            // The result of Validate is cast to KeyBasedLicenseResult. A result of any other type
            // throws InvalidCastException.
            return (KeyBasedLicenseResult)new LicenseManager(new LicenseHandlerCreator()).Validate(new KeyBasedLicenseInfo(licenseKey));
        }

        #endregion
    }
}
