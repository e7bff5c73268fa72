/*
 * Builds and owns the complete request-handling chain for one external message handler. The
 * constructor takes a calculations instance from a new FcwComponent, then InitializeHandlers
 * creates nine handler segments in a fixed order. Each creator receives the previous creator's
 * LastHandler, so its handlers follow on from the earlier segment. Only the head of the first
 * segment is kept, and GetMessageHandler hands it out; the action handlers forward unmatched
 * requests along the chain. All handlers share the same calculations object and external message
 * handler.
 */
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.ActionHandler;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;
using Welbetor.IA.Fcw.MessageHandlers.FluidSetupHandler;
using Welbetor.IA.Fcw.MessageHandlers.ModeSelectionSetupHandler;
using Welbetor.IA.Fcw.MessageHandlers.NaturalGasSetupHandler;
using Welbetor.IA.Fcw.MessageHandlers.OperatingRangeSetupHandler;
using Welbetor.IA.Fcw.MessageHandlers.PhysicalPropertySetupHandler;
using Welbetor.IA.Fcw.MessageHandlers.PrimaryElementSetupHandler;
using Welbetor.IA.Fcw.MessageHandlers.SaveAndDownloadHandler;
using Welbetor.IA.Fcw.MessageHandlers.SetupModeHander;

namespace Welbetor.IA.Fcw
{
    public class FcwHandlerManager
    {
        private FcwComponent fcwComponent;
        private IFcwCalculations fcwCalculations;
        private IFcwExternalMessageHandler externalMessageHandler;

        /// <summary>
        /// Head of the chain, the InitializeUnitsHandler created by ActionHandlerCreator; it is
        /// non-null once the constructor has finished.
        /// </summary>
        private RequestHandler requestHandler;

        public FcwHandlerManager(IFcwExternalMessageHandler externalMessageHandler)
        {
            fcwComponent = new FcwComponent();
            // Read once, so the handlers keep the instance current at construction. Assigning
            // FcwComponent.FcwCalculations later does not reach them.
            fcwCalculations = fcwComponent.FcwCalculations;
            this.externalMessageHandler = externalMessageHandler;
            // Runs last so that fcwCalculations and externalMessageHandler are already set when
            // the handlers capture them.
            InitializeHandlers();
        }

        public RequestHandler GetMessageHandler()
        {
            return requestHandler;
        }

        private void InitializeHandlers()
        {
            ActionHandlerCreator actionHandlerCreator = new ActionHandlerCreator();
            // A null predecessor makes this segment the head of the chain; its return value is the
            // only one stored.
            requestHandler = actionHandlerCreator.GetMessageHandler(null, fcwCalculations, externalMessageHandler);

            ModeSelectionSetupHandlerCreator modeSelectionSetupHandlerCreator = new ModeSelectionSetupHandlerCreator();
            // Each later creator gets the previous creator's LastHandler, which is only set once
            // that creator's GetMessageHandler has run. These calls must therefore keep this
            // order, and their own return values are discarded.
            modeSelectionSetupHandlerCreator.GetMessageHandler(actionHandlerCreator.LastHandler, fcwCalculations, externalMessageHandler);

            SetupModeHandlerCreator setupModeHandlerCreator = new SetupModeHandlerCreator();
            setupModeHandlerCreator.GetMessageHandler(modeSelectionSetupHandlerCreator.LastHandler, fcwCalculations, externalMessageHandler);

            PrimaryElementSetupHandlerCreator primaryElementSetupHandlerCreator = new PrimaryElementSetupHandlerCreator();
            primaryElementSetupHandlerCreator.GetMessageHandler(setupModeHandlerCreator.LastHandler, fcwCalculations, externalMessageHandler);

            FluidSetupHandlerCreator fluidSetupHandlerCreator = new FluidSetupHandlerCreator();
            fluidSetupHandlerCreator.GetMessageHandler(primaryElementSetupHandlerCreator.LastHandler, fcwCalculations, externalMessageHandler);

            NaturalGasSetupHandlerCreator naturalGasSetupHandlerCreator = new NaturalGasSetupHandlerCreator();
            naturalGasSetupHandlerCreator.GetMessageHandler(fluidSetupHandlerCreator.LastHandler, fcwCalculations, externalMessageHandler);

            OperatingRangeSetupHandlerCreator operatingRangeSetupHandlerCreator = new OperatingRangeSetupHandlerCreator();
            operatingRangeSetupHandlerCreator.GetMessageHandler(naturalGasSetupHandlerCreator.LastHandler, fcwCalculations, externalMessageHandler);

            PhysicalPropertySetupHandlerCreator physicalPropertySetupHandlerCreator = new PhysicalPropertySetupHandlerCreator();
            physicalPropertySetupHandlerCreator.GetMessageHandler(operatingRangeSetupHandlerCreator.LastHandler, fcwCalculations, externalMessageHandler);

            SaveAndDownloadHandlerCreator saveAndDownloadHandlerCreator = new SaveAndDownloadHandlerCreator();
            // This creator's LastHandler is never read, so no further segment is attached after
            // it.
            saveAndDownloadHandlerCreator.GetMessageHandler(physicalPropertySetupHandlerCreator.LastHandler, fcwCalculations, externalMessageHandler);
        }
    }
}
