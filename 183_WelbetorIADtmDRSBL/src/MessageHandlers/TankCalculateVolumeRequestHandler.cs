/*
 * Answers a tank volume request. TankFactory builds a tank from the request's parameters, and the
 * tank checks those parameters against the request's culture before any volumes are computed at
 * its zero and full heights. The volumes or an error text go into one response message, which is
 * returned on every path that does not throw.
 */
namespace Welbetor.IA.Dtm.DRS.BL.MessageHandlers
{
    using Welbetor.IA.AdvanceFunction.UI.DataTypes;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.DRS.BL;
    using Welbetor.IA.DRS.Datatypes.Messages;

    internal class TankCalculateVolumeRequestHandler : DRSRequestHandler
    {
        public TankCalculateVolumeRequestHandler(IFunctionAdaptor functionAdaptor) : base(functionAdaptor)
        {
        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            var parameters = requestMessage as TankCalculateVolumeRequestMessage;
            var tankCalculateVolumeResponseMessage = new TankCalculateVolumeResponseMessage();

            var tank = TankFactory.Create(parameters.Parameters);
            // If the factory returns no tank, the response comes back with none of its fields set
            // here.
            if (tank != null)
            {
                var errorMessage = string.Empty;
                // A failed check passes its text out through errorMessage, which the else branch
                // copies into the response.
                if (tank.CheckParameters(parameters.CultureInfo, out errorMessage))
                {
                    try
                    {
                        // Only TankCalculationException is caught. If the full-height call throws,
                        // ZeroVolume stays filled while IsSucceed is false.
                        tankCalculateVolumeResponseMessage.ZeroVolume = tank.CalculateVolume(tank.ZeroHeight);
                        tankCalculateVolumeResponseMessage.FullVolume = tank.CalculateVolume(tank.FullHeight);
                        tankCalculateVolumeResponseMessage.IsSucceed = true;
                        tankCalculateVolumeResponseMessage.ErrorMessage = string.Empty;
                    }
                    catch (TankCalculationException e)
                    {
                        tankCalculateVolumeResponseMessage.ErrorMessage = e.Message;
                        tankCalculateVolumeResponseMessage.IsSucceed = false;
                    }
                }
                else
                {
                    tankCalculateVolumeResponseMessage.ErrorMessage = errorMessage;
                    tankCalculateVolumeResponseMessage.IsSucceed = false;
                }
            }

            return tankCalculateVolumeResponseMessage;
        }
    }
}
