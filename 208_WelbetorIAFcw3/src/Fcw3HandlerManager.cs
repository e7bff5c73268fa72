/*
 * Builds a fixed sequence of request handlers at construction and exposes the first one through
 * GetMessageHandler. The constructor takes the calculations object from a new Fcw3Component and
 * keeps the external message handler it is given. InitializeHandlers then runs twelve handler
 * creators in a set order. Each creator receives the previous creator's LastHandler along with
 * those two shared objects. Callers use only the constructor and the GetMessageHandler property.
 */
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.ActionHandler;
using Welbetor.IA.Fcw.MessageHandlers.PhysicalPropertySetupHandler;
using Welbetor.IA.Fcw.MessageHandlers.SaveAndDownloadHandler;
using Welbetor.IA.Fcw.MessageHandlers.SetupModeHander;
using Welbetor.IA.Fcw.MessageHandlers.FluidSetupHandler;
using Welbetor.IA.Fcw.MessageHandlers.NaturalGasSetupHandler;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;
using Welbetor.IA.Fcw.MessageHandlers.OperatingRangeSetupHandler;
using Welbetor.IA.ExpandFcw.MessageHandlers.FlowCoefficientAndGasExpansionSetupHandler;

namespace Welbetor.IA.Fcw3
{
    public class Fcw3HandlerManager
    {
        private readonly IFcwExternalMessageHandler externalMessageHandler;        
        private readonly IFcwCalculations fcwCalculations;        
        /// <summary>
        /// Both fields must be assigned before InitializeHandlers runs, since every creator call
        /// reads them; calling it earlier would pass null for both.
        /// </summary>
        public Fcw3HandlerManager(IFcwExternalMessageHandler externalMessageHandler)
        {   
            var component = new Fcw3Component();
            this.fcwCalculations = component.FcwCalculations;
            this.externalMessageHandler = externalMessageHandler;
            
            InitializeHandlers();
        }
        
        /// <summary>
        /// Holds the handler returned by the first creator, which was given null as its
        /// predecessor; it is set only during construction.
        /// </summary>
        public RequestHandler GetMessageHandler { get; private set; }
        
        private void InitializeHandlers () {
            var actionHandlerCreator = new ActionHandlerCreator();
            // Only this return value is kept; the later calls discard theirs and are linked
            // through the LastHandler of the creator before them.
            GetMessageHandler = actionHandlerCreator.GetMessageHandler((RequestHandler)null, fcwCalculations, externalMessageHandler);
            
            var actionHandlerCreator2 = new ExpandFcw.MessageHandlers.ActionHandler.ActionHandlerCreator2();
            // From here on, each creator takes the previous creator's LastHandler as its
            // predecessor, so moving or removing a block changes which handler every later one
            // follows.
            actionHandlerCreator2.GetMessageHandler(actionHandlerCreator.LastHandler, fcwCalculations, externalMessageHandler);
            
            var modeSelectionSetupHandlerCreator = new ExpandFcw.MessageHandlers.ModeSelectionSetupHandler.ModeSelectionSetupHandlerCreator();
            modeSelectionSetupHandlerCreator.GetMessageHandler(actionHandlerCreator2.LastHandler, fcwCalculations, externalMessageHandler);

            var setupModeHandlerCreator = new SetupModeHandlerCreator();
            setupModeHandlerCreator.GetMessageHandler(modeSelectionSetupHandlerCreator.LastHandler, fcwCalculations, externalMessageHandler);
            
            var primaryElementSetupHandlerCreator = new ExpandFcw.MessageHandlers.PrimaryElementSetupHandler.PrimaryElementSetupHandlerCreator();
            primaryElementSetupHandlerCreator.GetMessageHandler(setupModeHandlerCreator.LastHandler, fcwCalculations, externalMessageHandler);
            
            var flowCoefAndGasExpSetupHandlerCreator = new FlowCoefficientAndGasExpansionSetupHandlerCreator();
            flowCoefAndGasExpSetupHandlerCreator.GetMessageHandler(primaryElementSetupHandlerCreator.LastHandler, fcwCalculations, externalMessageHandler);
            
            var fluidSetupHandlerCreator = new FluidSetupHandlerCreator();
            fluidSetupHandlerCreator.GetMessageHandler(flowCoefAndGasExpSetupHandlerCreator.LastHandler, fcwCalculations, externalMessageHandler);
            
            var naturalGasSetupHandlerCreator = new NaturalGasSetupHandlerCreator();
            naturalGasSetupHandlerCreator.GetMessageHandler(fluidSetupHandlerCreator.LastHandler, fcwCalculations, externalMessageHandler);
                
            var operatingRangeSetupHandler = new OperatingRangeSetupHandlerCreator();
            operatingRangeSetupHandler.GetMessageHandler(naturalGasSetupHandlerCreator.LastHandler, fcwCalculations, externalMessageHandler);
            
            var physicalPropertySetupHandlerCreator = new ExpandFcw.MessageHandlers.PhysicalPropertySetupHandler.PhysicalPropertySetupHandlerCreator();
            physicalPropertySetupHandlerCreator.GetMessageHandler(operatingRangeSetupHandler.LastHandler, fcwCalculations, externalMessageHandler);
            
            // Two physical property creators from different namespaces both run: the ExpandFcw one
            // first, then this one, which receives the ExpandFcw creator's LastHandler.
            var oldPhysicalPropertySetupHandlerCreator = new PhysicalPropertySetupHandlerCreator();
            oldPhysicalPropertySetupHandlerCreator.GetMessageHandler(physicalPropertySetupHandlerCreator.LastHandler, fcwCalculations, externalMessageHandler);
            
            var saveAndDownloadHandlerCreator = new SaveAndDownloadHandlerCreator();
            // Save and download is set up last, so a creator added after it would need
            // saveAndDownloadHandlerCreator.LastHandler as its predecessor.
            saveAndDownloadHandlerCreator.GetMessageHandler(oldPhysicalPropertySetupHandlerCreator.LastHandler, fcwCalculations, externalMessageHandler);
        }
    }    
}
