/*
 * Builds the chain of seven natural gas setup request handlers, each created with the same
 * calculations and external message handler objects. Each handler is joined to the next with
 * SetSuccessor. The first handler is returned as the chain's entry point, and the last is kept in
 * LastHandler so that a further chain can be linked after it. A non-null handler passed in gets
 * the new first handler as its successor, which joins this chain onto an existing one.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Interfaces;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.NaturalGasSetupHandler
{
    /// <summary>
    /// NaturalGasSetupHandler creator class.
    /// </summary>
    public class NaturalGasSetupHandlerCreator : IFcwHandlerCreator
    {
        /// <summary>
        /// Last handler of chain
        /// </summary>
        private FcwMessageHandler.RequestHandler lastHandler;

        /// <summary>
        /// Gets or sets the last handler preference.
        /// </summary>
        public FcwMessageHandler.RequestHandler LastHandler
        {
            // Until GetMessageHandler runs, this returns null for a new creator, unless a caller
            // has set it.
            get
            {
                return lastHandler;
            }

            set
            {
                this.lastHandler = value;
            }
        }

        /// <summary>
        /// Gets Message Handler method.
        /// </summary>
        /// <param name="requestHandler">Request Handler</param>
        /// <param name="fcwCalculations">FCW Calculations</param>
        /// <param name="iFcwExternalMessageHandler">FCW External Message Handler</param>
        /// <returns>FCW Message Handler</returns>
        public FcwMessageHandler.RequestHandler GetMessageHandler(FcwMessageHandler.RequestHandler requestHandler, IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
        {
            // A request visits GetNaturalGasSetupAga, GetNaturalGasSetupInfo, the three
            // FillXAgaArray handlers, SetNaturalGasSetupAgaInfo and SetNaturalGasSetupInfo in that
            // order, until one of them accepts its type.
            GetNaturalGasSetupAgaHandler GetNaturalGasSetupAgaHandler = new GetNaturalGasSetupAgaHandler(fcwCalculations, iFcwExternalMessageHandler);
            // A null handler means nothing comes before this chain, and the returned handler is
            // the only way in.
            if (requestHandler != null)
            {
                requestHandler.SetSuccessor(GetNaturalGasSetupAgaHandler);
            }

            GetNaturalGasSetupInfoHandler getNaturalGasSetupInfoHandler = new GetNaturalGasSetupInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            GetNaturalGasSetupAgaHandler.SetSuccessor(getNaturalGasSetupInfoHandler);

            FillXAgaArrayGross1Handler fillXAgaArrayGross1Handler = new FillXAgaArrayGross1Handler(fcwCalculations, iFcwExternalMessageHandler);
            getNaturalGasSetupInfoHandler.SetSuccessor(fillXAgaArrayGross1Handler);

            FillXAgaArrayGross2Handler fillXAgaArrayGross2Handler = new FillXAgaArrayGross2Handler(fcwCalculations, iFcwExternalMessageHandler);
            fillXAgaArrayGross1Handler.SetSuccessor(fillXAgaArrayGross2Handler);

            FillXAgaArrayIsoHandler fillXAgaArrayIsoHandler = new FillXAgaArrayIsoHandler(fcwCalculations, iFcwExternalMessageHandler);
            fillXAgaArrayGross2Handler.SetSuccessor(fillXAgaArrayIsoHandler);

            SetNaturalGasSetupAgaInfoHandler setNaturalGasSetupAgaInfoHandler = new SetNaturalGasSetupAgaInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            fillXAgaArrayIsoHandler.SetSuccessor(setNaturalGasSetupAgaInfoHandler);

            SetNaturalGasSetupInfoHandler setnaturalGasSetupInfoHandler = new SetNaturalGasSetupInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            setNaturalGasSetupAgaInfoHandler.SetSuccessor(setnaturalGasSetupInfoHandler);
            // The final link's successor is not set here, so a request that none of the seven
            // accepts ends at SetNaturalGasSetupInfoHandler unless a caller links more after
            // LastHandler.
            LastHandler = setnaturalGasSetupInfoHandler;

            // The first handler is returned, not requestHandler, so a caller that passed an
            // existing handler still gets this chain's start.
            return GetNaturalGasSetupAgaHandler;
        }
    }
}
