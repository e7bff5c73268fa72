/*
 * Supplies the EJX HART service user interface with its tables and formats by deserializing XML
 * resources stored alongside this class. Each override names one resource and hands it to a shared
 * helper, which opens the resource stream and deserializes it into the requested model type. The
 * constructor sets up assembly resolution before any override can be called. The device
 * information format is also adjusted after loading so that its icon path points into this
 * assembly.
 */
using System.IO;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Welbetor.IA.Dtm.DPharpTI.Service.UI.HART;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.DPharpTI.Service.UI.Model;
using Welbetor.IA.DPharpTI.Service.UI.Model.xml;
using Fdt.Deployment;

namespace Welbetor.IA.Dtm.EJX.Service.UI.HART
{
    /// <summary>
    /// EJX Protocol User Interface Function
    /// </summary>
    [DtmUserInterfaceFunction(7101)]
    [DtmUserInterfaceFunctionControl(UiControlType.Wpf, IsModal = false)]
    public class ServiceUIFunction : ServiceUIFunctionBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <para>Assembly アクセスの名前空間がファイル名と一致しないため</para>
        /// <para>アクセスされるタイミングでロードできるように Resolver を作成しておく。</para>
        public ServiceUIFunction()
        {
            // Because this runs in the constructor, the resolver is in place before the base class
            // can call any of the overrides below.
            AssemblyResolve.Resolve();
        }

        #region Override Methods

        /// <summary>
        /// 表示パラメータ取得
        /// </summary>
        protected override DisplayParameters GetDisplayParameters()
        {
            return DeserializeVariables<DisplayParameters>(@"xml.ParameterTable_Display.xml");
        }

        /// <summary>
        /// 機能パラメータ取得
        /// </summary>
        protected override DisplayParameters GetServiceParameters()
        {
            // Display and service parameters use the same model type and differ only in the
            // resource they are read from.
            return DeserializeVariables<DisplayParameters>(@"xml.ServiceParameterTable.xml");
        }

        /// <summary>
        /// 異常ログのパラメータ取得
        /// </summary>
        protected override ErrorRecordParameters GetErrorRecordParameters()
        {
            return DeserializeVariables<ErrorRecordParameters>(@"xml.ParameterTable_ErrorRecords.xml");
        }

        /// <summary>
        /// 出力設定の書式
        /// </summary>
        protected override OutputFormat GetOutputFormat()
        {
            return DeserializeVariables<OutputFormat>(@"xml.Format_Output.xml");
        }

        /// <summary>
        /// 機能パラメータ用の出力設定の書式
        /// </summary>
        protected override OutputFormat GetOutputFormatWithServiceParameters()
        {
            // Differs from the plain output format only in its resource, so both results have the
            // same shape.
            return DeserializeVariables<OutputFormat>(@"xml.Format_OutputWithServiceParameters.xml");
        }

        /// <summary>
        /// 波形データの書式
        /// </summary>
        protected override ChartViewFormat GetChartViewFormat()
        {
            return DeserializeVariables<ChartViewFormat>(@"xml.Format_ChartView.xml");
        }

        /// <summary>
        /// アラームメッセージのテーブル
        /// </summary>
        protected override AlarmMessageTable GetAlarmMessageTable()
        {
            return DeserializeVariables<AlarmMessageTable>(@"xml.MessageTable_Alarms.xml");
        }

        /// <summary>
        /// 現在の異常のメッセージテーブル
        /// </summary>
        protected override AlarmMessageTable GetCurrentErrorMessageTable()
        {
            // Current errors reuse the alarm table type but are read from a separate resource.
            return DeserializeVariables<AlarmMessageTable>(@"xml.MessageTable_CurrentError.xml");
        }

        /// <summary>
        /// デバイス情報の書式
        /// </summary>
        /// <returns>デバイス情報の書式</returns>
        protected override DeviceInformationFormat GetDeviceInformationFormat()
        {
            var targetDiagram = DeserializeVariables<DeviceInformationFormat>(@"xml.Format_DeviceInformation.xml");
            // The icon path read from the XML is turned into a WPF component path inside this
            // namespace. For example, "Images/icon.png" becomes
            // "/Welbetor.IA.Dtm.EJX.Service.UI.HART;Component/Images/icon.png". Because the XML is
            // read again on every call, the prefix is never applied twice.
            targetDiagram.IconPath = string.Format("/{0};Component/" + targetDiagram.IconPath, typeof(ServiceUIFunction).Namespace);
            return targetDiagram;
        }

        #endregion Override Methods

        #region Helper Methods

        /// <summary>
        /// XML ファイルからモデルをデシリアライズする
        /// </summary>
        /// <param name="filePath">XMLファイルパス（ファイル名まで/区切り）</param>
        /// <typeparam name="T">デシリアライズ先のクラス型</typeparam>
        /// <returns>デシリアライズされた値</returns>
        private T DeserializeVariables<T>(string filePath) where T : class
        {
            // typeof(ServiceUIFunction) is fixed at compile time, unlike GetType(), so a derived
            // class would still load these resources through this class's type and namespace.
            Stream stream = SerializeUtility.LoadAssemblyResource(typeof(ServiceUIFunction), typeof(ServiceUIFunction).Namespace, filePath);
            // Nothing is cached, so every call opens and parses the resource again.
            return SerializeUtility.DeserializeXmlStream<T>(stream);
        }

        #endregion Helper Methods
    }
}
