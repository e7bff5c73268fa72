namespace Welbetor.IA.Dtm.LicenseManagement.Properties {

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Welbetor.IA.Dtm.LicenseManagement.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string CheckLicenseNumber {
            get {
                return ResourceManager.GetString("CheckLicenseNumber", resourceCulture);
            }
        }

        public static string EnterLicenseKey {
            get {
                return ResourceManager.GetString("EnterLicenseKey", resourceCulture);
            }
        }

        public static string Error_AdministratorMode {
            get {
                return ResourceManager.GetString("Error_AdministratorMode", resourceCulture);
            }
        }

        public static string Error_InvalidRegistryValue {
            get {
                return ResourceManager.GetString("Error_InvalidRegistryValue", resourceCulture);
            }
        }

        public static string Error_LicenseKey_Invalid {
            get {
                return ResourceManager.GetString("Error_LicenseKey_Invalid", resourceCulture);
            }
        }

        public static string Error_LicenseKey_PleaseSpecify {
            get {
                return ResourceManager.GetString("Error_LicenseKey_PleaseSpecify", resourceCulture);
            }
        }

        public static string Error_MissingFiles {
            get {
                return ResourceManager.GetString("Error_MissingFiles", resourceCulture);
            }
        }

        public static string Error_MissingRegistryKey {
            get {
                return ResourceManager.GetString("Error_MissingRegistryKey", resourceCulture);
            }
        }

        public static string Error_RegistryVersionMismatch {
            get {
                return ResourceManager.GetString("Error_RegistryVersionMismatch", resourceCulture);
            }
        }

        public static string Header_LicenseManagement {
            get {
                return ResourceManager.GetString("Header_LicenseManagement", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap invalid {
            get {
                object obj = ResourceManager.GetObject("invalid", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
