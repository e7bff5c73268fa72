/*
 * Declares function 7001 for device type 19 and revisions 1 and 2. FunctionController loads
 * MainView from the dll in the vendor's "0013" folder.
 */
namespace Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.Functions.Controllers
{
    /// <summary>
    /// Advanced Concentration Controller
    /// </summary>
    public class AdvancedConcentrationController : FunctionController
    {
        public AdvancedConcentrationController()
        {
            FunctionId = "7001";
            DeviceTypeID = 19;
            SupportedRevisions = new System.Collections.ObjectModel.Collection<uint> { 1, 2 };
            ViewTypeName = "Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.MainView";
            AssemblyName = "Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.dll";
        }
    }
}
