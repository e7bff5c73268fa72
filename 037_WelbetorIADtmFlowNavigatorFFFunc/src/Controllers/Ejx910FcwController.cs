namespace Welbetor.IA.Dtm.FlowNavigator.FF.Functions.Controllers
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// Represent a Ejx910Fcw.
    /// </summary>
    public class Ejx910FcwController : FunctionController
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ejx910FcwController"/> class.
        /// </summary>
        public Ejx910FcwController()
        {
            // Ejx910OfcController uses the same type id and revisions. Which one applies to a
            // device is decided outside these classes.
            this.DeviceTypeID = 14;
            this.SupportedRevisions = new Collection<uint>() { 1, 2 };
            // Must name a type with a public constructor taking IAdvanceFunctionAdaptor, or
            // GetView returns null.
            this.ViewTypeName = "Welbetor.IA.Dtm.FlowNavigator.Fcw.FF.MainView";
            this.AssemblyName = "Welbetor.IA.Dtm.FlowNavigator.Fcw.FF.dll";
        }
    }
}
