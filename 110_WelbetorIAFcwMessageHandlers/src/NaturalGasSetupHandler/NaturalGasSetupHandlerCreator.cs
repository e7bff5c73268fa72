/*
 * Builds the natural gas setup part of the handler chain. Seven handlers share the same
 * calculation engine and external message handler and are linked one after another, optionally
 * behind an existing handler. The method returns the first link for dispatch and keeps the last
 * one in LastHandler.
 */
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers;

using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.NaturalGasSetupHandler
{
    /// <summary>
    /// This class is used to create NaturalGasSetup Handler.
    /// </summary>
    public class NaturalGasSetupHandlerCreator : IFcwHandlerCreator
    {
        #region Variables
        /// <summary>
        /// Holds the tail of the most recently built chain and stays null until GetMessageHandler
        /// runs; each call overwrites it.
        /// </summary>
        private RequestHandler lastHandler;
        #endregion

        /// <summary> Lastest handler. </summary>
        public RequestHandler LastHandler
        {
            get { return lastHandler; }
            set { lastHandler = value; }
        }

        /// <summary>
        /// This method is used to create the set of handlers. (Chain of responsibility pattern)
        /// </summary>
        /// <param name="requestHandler">Request handler.</param>
        /// <param name="fcwCalculations">The interface contains NaturalGasSetup calculation.</param>
        /// <param name="iFcwExternalMessageHandler">Interface provide method for sending event to DTM.</param>
        /// <returns>First handler of the created chain.</returns>
        public RequestHandler GetMessageHandler(RequestHandler requestHandler, IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
        {
            GetNaturalGasSetupAgaHandler getNaturalGasSetupAgaHandler = new GetNaturalGasSetupAgaHandler(fcwCalculations, iFcwExternalMessageHandler);
            // With a null requestHandler, the ?. operator skips linking, so the new chain stands
            // alone.
            requestHandler?.SetSuccessor(getNaturalGasSetupAgaHandler);
            GetNaturalGasSetupInfoHandler getNaturalGasSetupInfoHandler = new GetNaturalGasSetupInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            // Each SetSuccessor call links the handler just built to the next one. This gives the
            // order GetAga, GetInfo, Gross1, Gross2, Iso, SetAga, SetInfo, and a message is tried
            // against each in turn until its type matches.
            getNaturalGasSetupAgaHandler.SetSuccessor(getNaturalGasSetupInfoHandler);
            FillXAgaArrayGross1Handler fillXAgaArrayGross1Handler = new FillXAgaArrayGross1Handler(fcwCalculations, iFcwExternalMessageHandler);
            getNaturalGasSetupInfoHandler.SetSuccessor(fillXAgaArrayGross1Handler);
            FillXAgaArrayGross2Handler fillXAgaArrayGross2Handler = new FillXAgaArrayGross2Handler(fcwCalculations, iFcwExternalMessageHandler);
            fillXAgaArrayGross1Handler.SetSuccessor(fillXAgaArrayGross2Handler);
            FillXAgaArrayIsoHandler fillXAgaArrayIsoHandler = new FillXAgaArrayIsoHandler(fcwCalculations, iFcwExternalMessageHandler);
            fillXAgaArrayGross2Handler.SetSuccessor(fillXAgaArrayIsoHandler);
            SetNaturalGasSetupAgaInfoHandler setNaturalGasSetupAgaInfoHandler = new SetNaturalGasSetupAgaInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            fillXAgaArrayIsoHandler.SetSuccessor(setNaturalGasSetupAgaInfoHandler);
            SetNaturalGasSetupInfoHandler setNaturalGasSetupInfoHandler = new SetNaturalGasSetupInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            setNaturalGasSetupAgaInfoHandler.SetSuccessor(setNaturalGasSetupInfoHandler);
            // The tail gets no successor here, so a message that matches none of the seven returns
            // null unless a successor is later attached to LastHandler.
            LastHandler = setNaturalGasSetupInfoHandler;
            return getNaturalGasSetupAgaHandler;
        }
    }
}
