/*
 * Declares function 7009 for device type 19 and revisions 1 and 2. MainView comes from the dll in
 * the "0013" folder.
 */
namespace Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.Functions.Controllers
{
    public class DownloadUserParameter2Controller: FunctionController
    {
        public DownloadUserParameter2Controller()
        {
            FunctionId = "7009";
            DeviceTypeID = 19;
            SupportedRevisions = new System.Collections.ObjectModel.Collection<uint> { 1, 2 };
            ViewTypeName = "Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.MainView";
            AssemblyName = "Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.dll";
        }
    }
}
