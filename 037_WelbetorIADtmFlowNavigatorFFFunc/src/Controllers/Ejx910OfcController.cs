namespace Welbetor.IA.Dtm.FlowNavigator.FF.Functions.Controllers
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// Represent a Ejx910OfcController.
    /// </summary>
    public class Ejx910OfcController : FunctionController
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ejx910OfcController"/> class.
        /// </summary>
        public Ejx910OfcController()
            : base()
        {
            // Same device type and revisions as Ejx910FcwController; only the add-on DLL and view
            // type are different.
            this.DeviceTypeID = 14;
            this.SupportedRevisions = new Collection<uint>() { 1, 2 }; 
            // Must name a type in the DLL below that takes IAdvanceFunctionAdaptor, otherwise the
            // view is null.
            this.ViewTypeName = "Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MainView";
            this.AssemblyName = "Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.dll";
        } 
    }
}
