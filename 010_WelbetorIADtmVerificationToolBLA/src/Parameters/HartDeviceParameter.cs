/*
 * Adds read error tracking to a DeviceParameter. ParseReadResponse records the error info, parses
 * the raw value through the supplied parser into the inherited Value, and reports whether parsing
 * produced a value.
 */
using Fdt.Dtm.DataAccess;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.VerificationTool.Common;
using Welbetor.IA.Dtm.VerificationTool.Common.Hart;

namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Parameters
{
    public class HartDeviceParameter : DeviceParameter
    {
        public HartDeviceParameter(string id)
            : base(id)
        {
        }

        public DataAccessErrorInfo ReadErrorInfo { get; set; }
        public virtual bool ParseReadResponse(DataValue value, DataAccessErrorInfo errorInfo, IReadResponseParser responseParser)
        {
            // Each call overwrites the stored error info, even with null.
            ReadErrorInfo = errorInfo;

            Value = responseParser.Parse(value);
            // False whenever the parser returns null, regardless of errorInfo.
            return Value != null;
        }
    }
}
