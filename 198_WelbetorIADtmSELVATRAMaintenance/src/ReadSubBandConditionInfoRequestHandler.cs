/*
 * Handles a sub-band condition request by calling the derived ReadSubBandConditionInfo for fluid
 * type and nominal size. It returns them with the success flag and error in a
 * ReadSubBandConditionInfoResponseMessage. Other request types return null, and any exception
 * becomes a response with IsSucceed false.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    public abstract class ReadSubBandConditionInfoRequestHandler : MaintenanceRequestHandler
    {
        //Constructor
        public ReadSubBandConditionInfoRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            ComponentAdaptor = componentAdaptor;
        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(
            AdvanceFunctionRequestMessage requestMessage)
        {
            if (requestMessage is ReadSubBandConditionInfoRequestMessage)
            {
                try
                {
                    ParameterAccessError error;
                    // These starting values are always overwritten, because the callee must assign
                    // an out argument before it returns.
                    uint fluidType = 0;
                    uint nominalSizeValue = 0;
                    bool isSuccessed = false;
                    isSuccessed = ReadSubBandConditionInfo(out fluidType, out nominalSizeValue, out error);

                    return new ReadSubBandConditionInfoResponseMessage
                    {
                        IsSucceed = isSuccessed,
                        ErrorInfo = error,
                        FluidTypeValue = fluidType,
                        NominalSizeValue = nominalSizeValue
                    };
                }
                catch
                {
                }

                // On an exception the read values are dropped and only the failure flag is set.
                return new ReadSubBandConditionInfoResponseMessage
                {
                    IsSucceed = false
                };
            }

            return null;
        }
        /// <summary>
        /// Both numbers come back raw as uint, and this class makes no range checks on them.
        /// </summary>
        protected abstract bool ReadSubBandConditionInfo(
            out uint fluidType,
            out uint nominalSizeValue,
            out ParameterAccessError error);
    }
}
