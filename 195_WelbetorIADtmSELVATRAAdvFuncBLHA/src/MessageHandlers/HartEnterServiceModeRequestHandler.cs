/*
 * Puts the device into service mode by writing a fixed two-byte code to the "Service Mode"
 * parameter through the component adaptor, and reports the outcome through out parameters.
 */
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using System;
using System.Text;

namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.MessageHandlers
{
    public class HartEnterServiceModeRequestHandler : EnterServiceModeRequestHandler
    {
        public HartEnterServiceModeRequestHandler(IFunctionComponentAdaptor componentAdaptor) : base(componentAdaptor)
        {

        }
        /// <summary>
        /// Delegates to DoEnterServiceMode, which is internal so that code elsewhere in the
        /// assembly can run the same write.
        /// </summary>
        protected override bool EnterServiceMode(out bool isEnterServiceMode, out ParameterAccessError error)
        {          
            return DoEnterServiceMode(out isEnterServiceMode, out error);
        }

        internal bool DoEnterServiceMode(out bool isEnterServiceMode, out ParameterAccessError error)
        {
            WriteParameterResponseInfo writeInfo = null;
            // The ushort is converted with BitConverter, so its two bytes follow host byte order.
            if (ComponentAdaptor.WriteParameter("Service Mode", new BinaryByteArrayValue(BitConverter.GetBytes((ushort)21325)), out writeInfo))
            {
                error = null;
                isEnterServiceMode = true;
                return true;
            }
            else
            {
                // On failure the adaptor must have filled writeInfo, because its ErrorInfo becomes
                // the returned error. isEnterServiceMode always mirrors the return value.
                error = writeInfo.ErrorInfo;
                isEnterServiceMode = false;
                return false;
            }
        }
    
    }
}
