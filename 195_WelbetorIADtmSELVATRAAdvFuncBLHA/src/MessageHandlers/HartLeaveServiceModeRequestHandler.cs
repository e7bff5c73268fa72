/*
 * Takes the device out of service mode by writing a role-dependent two-byte code to the same
 * "Service Mode" parameter that HartEnterServiceModeRequestHandler writes.
 */
using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using System;
using System.Text;

namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.MessageHandlers
{
    public class HartLeaveServiceModeRequestHandler : LeaveServiceModeRequestHandler
    {
        public HartLeaveServiceModeRequestHandler(IFunctionComponentAdaptor componentAdaptor)
            : base(componentAdaptor)
        {

        }
        /// <summary>
        /// Maps the requested role to the code. None, and any role not listed such as Customer,
        /// leave it at 0; Maintenance gives 21323 and Service gives 17997.
        /// </summary>
        internal bool DoLeaveServiceMode(UserRoles userRole, out ParameterAccessError error)
        {
            ushort codeValue = 0;
            switch (userRole)
            {
                case UserRoles.None:
                    codeValue = 0;
                    break;
                case UserRoles.Maintenance:
                    codeValue = 21323;
                    break;
                case UserRoles.Service:
                    codeValue = 17997;
                    break;
            }
            WriteParameterResponseInfo writeInfo = null;
            // The bytes follow host order from BitConverter. On a failed write, the adaptor's
            // writeInfo supplies the error, so it must not be null.
            if (ComponentAdaptor.WriteParameter("Service Mode", new BinaryByteArrayValue(BitConverter.GetBytes(codeValue)), out writeInfo))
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
          
        /// <summary>
        /// A thin override, so the internal DoLeaveServiceMode can also be called directly within
        /// the assembly.
        /// </summary>
        protected override bool LeaveServiceMode(UserRoles userRole, out ParameterAccessError error)
        {           
            return DoLeaveServiceMode(userRole, out error);
        }
    }
}
