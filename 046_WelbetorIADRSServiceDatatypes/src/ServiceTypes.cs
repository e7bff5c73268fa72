/*
 * Numbers the two service kinds explicitly: Service1 as 0 and Service2 as 1.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.DRS.Service.Datatypes
{
    public enum ServiceTypes
    {
        Service1 = 0,
        Service2 = 1
    }
}
