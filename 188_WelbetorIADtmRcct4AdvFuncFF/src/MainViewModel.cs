using Fdt.Dtm;
using System;
using System.Linq;
using Welbetor.IA.AdvFunc.FF;
using Welbetor.IA.AdvFunc.FF.Interfaces;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.AdvFunc.Function.Adaptor;

namespace Welbetor.IA.Dtm.Rcct4.AdvFunc.FF
{
    /// <summary>
    /// Hosts one advanced function chosen by id. Initialize must run before the container
    /// properties are read; until then they are null.
    /// </summary>
    public class MainViewModel
    {
        /// <summary>
        /// Gets or sets the function manager.
        /// </summary>
        /// <value>
        /// The function manager.
        /// </value>
        public FunctionManager FunctionManager { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MainViewModel"/> class.
        /// </summary>
        public MainViewModel()
        {
            // Created here so FunctionItems can be searched as soon as Initialize is called.
            FunctionManager = new FunctionManager();
        }

        /// <summary>
        /// Id of the advanced function to be shown.
        /// </summary>
        public int FunctionId { get; private set; }

        /// <summary>
        /// FF specific adaptor for advanced functions.
        /// </summary>
        public IAdvanceFunctionAdaptor AdvanceFunctionAdaptor { get; private set; }

        /// <summary>
        /// Stays null when no FunctionItems entry matches the requested id.
        /// </summary>
        public AdvFuncContainerService ContainerService { get; private set; }

        /// <summary>
        /// Stays null when no FunctionItems entry matches the requested id, so a bound view then
        /// has nothing to show.
        /// </summary>
        public AdvFuncContainerViewModel ContainerViewModel { get; private set; }

        /// <summary>
        /// Initializes specified Advanced Function to be shown.
        /// </summary>
        /// <param name="adaptor">FF specific adaptor for advanced functions.</param>
        /// <param name="functionId">Id of the advanced function to be shown.</param>
        /// <exception cref="System.ArgumentNullException">adaptor</exception>
        public virtual void Initialize(IAdvanceFunctionAdaptor adaptor, int functionId)
        {
            // The adaptor is needed both for FunctionAdaptor.Initialize and for the Closing
            // subscription, so it is rejected before any state changes.
            if (adaptor == null)
            {
                throw new ArgumentNullException("adaptor");
            }

            // Both properties are set even if the id turns out to be unknown, so a caller can
            // still read which id was requested.
            FunctionId = functionId;
            AdvanceFunctionAdaptor = adaptor;

            // Made before the lookup and handed to the container service, which reaches device
            // data, instance data and online state through it.
            var functionAdaptor = new AdvanceFunctionAdaptor.FunctionAdaptor();
            functionAdaptor.Initialize(AdvanceFunctionAdaptor);

            // FirstOrDefault takes the first match if two items share an id, and returns null for
            // an unknown id. In that case nothing more is built and no close handler is attached.
            var advDefine = this.FunctionManager.FunctionItems.FirstOrDefault(f => f.FunctionId == functionId);
            if (advDefine != null)
            {
                // The business function is created first because the messaging below is built on
                // ContainerService.DtmFunction.
                ContainerService = new AdvFuncContainerService(functionId, advDefine.CreateBLFunction(), functionAdaptor);

                //  Creates 'DTM UI Messaging' instance for update shown 'Device Status'. 
                DtmUiMessaging dtmMessage = new DtmUiMessaging(ContainerService.DtmFunction);

                //  Updates 'DtmUiMessaging' `property of `FunctionAdaptor`
                functionAdaptor.SetDtmUiMessaging(dtmMessage);

                // The view model receives the same dtmMessage as the adaptor, so events passed to
                // SetUiFunctionEvent reach this view.
                ContainerViewModel = new AdvFuncContainerViewModel(functionId, advDefine.CreateUIFunction(), dtmMessage)
                {
                    ShowButtonBar = true,
                    CloseRequest = (int id) => { this.AdvanceFunctionAdaptor.Close(); },
                };

                // Following system stop event, advancde function stop and update shared resource
                AdvanceFunctionAdaptor.Closing += (s, e) => 
                {
                    // Stops the view first and then the service, so the UI is no longer showing
                    // the function while the service shuts down.
                    CloseQualeNor(advDefine.FunctionId);
                    // Closing is never vetoed here, so the host always goes on to close.
                    e.Cancel = false;    //  FF specific function do not use cancel
                };

                // Both Init calls come last, after the close handler is attached, so a close that
                // happens during start-up still runs CloseQualeNor.
                ContainerService.Init();
                ContainerViewModel.Init();
            }
        }

        /// <summary>
        /// The null checks let this run safely when only part of the setup was done. The functionId
        /// argument is not read.
        /// </summary>
        private void CloseQualeNor(int functionId)
        {
            if (ContainerViewModel != null)
            {
                ContainerViewModel.CloseFunction();
            }

            if (ContainerService != null)
            {
                ContainerService.CloseFunction();
            }
        }
    }
}
