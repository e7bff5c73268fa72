/*
 * Lifts write protection by writing the caller's password as a string value to the "Enable write"
 * parameter.
 */
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;

namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.MessageHandlers
{
    public class HartReleaseWriteProtectRequestHandler : ReleaseWriteProtectRequestHandler
    {
        public HartReleaseWriteProtectRequestHandler(IFunctionComponentAdaptor componentAdaptor) : base(componentAdaptor)
        {
        }
               
        /// <summary>
        /// Success depends solely on the adaptor's write result. When the write fails, the
        /// adaptor's writeInfo supplies the error and must be non-null.
        /// </summary>
        protected override bool ReleaseWriteProtect(string password, out ParameterAccessError error)
        {
            WriteParameterResponseInfo writeInfo = null;
            if (ComponentAdaptor.WriteParameter("Enable write", new StringValue(password), out writeInfo))
            {
                error = null;
                return true;
            }
            else
            {
                error = writeInfo.ErrorInfo;
                return false;
            }
        }     
    }
}
