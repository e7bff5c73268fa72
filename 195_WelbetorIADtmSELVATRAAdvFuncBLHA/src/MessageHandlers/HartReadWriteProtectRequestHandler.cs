using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.MessageHandlers
{
    /// <summary>
    /// Binds the base handler to the HART component adaptor; the first byte of the "Write protect"
    /// parameter is 0 when writing is enabled and anything else when the device is protected.
    /// </summary>
    public class HartReadWriteProtectRequestHandler : ReadWriteProtectRequestHandler
    {
        public HartReadWriteProtectRequestHandler(IFunctionComponentAdaptor componentAdaptor) : base(componentAdaptor)
        {

        }

        protected override bool ReadWriteProtect(out bool isWriteProtect, out ParameterAccessError error)
        {
            ReadParameterResponseInfo readParameterResponse = null;
            if (ComponentAdaptor.ReadParameter("Write protect", out readParameterResponse))
            {
                byte code = ((DataValue<byte[]>)DataValueConverter.ConvertToDataValue(readParameterResponse.Value, Datatype.BinaryByteArray, 1) as BinaryByteArrayValue).Value[0];
                isWriteProtect = code != 0;
                error = null;
                return true;
            }

            isWriteProtect = true;
            error = readParameterResponse.ErrorInfo;
            return false;
        }
    }

}
