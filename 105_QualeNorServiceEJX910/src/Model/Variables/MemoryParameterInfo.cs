/*
 * Extends ParameterInfo with SendParameter, SendSubParameter and SendValue, kept alongside the
 * read parameter. The constructor passes -1 as the first base argument and forwards the rest
 * unchanged, with default unit, access and display settings.
 */
using QualeNor.Model;

namespace QualeNor.Service.EJX910.Model.Variables
{
    public class MemoryParameterInfo : ParameterInfo
    {
        public string SendParameter { get; set; }
        public string SendSubParameter { get; set; }

        public uint SendValue {get; set; }

        public MemoryParameterInfo(string name, string blockTag, string paramName, string subParam, string sendParameter, string sendSubParameter, uint sendvalue, TValueType valueType, int valueBytesSize, bool bytesReverse, string displayFormat, string fixedUnit = "", ParameterAccessibility access = ParameterAccessibility.READ | ParameterAccessibility.WRITE, TDisplayType displayType = TDisplayType.DISPLAYTYPE_VALUE)
            : base(-1, name, blockTag, paramName, subParam, valueType, valueBytesSize, bytesReverse, displayFormat, fixedUnit, access, displayType)
        {
            this.SendParameter = sendParameter;
            this.SendSubParameter = sendSubParameter;
            this.SendValue = sendvalue;
        }
    }
}
