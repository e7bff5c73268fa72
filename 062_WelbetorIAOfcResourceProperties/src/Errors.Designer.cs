namespace Welbetor.IA.Ofc.Resource.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    public class Errors {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Errors() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Welbetor.IA.Ofc.Resource.Properties.Errors", typeof(Errors).Assembly);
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

        public static string DifferentialPressureErrorMessage3 {
            get {
                return ResourceManager.GetString("DifferentialPressureErrorMessage3", resourceCulture);
            }
        }
        
        public static string DifferentialPressureErrorMessage4 {
            get {
                return ResourceManager.GetString("DifferentialPressureErrorMessage4", resourceCulture);
            }
        }

        public static string ErrorMessage1 {
            get {
                return ResourceManager.GetString("ErrorMessage1", resourceCulture);
            }
        }
        
        public static string ErrorMessage2 {
            get {
                return ResourceManager.GetString("ErrorMessage2", resourceCulture);
            }
        }

        public static string ExternalTemperatureErrorMessage3 {
            get {
                return ResourceManager.GetString("ExternalTemperatureErrorMessage3", resourceCulture);
            }
        }
        
        public static string ExternalTemperatureErrorMessage4 {
            get {
                return ResourceManager.GetString("ExternalTemperatureErrorMessage4", resourceCulture);
            }
        }

        public static string StaticPressureErrorMessage3 {
            get {
                return ResourceManager.GetString("StaticPressureErrorMessage3", resourceCulture);
            }
        }
        
        public static string StaticPressureErrorMessage4 {
            get {
                return ResourceManager.GetString("StaticPressureErrorMessage4", resourceCulture);
            }
        }
    }
}
