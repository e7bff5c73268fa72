namespace Welbetor.IA.Dtm.FlowNavigator.FF.Functions.Controllers
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// Represent a Dyf Controller.
    /// </summary>
    public class DyfFcwController : FunctionController
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DyfFcwController"/> class.
        /// </summary>
        public DyfFcwController()
        {
            // Matched with the fixed manufacturer id in IsSupport; only revision 3 is accepted.
            this.DeviceTypeID = 9;
            this.SupportedRevisions = new Collection<uint>() { 3 };
            // Loaded from the FlowNavigator add-on folder; if it is absent, CreateQualeNorWindow
            // returns null.
            this.AssemblyName = "Welbetor.IA.Dtm.Dyf.FlowNavigator.Fcw.FF.dll";
            this.ViewTypeName = "Welbetor.IA.Dtm.Dyf.FlowNavigator.Fcw.FF.Views.MainView";
        }
    }
}
