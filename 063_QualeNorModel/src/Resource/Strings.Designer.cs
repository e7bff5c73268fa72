namespace QualeNor.Model.Resource {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // 這個類別是自動使用 StronglyTypedResourceBuilder
    // 類別透過 ResGen 或 Visual Studio 這類工具來產生。
    // 若要加入或移除成員，請編輯您的 .ResX 檔，然後重新執行 ResGen
    // (以 /str 作為命令選項)，或重建 VS 專案。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   傳回這個類別使用的快取的 ResourceManager 執行個體。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QualeNor.Model.Resource.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   對於所有的資源查閱，覆寫目前執行緒的 CurrentUICulture 屬性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   查詢類似 Address 的本地化字串。
        /// </summary>
        internal static string Address_Label {
            get {
                return ResourceManager.GetString("Address_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 「自動恢復次數」 的當地語系化字串。
        /// </summary>
        internal static string AutoRecoverCount_Label {
            get {
                return ResourceManager.GetString("AutoRecoverCount_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Clear 的當地語系化字串。
        /// </summary>
        internal static string Clear_Label {
            get {
                return ResourceManager.GetString("Clear_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Copy to clipboard 的當地語系化字串。
        /// </summary>
        internal static string CopyToClipboard_Label {
            get {
                return ResourceManager.GetString("CopyToClipboard_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Detailed device information： 的當地語系化字串。
        /// </summary>
        internal static string DetailedDeviceInformation_Label {
            get {
                return ResourceManager.GetString("DetailedDeviceInformation_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Data bytes is not enough. 的當地語系化字串。
        /// </summary>
        internal static string Error_BytesNotEnough {
            get {
                return ResourceManager.GetString("Error_BytesNotEnough", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Failed to enter factory mode. 的當地語系化字串。
        /// </summary>
        internal static string Error_FailedToEnterFactoryMode {
            get {
                return ResourceManager.GetString("Error_FailedToEnterFactoryMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Failed to init factory mode. 的當地語系化字串。
        /// </summary>
        internal static string Error_FailedToInitFactoryMode {
            get {
                return ResourceManager.GetString("Error_FailedToInitFactoryMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Failed to read response from device:NAK. 的當地語系化字串。
        /// </summary>
        internal static string Error_FailedToParseReadResponse {
            get {
                return ResourceManager.GetString("Error_FailedToParseReadResponse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Failed to read enum list of parameter {0}. 的當地語系化字串。
        /// </summary>
        internal static string Error_FailedToReadEnumListOfParameter {
            get {
                return ResourceManager.GetString("Error_FailedToReadEnumListOfParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Failed to read parameter {0}. 的當地語系化字串。
        /// </summary>
        internal static string Error_FailedToReadParameter {
            get {
                return ResourceManager.GetString("Error_FailedToReadParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Failed to reset factory mode. 的當地語系化字串。
        /// </summary>
        internal static string Error_FailedToResetFactoryMode {
            get {
                return ResourceManager.GetString("Error_FailedToResetFactoryMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Failed to upload parameters. 的當地語系化字串。
        /// </summary>
        internal static string Error_FailedToUploadParameters {
            get {
                return ResourceManager.GetString("Error_FailedToUploadParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Faield to write parameter {0}. 的當地語系化字串。
        /// </summary>
        internal static string Error_FailedToWriteParameter {
            get {
                return ResourceManager.GetString("Error_FailedToWriteParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Flow 的當地語系化字串。
        /// </summary>
        internal static string FlowHeader_Label {
            get {
                return ResourceManager.GetString("FlowHeader_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 General 的當地語系化字串。
        /// </summary>
        internal static string GeneralHeader_Label {
            get {
                return ResourceManager.GetString("GeneralHeader_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Illegal Data 的當地語系化字串。
        /// </summary>
        internal static string IllegalData_Label {
            get {
                return ResourceManager.GetString("IllegalData_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Internal 的當地語系化字串。
        /// </summary>
        internal static string InternalData_Label {
            get {
                return ResourceManager.GetString("InternalData_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Write Parameters to DeviceConfiguration, Uploading parameters and saving it to the device configuration... 的當地語系化字串。
        /// </summary>
        internal static string Msg_UploadingProgressMsg {
            get {
                return ResourceManager.GetString("Msg_UploadingProgressMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Read 的當地語系化字串。
        /// </summary>
        internal static string Read_Label {
            get {
                return ResourceManager.GetString("Read_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Read Memory 的當地語系化字串。
        /// </summary>
        internal static string ReadMemory_Label {
            get {
                return ResourceManager.GetString("ReadMemory_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Save to CSV 的當地語系化字串。
        /// </summary>
        internal static string SaveToCSV_Label {
            get {
                return ResourceManager.GetString("SaveToCSV_Label", resourceCulture);
            }
        }
    }
}
