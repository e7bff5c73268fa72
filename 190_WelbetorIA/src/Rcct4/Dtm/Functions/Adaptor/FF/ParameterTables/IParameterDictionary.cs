/*
 * Declares two-way lookups between a HART block and id and an FF parameter, each returning a bool
 * and its result through out parameters.
 */
using Welbetor.IA.AdvFunc.FF.Datatypes;

namespace Welbetor.IA.Rcct4.Dtm.Functions.Adaptor.FF.ParameterTables
{
    public interface IParameterDictionary
    {
        bool GetFFInfoByHartInfo(string hartBlock, string hartId, out FFParameterInfo ffParameterInfo);

        bool GetHartInfoByFFInfo(string ffId, out string hartBlock, out string hartId);
    }
}
