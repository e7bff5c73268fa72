/*
 * Exposes a list of HartDeviceParameter entries, plus lookups by name of a single parameter or of
 * its Datatype.
 */
using System.Collections.Generic;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Parameters;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.BL.HART
{
    public interface IHartParameterProvider
    {
        IList<HartDeviceParameter> DeviceParameters { get; }
        Datatype GetParameterDataType(string name);
        HartDeviceParameter GetParameter(string name);
    }
}
