namespace Welbetor.IA.Ofc.Resource.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    public class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Welbetor.IA.Ofc.Resource.Properties.Resources", typeof(Resources).Assembly);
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

        public static string AboutCopyright {
            get {
                return ResourceManager.GetString("AboutCopyright", resourceCulture);
            }
        }

        public static string AboutHeader {
            get {
                return ResourceManager.GetString("AboutHeader", resourceCulture);
            }
        }

        public static string AboutTitle {
            get {
                return ResourceManager.GetString("AboutTitle", resourceCulture);
            }
        }

        public static string Apply {
            get {
                return ResourceManager.GetString("Apply", resourceCulture);
            }
        }

        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }

        public static string Clear {
            get {
                return ResourceManager.GetString("Clear", resourceCulture);
            }
        }

        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }

        public static string CloseDescription {
            get {
                return ResourceManager.GetString("CloseDescription", resourceCulture);
            }
        }

        public static string CloseTooltip {
            get {
                return ResourceManager.GetString("CloseTooltip", resourceCulture);
            }
        }
        
        public static string CommunicationError {
            get {
                return ResourceManager.GetString("CommunicationError", resourceCulture);
            }
        }

        public static string Density {
            get {
                return ResourceManager.GetString("Density", resourceCulture);
            }
        }

        public static string DeviceName {
            get {
                return ResourceManager.GetString("DeviceName", resourceCulture);
            }
        }

        public static string DifferentialPressure {
            get {
                return ResourceManager.GetString("DifferentialPressure", resourceCulture);
            }
        }

        public static string DischargeCoefficient {
            get {
                return ResourceManager.GetString("DischargeCoefficient", resourceCulture);
            }
        }

        public static string Execute {
            get {
                return ResourceManager.GetString("Execute", resourceCulture);
            }
        }

        public static string ExternalTemperature {
            get {
                return ResourceManager.GetString("ExternalTemperature", resourceCulture);
            }
        }

        public static string FlowCoefficient {
            get {
                return ResourceManager.GetString("FlowCoefficient", resourceCulture);
            }
        }

        public static string FlowRate {
            get {
                return ResourceManager.GetString("FlowRate", resourceCulture);
            }
        }

        public static string GasExpansionFactor {
            get {
                return ResourceManager.GetString("GasExpansionFactor", resourceCulture);
            }
        }

        public static string Help {
            get {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }

        public static string ImSite {
            get {
                return ResourceManager.GetString("ImSite", resourceCulture);
            }
        }

        public static string Input {
            get {
                return ResourceManager.GetString("Input", resourceCulture);
            }
        }

        public static string LicenseAgreement {
            get {
                return ResourceManager.GetString("LicenseAgreement", resourceCulture);
            }
        }

        public static string OfcImportant {
            get {
                return ResourceManager.GetString("OfcImportant", resourceCulture);
            }
        }

        public static string OfcImportantDescription {
            get {
                return ResourceManager.GetString("OfcImportantDescription", resourceCulture);
            }
        }

        public static string OfcVersion {
            get {
                return ResourceManager.GetString("OfcVersion", resourceCulture);
            }
        }

        public static string OfcVersionDescription {
            get {
                return ResourceManager.GetString("OfcVersionDescription", resourceCulture);
            }
        }

        public static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }

        public static string Output {
            get {
                return ResourceManager.GetString("Output", resourceCulture);
            }
        }

        public static string ResourceVersion {
            get {
                return ResourceManager.GetString("ResourceVersion", resourceCulture);
            }
        }

        public static string ResourceVersionDescription {
            get {
                return ResourceManager.GetString("ResourceVersionDescription", resourceCulture);
            }
        }

        public static string ReynoldsNumber {
            get {
                return ResourceManager.GetString("ReynoldsNumber", resourceCulture);
            }
        }

        public static string SensorData {
            get {
                return ResourceManager.GetString("SensorData", resourceCulture);
            }
        }

        public static string SimulatedValue {
            get {
                return ResourceManager.GetString("SimulatedValue", resourceCulture);
            }
        }

        public static string StaticPressure {
            get {
                return ResourceManager.GetString("StaticPressure", resourceCulture);
            }
        }

        public static string UserSite {
            get {
                return ResourceManager.GetString("UserSite", resourceCulture);
            }
        }

        public static string UserSiteUrl {
            get {
                return ResourceManager.GetString("UserSiteUrl", resourceCulture);
            }
        }

        public static string Viscosity {
            get {
                return ResourceManager.GetString("Viscosity", resourceCulture);
            }
        }
    }
}
