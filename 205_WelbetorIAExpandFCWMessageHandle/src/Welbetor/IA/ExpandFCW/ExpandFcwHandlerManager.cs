/*
 * Builds the full request-handler chain once, in the constructor. A single calculations object,
 * taken from a new ExpandFcwComponent, and the given external message handler are shared by every
 * handler. Each creator appends its segment after the previous creator's LastHandler. A request
 * entering at GetMessageHandler therefore meets the action, mode selection, setup mode, primary
 * element, flow coefficient and gas expansion, fluid, natural gas, operating range, two physical
 * property, and save and download handlers in that order, until one recognizes it.
 */
using Welbetor.IA.ExpandFcw;
using Welbetor.IA.ExpandFcw.MessageHandlers.ActionHandler;
using Welbetor.IA.ExpandFcw.MessageHandlers.FlowCoefficientAndGasExpansionSetupHandler;
using Welbetor.IA.ExpandFcw.MessageHandlers.ModeSelectionSetupHandler;
using Welbetor.IA.ExpandFcw.MessageHandlers.PhysicalPropertySetupHandler;
using Welbetor.IA.ExpandFcw.MessageHandlers.PrimaryElementSetupHandler;
using Welbetor.IA.Fcw;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.ActionHandler;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;
using Welbetor.IA.Fcw.MessageHandlers.FluidSetupHandler;
using Welbetor.IA.Fcw.MessageHandlers.NaturalGasSetupHandler;
using Welbetor.IA.Fcw.MessageHandlers.OperatingRangeSetupHandler;
using Welbetor.IA.Fcw.MessageHandlers.PhysicalPropertySetupHandler;
using Welbetor.IA.Fcw.MessageHandlers.SaveAndDownloadHandler;
using Welbetor.IA.Fcw.MessageHandlers.SetupModeHander;

namespace Welbetor.IA.ExpandFCW
{
    public class ExpandFcwHandlerManager
    {
        private readonly IFcwExternalMessageHandler externalMessageHandler;
        private readonly IFcwCalculations fcwCalculations;
        /// <summary>
        /// The chain head, assigned once in InitializeHandlers.
        /// </summary>
        private RequestHandler requestHandler;

        public ExpandFcwHandlerManager(IFcwExternalMessageHandler externalMessageHandler)
        {
            ExpandFcwComponent fcwComponent = new ExpandFcwComponent();
            // The calculations object is read once; the component is not kept, so later changes to
            // its property never reach the handlers.
            this.fcwCalculations = fcwComponent.FcwCalculations;
            this.externalMessageHandler = externalMessageHandler;
            // Must run after both fields are set, because every creator receives them.
            this.InitializeHandlers();
        }

        /// <summary>
        /// Exposes the chain head; callers send every request here.
        /// </summary>
        public RequestHandler GetMessageHandler
        {
            get { return this.requestHandler; }
        }

        private void InitializeHandlers()
        {
            // Action Handler
            ActionHandlerCreator actionHandler = new ActionHandlerCreator();
            // Null means no predecessor, so the first action handler becomes the head. The return
            // values of later creators are dropped because their segments are already linked onto
            // the previous tail.
            this.requestHandler = actionHandler.GetMessageHandler(null, this.fcwCalculations, this.externalMessageHandler);

            ActionHandlerCreator2 actionHandler2 = new ActionHandlerCreator2();
            // Each creator receives the previous creator's LastHandler, so the order of these
            // statements is the order of the chain. For the creators shown here, LastHandler is
            // null until GetMessageHandler has run, and a null predecessor skips linking. Reading
            // it too early would therefore leave that segment detached.
            actionHandler2.GetMessageHandler(actionHandler.LastHandler,this.fcwCalculations, this.externalMessageHandler);

            // Mode selection handler
            ModeSelectionSetupHandlerCreator modeSelectionHandler = new ModeSelectionSetupHandlerCreator();
            modeSelectionHandler.GetMessageHandler(actionHandler2.LastHandler, this.fcwCalculations, this.externalMessageHandler);

            // Setup mode hander
            Welbetor.IA.Fcw.MessageHandlers.SetupModeHander.SetupModeHandlerCreator setupModeHandler = new Welbetor.IA.Fcw.MessageHandlers.SetupModeHander.SetupModeHandlerCreator();
            setupModeHandler.GetMessageHandler(modeSelectionHandler.LastHandler, this.fcwCalculations, this.externalMessageHandler);

            // Primary Element setup handler
            PrimaryElementSetupHandlerCreator primaryElementSetupHandlerCreator = new PrimaryElementSetupHandlerCreator();
            primaryElementSetupHandlerCreator.GetMessageHandler(setupModeHandler.LastHandler, this.fcwCalculations, this.externalMessageHandler);

            // Flow Coefficient And Gas Expansion Setup Handler
            FlowCoefficientAndGasExpansionSetupHandlerCreator flowCoefficientAndGasExpansionSetupHandlerCreator = new FlowCoefficientAndGasExpansionSetupHandlerCreator();
            flowCoefficientAndGasExpansionSetupHandlerCreator.GetMessageHandler(primaryElementSetupHandlerCreator.LastHandler, this.fcwCalculations, this.externalMessageHandler);

            // fluid handler
            FluidSetupHandlerCreator fluidSetupHandler = new FluidSetupHandlerCreator();
            fluidSetupHandler.GetMessageHandler(flowCoefficientAndGasExpansionSetupHandlerCreator.LastHandler, this.fcwCalculations, this.externalMessageHandler);

            // Natural gas handler
            NaturalGasSetupHandlerCreator naturalGasHandler = new NaturalGasSetupHandlerCreator();
            naturalGasHandler.GetMessageHandler(fluidSetupHandler.LastHandler, this.fcwCalculations, this.externalMessageHandler);

            // operating range setup handler
            OperatingRangeSetupHandlerCreator operatingRangeSetupHandler = new OperatingRangeSetupHandlerCreator();
            operatingRangeSetupHandler.GetMessageHandler(naturalGasHandler.LastHandler, this.fcwCalculations, this.externalMessageHandler);

            // physical property setup handler
            Welbetor.IA.ExpandFcw.MessageHandlers.PhysicalPropertySetupHandler.PhysicalPropertySetupHandlerCreator physicalPropertySetupHandler = new Welbetor.IA.ExpandFcw.MessageHandlers.PhysicalPropertySetupHandler.PhysicalPropertySetupHandlerCreator();
            // The Expand creator's validating physical-property handler is linked ahead of
            // whatever the base Fcw creator adds next, so it sees physical-property messages
            // first.
            physicalPropertySetupHandler.GetMessageHandler(operatingRangeSetupHandler.LastHandler, this.fcwCalculations, this.externalMessageHandler);

            Welbetor.IA.Fcw.MessageHandlers.PhysicalPropertySetupHandler.PhysicalPropertySetupHandlerCreator fcwPhysicalPropertySetupHandler = new Welbetor.IA.Fcw.MessageHandlers.PhysicalPropertySetupHandler.PhysicalPropertySetupHandlerCreator();
            fcwPhysicalPropertySetupHandler.GetMessageHandler(physicalPropertySetupHandler.LastHandler, this.fcwCalculations, this.externalMessageHandler);

            // save and download handler
            SaveAndDownloadHandlerCreator saveAndDownloadHandler = new SaveAndDownloadHandlerCreator();
            // Save and download comes last; its LastHandler is never read, so nothing is linked
            // after it here.
            saveAndDownloadHandler.GetMessageHandler(fcwPhysicalPropertySetupHandler.LastHandler, this.fcwCalculations, this.externalMessageHandler);
        }
    }
}
