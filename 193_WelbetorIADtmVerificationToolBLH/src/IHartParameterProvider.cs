/*
 * Contract for looking up HART device parameter definitions, either as the full list or one at a
 * time by name, along with a parameter's data type.
 */
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Parameters;

namespace Welbetor.IA.Dtm.VerificationTool.BL.HART
{
    public interface IHartParameterProvider
    {
        IList<HartDeviceParameter> DeviceParameters { get; }
        Datatype GetParameterDataType(string name);
        HartDeviceParameter GetParameter(string name);

    }
}
