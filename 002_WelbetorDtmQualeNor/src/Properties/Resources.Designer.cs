namespace Welbetor.Dtm.QualeNor.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronlyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されるキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Welbetor.Dtm.QualeNor.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        ///   すべてのリソース参照に対してこのプロパティを使用し、
        ///   現在のスレッドのカルチャをオーバーライドします。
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
        
        public static string ERROR_COMMUNICATION {
            get {
                return ResourceManager.GetString("ERROR_COMMUNICATION", resourceCulture);
            }
        }
        
        public static string STR_DATASIZEOVERERROR {
            get {
                return ResourceManager.GetString("STR_DATASIZEOVERERROR", resourceCulture);
            }
        }
        
        public static string STR_DATEFORMATERROR {
            get {
                return ResourceManager.GetString("STR_DATEFORMATERROR", resourceCulture);
            }
        }
        
        public static string STR_EDITFORMATERROR_TYPE {
            get {
                return ResourceManager.GetString("STR_EDITFORMATERROR_TYPE", resourceCulture);
            }
        }
        
        public static string STR_INMULTIDROP_MODE {
            get {
                return ResourceManager.GetString("STR_INMULTIDROP_MODE", resourceCulture);
            }
        }
        
        public static string STR_ISDIGITERROR_TYPE {
            get {
                return ResourceManager.GetString("STR_ISDIGITERROR_TYPE", resourceCulture);
            }
        }
        
        public static string STR_LOOPTESTPERCENT_125 {
            get {
                return ResourceManager.GetString("STR_LOOPTESTPERCENT_125", resourceCulture);
            }
        }
        
        public static string STR_NOTAVAILABLE {
            get {
                return ResourceManager.GetString("STR_NOTAVAILABLE", resourceCulture);
            }
        }
        
        public static string STR_SIZEOVERERROR {
            get {
                return ResourceManager.GetString("STR_SIZEOVERERROR", resourceCulture);
            }
        }
        
        public static string STR_WRITEPROTECT {
            get {
                return ResourceManager.GetString("STR_WRITEPROTECT", resourceCulture);
            }
        }
    }
}
