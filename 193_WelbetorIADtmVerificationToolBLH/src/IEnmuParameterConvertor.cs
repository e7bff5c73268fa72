/*
 * Contract that maps a parameter id and its raw unsigned value to enum details.
 */
using Welbetor.IA.VerificationTool.Datatypes.Parameters;

namespace Welbetor.IA.Dtm.VerificationTool.BL.HART
{
    public interface IEnmuParameterConvertor
    {
        EnumValueInfo ConvertEnumValue(string id, uint originalvalue);
    }
}
