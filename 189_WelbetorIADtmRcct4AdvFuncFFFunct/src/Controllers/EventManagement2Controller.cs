/*
 * Declares function 7011 for device type 19 and revisions 1 and 2, and looks for the dll in a
 * revision subfolder.
 */
namespace Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.Functions.Controllers
{
    public class EventManagement2Controller : FunctionController
    {
        public EventManagement2Controller()
        {
            FunctionId = "7011";
            DeviceTypeID = 19;
            SupportedRevisions = new System.Collections.ObjectModel.Collection<uint> { 1, 2 };
            ViewTypeName = "Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.MainView";
            AssemblyName = "Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.dll";
        }

        /// <summary>
        /// Revision 2 gives the path "&lt;vendor&gt;\0013\0002". Revision is whatever IsSupport
        /// last stored, which is 0, giving "0000", before IsSupport is called.
        /// </summary>
        protected override string GetQualeNorModulePath()
        {
            return DevicePathUtility.GetDeviceRevisionDir(DevicePathUtility.GetWelbetorCode(), DeviceTypeID.ToString("X4"), Revision.ToString("X4"));
        }
    }
}
