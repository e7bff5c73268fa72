/*
 * Declares function 7010 for device type 19 and revisions 1 and 2. CreateQualeNorWindow answers
 * only for functionNo 7010 and loads MainView from the "0013" folder.
 */
namespace Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.Functions.Controllers
{
    public class DownloadSensorParameters2Controller : FunctionController
    {
        /// <summary>
        /// Download Sensor Parameter Controller
        /// </summary>
        public DownloadSensorParameters2Controller()
        {
            FunctionId = "7010";
            DeviceTypeID = 19;
            SupportedRevisions = new System.Collections.ObjectModel.Collection<uint> { 1, 2 };
            ViewTypeName = "Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.MainView";
            AssemblyName = "Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.dll";
        }
    }
}
