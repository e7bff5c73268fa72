/*
 * Holds three flags, named for exporting flow parameters from calculation, UI and transmitter. The
 * constructor sets them once, and read-only getters expose them afterwards. DataMember sits on the
 * private fields, so a data contract serializer stores and restores the flags directly.
 */
namespace Welbetor.IA.Dyf.Fcw.UI.Wizard.DebugModeSwitch
{
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [DataContract]
    public struct DebugModeSwitch
    {
        [DataMember]
        private readonly bool isExportFlowParamCalc;

        [DataMember]
        private readonly bool isExportFlowParamUI;

        [DataMember]
        private readonly bool isExportFlowParamXmtr;

        /// <summary>
        /// A default-constructed value has all three flags false.
        /// </summary>
        public DebugModeSwitch(bool exportFlowParamCalc, bool exportFlowParamUI, bool exportFlowParamXmtr)
        {
            this.isExportFlowParamCalc = exportFlowParamCalc;
            this.isExportFlowParamUI = exportFlowParamUI;
            this.isExportFlowParamXmtr = exportFlowParamXmtr;
        }

        public bool IsExportFlowParamCalc
        {
            get { return isExportFlowParamCalc; }
        }

        public bool IsExportFlowParamUI
        {
            get { return isExportFlowParamUI; }
        }

        public bool IsExportFlowParamXmtr
        {
            get { return isExportFlowParamXmtr; }
        }
    }
}
