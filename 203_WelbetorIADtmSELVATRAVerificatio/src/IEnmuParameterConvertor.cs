/*
 * Declares one conversion from a parameter id and a raw unsigned value into EnumValueInfo.
 */
using Welbetor.IA.SELVATRA.Verification.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.BL.HART
{
    public interface IEnmuParameterConvertor
    {
        EnumValueInfo ConvertEnumValue(string id, uint originalvalue);
    }
}
