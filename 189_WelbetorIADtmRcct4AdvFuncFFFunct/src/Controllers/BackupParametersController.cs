/*
 * Declares function 7003 for device type 19 and revisions 1 and 2. FunctionController loads
 * MainView from the dll in the "0013" device folder.
 */
namespace Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.Functions.Controllers
{
    /// <summary>
    /// Backup Parameter
    /// </summary>
    public class BackupParametersController : FunctionController
    {
        public BackupParametersController()
        {
            FunctionId = "7003";
            DeviceTypeID = 19;
            SupportedRevisions = new System.Collections.ObjectModel.Collection<uint> { 1, 2 };
            ViewTypeName = "Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.MainView";
            AssemblyName = "Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.dll";
        }
    }
}
