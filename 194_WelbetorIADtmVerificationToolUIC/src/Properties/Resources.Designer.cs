namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Properties {
    using System;
    
    
    /// <summary>
    ///   強く型付けされたリソース クラスです。
    ///   ローカライズ文字列等を検索するためのものです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder
    // ClassGenerator クラスを使用して ResGen または Visual Studio によって自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   現在のスレッドの CurrentUICulture プロパティをすべてのリソース参照に対してオーバーライドします。
        ///   このプロパティを使用して、現在のスレッドのカレント カルチャをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///  System.Byte[] に型付けされたバイナリ リソースを検索します。
        /// </summary>
        public static byte[] CAStandardVF_Disp_Integral {
            get {
                object obj = ResourceManager.GetObject("CAStandardVF_Disp_Integral", resourceCulture);
                return ((byte[])(obj));
            }
        }

        /// <summary>
        ///  System.Byte[] に型付けされたバイナリ リソースを検索します。
        /// </summary>
        public static byte[] CAStandardVF_NoDisp_Integral {
            get {
                object obj = ResourceManager.GetObject("CAStandardVF_NoDisp_Integral", resourceCulture);
                return ((byte[])(obj));
            }
        }

        /// <summary>
        ///  System.Byte[] に型付けされたバイナリ リソースを検索します。
        /// </summary>
        public static byte[] CATotalResult {
            get {
                object obj = ResourceManager.GetObject("CATotalResult", resourceCulture);
                return ((byte[])(obj));
            }
        }

        /// <summary>
        ///  System.Byte[] に型付けされたバイナリ リソースを検索します。
        /// </summary>
        public static byte[] CAVerificationReport {
            get {
                object obj = ResourceManager.GetObject("CAVerificationReport", resourceCulture);
                return ((byte[])(obj));
            }
        }

        /// <summary>
        ///  System.Byte[] に型付けされたバイナリ リソースを検索します。
        /// </summary>
        public static byte[] CAVerificationResultReport {
            get {
                object obj = ResourceManager.GetObject("CAVerificationResultReport", resourceCulture);
                return ((byte[])(obj));
            }
        }
    }
}
