using Fdt.Deployment;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.DPharpTI.Service.UI;
using Welbetor.IA.DPharpTI.Service.UI.Model;
using Welbetor.IA.DPharpTI.Service.UI.Model.xml;
using Welbetor.IA.Dtm.DPharpTI.Service.UI.HART;

namespace Welbetor.IA.Dtm.EJX910.ErrorLogView.UI.HART
{
    /// <summary>
    /// The class of display listed in execution menu of the DtmConceptExecuter.<br/>
    /// To display in execution menu of the DtmConceptExecuter, this class need implement interface of DttUserInterface class.
    /// </summary>
    [DtmUserInterfaceFunction(7102)]
    [DtmUserInterfaceFunctionControl(UiControlType.Wpf, IsModal = false)]
    public class ServiceUIFunction : ServiceUIFunctionBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ServiceUIFunction()
        {
            // Runs before any base-class work that loads dependent assemblies, so their resolution
            // must be registered first; moving this later can fail type loading when the UI opens.
            AssemblyResolve.Resolve();
        }

        /// <summary>
        /// Display parameters of the Display View sheet.
        /// </summary>
        /// <returns>Display parameters.</returns>
        protected override DisplayParameters GetDisplayParameters()
        {
            // Display and service sheets share the DisplayParameters type but come from separate
            // resources, so editing one table does not change the other.
            return this.DeserializeVariables<DisplayParameters>("xml.ParameterTable_Display.xml");
        }

        /// <summary>
        /// Display parameters of the Service sheet.
        /// </summary>
        /// <returns>Service parameters.</returns>
        protected override DisplayParameters GetServiceParameters()
        {
            return this.DeserializeVariables<DisplayParameters>("xml.ServiceParameterTable.xml");
        }

        /// <summary>
        /// Error record parameters which shows in sheet.
        /// </summary>
        /// <returns>Error record parameters.</returns>
        protected override ErrorRecordParameters GetErrorRecordParameters()
        {
            return this.DeserializeVariables<ErrorRecordParameters>("xml.ParameterTable_ErrorRecords.xml");
        }

        /// <summary>
        /// Data output format.
        /// </summary>
        /// <returns>Data format object.</returns>
        protected override OutputFormat GetOutputFormat()
        {
            return this.DeserializeVariables<OutputFormat>("xml.Format_Output.xml");
        }

        /// <summary>
        /// Data output format with service parameters.
        /// </summary>
        /// <returns>Data output format with service parameters.</returns>
        protected override OutputFormat GetOutputFormatWithServiceParameters()
        {
            // Differs from GetOutputFormat only in which resource is read; both must stay valid
            // OutputFormat XML.
            return this.DeserializeVariables<OutputFormat>("xml.Format_OutputWithServiceParameters.xml");
        }

        /// <summary>
        /// Data format of the error records which was displayed by a chart.
        /// </summary>
        /// <returns>Chart view format.</returns>
        protected override ChartViewFormat GetChartViewFormat()
        {
            return this.DeserializeVariables<ChartViewFormat>("xml.Format_ChartView.xml");
        }

        /// <summary>
        /// Definition of alarm message.
        /// </summary>
        protected override AlarmMessageTable GetAlarmMessageTable()
        {
            return this.DeserializeVariables<AlarmMessageTable>("xml.MessageTable_Alarms.xml");
        }

        /// <summary>
        /// Definition of current error message.
        /// </summary>
        protected override AlarmMessageTable GetCurrentErrorMessageTable()
        {
            // Current-error messages reuse the alarm table type but are read from their own
            // resource.
            return this.DeserializeVariables<AlarmMessageTable>("xml.MessageTable_CurrentError.xml");
        }

        /// <summary>
        /// Device information format.
        /// </summary>
        /// <returns>Device information format.</returns>
        protected override DeviceInformationFormat GetDeviceInformationFormat()
        {
            // Nothing here checks format for null; if the resource deserializes to null, reading
            // IconPath throws.
            var format = this.DeserializeVariables<DeviceInformationFormat>("xml.Format_DeviceInformation.xml");

            // Fixed value to set image resource url.
            format.IconPath = string.Format("/{0};Component/" + format.IconPath, typeof(ServiceUIFunction).Namespace);

            return format;
        }

        /// <summary>
        /// Deserialize object from xml.
        /// </summary>
        /// <typeparam name="T">Type of serialized object.</typeparam>
        /// <param name="filePath">File name of serialized xml file.</param>
        /// <returns>Type of serialized object.</returns>
        private T DeserializeVariables<T>(string filePath) where T : class 
        {
            // Resource names are built from this class's namespace plus filePath, so renaming the
            // namespace or moving an XML file out of the "xml" folder breaks every getter;
            // typeof(ServiceUIFunction) also pins the lookup to this assembly even when called
            // from a subclass.
            return SerializeUtility.DeserializeXmlStream<T>(SerializeUtility.LoadAssemblyResource(typeof(ServiceUIFunction), typeof(ServiceUIFunction).Namespace, filePath));
        }
    }
}
