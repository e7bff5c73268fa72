/*
 * Builds and hands out the single request-handler chain used to process messages. On the first
 * request it runs ten handler creators in a fixed order, giving each the previous creator's
 * LastHandler to attach its handlers to. Every handler receives the one calculations instance from
 * FcwComponent and the external message handler given to the constructor. The head of the chain is
 * the initialize handler from the action section, so messages are offered to the action handlers
 * first.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.ActionHandler;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FluidSetupHandler;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.ManualHandler;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.ModeSelectionSetupHandler;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.NaturalGasSetupHandler;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.OperatingRangeSetupHandler;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.PhysicalPropertySetupHandler;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.PrimaryElementSetupHandler;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.SaveAndDownloadHandler;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.SetupModeHander;

namespace Welbetor.IA.Dyf.Fcw
{
    /// <summary>
    /// This class is the Handler manager class.
    /// </summary>
    public class FcwHandlerManager
    {
        private IFcwCalculations fcwCalculations;

        private IFcwExternalMessageHandler externalMessageHandler;

        private FcwComponent fcwComponent;

        private RequestHandler requestHandler = null;

        /// <summary>
        /// The calculations reference is copied here once, so later changes to
        /// fcwComponent.FcwCalculations do not reach the handlers.
        /// </summary>
        public FcwHandlerManager(IFcwExternalMessageHandler externalMessageHandler)
        {
            this.fcwComponent = new FcwComponent();
            this.fcwCalculations = this.fcwComponent.FcwCalculations;
            this.externalMessageHandler = externalMessageHandler;
        }

        /// <summary>
        /// Method to get Message Handler
        /// </summary>
        /// <returns>Returns Request Handler</returns>
        public RequestHandler GetMessageHandler()
        {
            // The chain is built lazily on the first call and then reused, so every caller gets
            // the same handler objects sharing one calculations instance.
            if (this.requestHandler == null)
            {
                this.InitializeHandlers();
            }
            
            return this.requestHandler;
        }

        /// <summary>
        /// Method to initailize Handler
        /// </summary>            
        private void InitializeHandlers()
        {
            ActionHandlerCreator actionHandlerCreator = new ActionHandlerCreator();
            // A null predecessor makes the action section the start of the chain; only its
            // returned head is stored, and the later creators' return values are not kept.
            this.requestHandler = actionHandlerCreator.GetMessageHandler(null
              , this.fcwCalculations, this.externalMessageHandler);

            // Each creator must run after the one whose LastHandler it receives, since that
            // property is null until GetMessageHandler has run.
            ModeSelectionSetupHandlerCreator modeSelectionSetupHandlerCreator = new ModeSelectionSetupHandlerCreator();
            modeSelectionSetupHandlerCreator.GetMessageHandler(actionHandlerCreator.LastHandler
               , this.fcwCalculations, this.externalMessageHandler);

            SetupModeHandlerCreator setupModeHandlerCreator = new SetupModeHandlerCreator();
            setupModeHandlerCreator.GetMessageHandler(modeSelectionSetupHandlerCreator.LastHandler
               , this.fcwCalculations, this.externalMessageHandler);

            PrimaryElementSetupHandlerCreator primaryElementSetupHandlerCreator = new PrimaryElementSetupHandlerCreator();
            primaryElementSetupHandlerCreator.GetMessageHandler(setupModeHandlerCreator.LastHandler
               , this.fcwCalculations, this.externalMessageHandler);

            // The fluid section attaches its first handler to the primary-element section's last
            // one and exposes SetFluidSetupInfoHandler as LastHandler for the natural-gas section.
            FluidSetupHandlerCreator fluidSetupHandlerCreator = new FluidSetupHandlerCreator();
            fluidSetupHandlerCreator.GetMessageHandler(primaryElementSetupHandlerCreator.LastHandler
               , this.fcwCalculations, this.externalMessageHandler);

            NaturalGasSetupHandlerCreator naturalGasSetupHandlerCreator = new NaturalGasSetupHandlerCreator();
            naturalGasSetupHandlerCreator.GetMessageHandler(fluidSetupHandlerCreator.LastHandler
               , this.fcwCalculations, this.externalMessageHandler);


            OperatingRangeSetupHandlerCreator operatingRangeSetupHandlerCreator = new OperatingRangeSetupHandlerCreator();
            operatingRangeSetupHandlerCreator.GetMessageHandler(naturalGasSetupHandlerCreator.LastHandler
               , this.fcwCalculations, this.externalMessageHandler);

            PhysicalPropertySetupHandlerCreator physicalPropertySetupHandlerCreator = new PhysicalPropertySetupHandlerCreator();
            physicalPropertySetupHandlerCreator.GetMessageHandler(operatingRangeSetupHandlerCreator.LastHandler
               , this.fcwCalculations, this.externalMessageHandler);

            SaveAndDownloadHandlerCreator saveAndDownloadHandlerCreator = new SaveAndDownloadHandlerCreator();
            saveAndDownloadHandlerCreator.GetMessageHandler(physicalPropertySetupHandlerCreator.LastHandler
               , this.fcwCalculations, this.externalMessageHandler);

            // The manual section is built last and its LastHandler is not read, so no further
            // section is attached after it.
            ManualHandlerCreator manualHandlerCreator = new ManualHandlerCreator();
            manualHandlerCreator.GetMessageHandler(saveAndDownloadHandlerCreator.LastHandler
               , this.fcwCalculations, this.externalMessageHandler);
        }
    }
}
