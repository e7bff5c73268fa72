/*
 * Declares function 7002 for device type 319 and revisions 1 and 2. Because 319 is 0x13F, the dll
 * is looked up in the "013F" folder.
 */
namespace Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.Functions.Controllers
{
    /// <summary>
    /// Verification Tool Controller
    /// </summary>
    public class VerificationToolController : FunctionController
    {
        public VerificationToolController()
        {
            FunctionId = "7002";
            DeviceTypeID = 319;
            SupportedRevisions = new System.Collections.ObjectModel.Collection<uint> {1, 2 };
            ViewTypeName = "Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.MainView";
            AssemblyName = "Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.dll";
        }
    }
}
