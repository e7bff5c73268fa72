/*
 * Contract for a store of raw byte data keyed by symbol name, with lookup, write and item-linking
 * operations.
 */
using Welbetor.Dds.Hart;

namespace Welbetor.DragonX.Hart
{
    public interface IDataManager
    {
        byte[] this[string sym_name] { set; }
        bool GetData(string sym_name, out DataSource dataSource);
        bool ContainsKey(string sym_name);
        bool SetData(string sym_name, byte[] Data);
        bool SetLink(IItemBaseInformation ValueAccessable);
        void SetAllData();
    }
}
