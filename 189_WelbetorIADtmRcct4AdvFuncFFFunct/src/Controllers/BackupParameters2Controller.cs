/*
 * Declares function 7008 for device type 19 and revisions 1 and 2. The base class loads MainView
 * from the dll in the "0013" device folder.
 */
namespace Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.Functions.Controllers
{
    public class BackupParameters2Controller : FunctionController
    {
        /// <summary>
        /// Backup Parameter2
        /// </summary>
        public BackupParameters2Controller()
        {
            FunctionId = "7008";
            DeviceTypeID = 19;
            SupportedRevisions = new System.Collections.ObjectModel.Collection<uint> { 1, 2 };
            ViewTypeName = "Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.MainView";
            AssemblyName = "Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.dll";
        }
    }
}
