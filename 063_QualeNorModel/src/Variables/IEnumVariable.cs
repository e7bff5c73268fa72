/*
 * Contract for variables whose value is chosen from a list of EnumInfo items.
 */
using System.Collections.Generic;

namespace QualeNor.Model.Variables
{
    public interface IEnumVariable
    {
        bool SetSelectedEnum(EnumInfo enumInfo);

        EnumInfo GetCurrentEnum();

        List<EnumInfo> GetEnumList();
    }
}
