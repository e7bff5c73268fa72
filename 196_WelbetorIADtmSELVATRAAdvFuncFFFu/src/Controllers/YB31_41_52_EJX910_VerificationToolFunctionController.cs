/*
 * Declares four controllers that differ only in FunctionId (7201–7204). Each one targets device
 * type 21 at revisions 1 and 2 and loads the same view type from the same assembly.
 * FunctionController passes the FunctionId into the view's constructor, so the single view can
 * present each function.
 */
namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.FF.Functions.Controllers
{
    using System.Collections.ObjectModel;

    public class FrequencyAnalyzerController : FunctionController
    {
        public FrequencyAnalyzerController()
        {
            this.FunctionId = 7203;
            // Besides the support check, this ID names the module folder: 21.ToString("X4") gives
            // "0015" under the vendor folder.
            this.DeviceTypeID = 21;
            // IsSupport checks the device revision against this collection with Contains, so
            // revision 3 reports unsupported.
            this.SupportedRevisions = new Collection<uint> { 1, 2 };
            this.ViewTypeName = "Welbetor.IA.Dtm.YEW.AdvFunc.FF.MainView";
            this.AssemblyName = "Welbetor.IA.Dtm.YEW.AdvFunc.FF.dll";
        }
    }

    public class SensorPrognosisController : FunctionController
    {
        public SensorPrognosisController()
        {
            this.FunctionId = 7204;
            this.DeviceTypeID = 21;
            this.SupportedRevisions = new Collection<uint> { 1, 2 };
            this.ViewTypeName = "Welbetor.IA.Dtm.YEW.AdvFunc.FF.MainView";
            this.AssemblyName = "Welbetor.IA.Dtm.YEW.AdvFunc.FF.dll";
        }
    }

    public class VerificationToolController : FunctionController
    {
        public VerificationToolController()
        {
            this.FunctionId = 7201;
            this.DeviceTypeID = 21;
            this.SupportedRevisions = new Collection<uint> { 1, 2 };
            this.ViewTypeName = "Welbetor.IA.Dtm.YEW.AdvFunc.FF.MainView";
            this.AssemblyName = "Welbetor.IA.Dtm.YEW.AdvFunc.FF.dll";
        }
    }

    /// <summary>
    /// Unlike the other three controllers, this one is internal, so it can only be created from
    /// within this assembly.
    /// </summary>
    internal class WaveformMonitorController : FunctionController
    {
        public WaveformMonitorController()
        {
            this.FunctionId = 7202;
            this.DeviceTypeID = 21;
            this.SupportedRevisions = new Collection<uint> { 1, 2 };
            this.ViewTypeName = "Welbetor.IA.Dtm.YEW.AdvFunc.FF.MainView";
            this.AssemblyName = "Welbetor.IA.Dtm.YEW.AdvFunc.FF.dll";
        }
    }
}
