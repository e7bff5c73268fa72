/*
 * Declares function 7006 for device type 19 and revisions 1 and 2. MainView loads from the "0013"
 * folder.
 */
namespace Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.Functions.Controllers
{
    public class EventManagementController : FunctionController
    {
        public EventManagementController()
        {
            FunctionId = "7006";
            DeviceTypeID = 19;
            SupportedRevisions = new System.Collections.ObjectModel.Collection<uint> { 1, 2 };
            ViewTypeName = "Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.MainView";
            AssemblyName = "Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.dll";
        }
    }
}
