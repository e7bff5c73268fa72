/*
 * Plain holder pairing a SymbolID with a DataValue, without data contract attributes.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.DRS.Service.Datatypes.Parameter
{
    public class Parameter
    {
        public string SymbolID { get; set; }
        public DataValue Value{get;set;}
    }
}
