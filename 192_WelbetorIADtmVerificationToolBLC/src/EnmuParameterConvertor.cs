using Welbetor.IA.Dtm.VerificationTool.BL.HART;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;

namespace Welbetor.IA.Dtm.VerificationTool.BL.CA.HART
{
    public class EnmuParameterConvertor : IEnmuParameterConvertor
    {
        /// <summary>
        /// Does no mapping. The raw device value is returned as it is, tagged with its id.
        /// </summary>
        public EnumValueInfo ConvertEnumValue(string id, uint originalvalue)
        {
            return new EnumValueInfo() { Id = id, Value = originalvalue };
        }
    }
}
