// Stands in for the YDDSHLib COM type library (yddsH HART DD service engine): the engine object. It serves the flat
// records of one DD and the engine's value cache of the device. The stand-in reads no DD file: the DD that Init
// names is the one a caller has put into DdFiles under that path. Results are HRESULT-like, 0 is success.
namespace YDDSHLib
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class YddsH
    {
        public const int S_OK = 0;
        public const int E_NOT_INITIALIZED = unchecked((int)0x80040001);
        public const int E_NO_DD = unchecked((int)0x80040002);
        public const int E_NO_DEVICE = unchecked((int)0x80040003);
        public const int E_NO_ITEM = unchecked((int)0x80040004);
        public const int E_NO_SYMBOL = unchecked((int)0x80040005);

        /// <summary>The DDs that Init can load, by the path given to Init.</summary>
        public static readonly Dictionary<string, YddsHDd> DdFiles = new Dictionary<string, YddsHDd>(StringComparer.OrdinalIgnoreCase);

        private YddsHDd dd;
        private Dictionary<string, byte[]> cache;

        public string DdPath { get; private set; }
        public uint ThreadingModel { get; private set; }
        public string DevicePath { get; private set; }
        public int Language { get; private set; }

        public int Init(string ddPath, uint threadingModel)
        {
            if (ddPath == null || !DdFiles.TryGetValue(ddPath, out dd))
            {
                return E_NO_DD;
            }
            DdPath = ddPath;
            ThreadingModel = threadingModel;
            return S_OK;
        }

        public int SetLanguage(int language)
        {
            Language = language;
            return S_OK;
        }

        public int CreateDevice(string devicePath)
        {
            if (dd == null)
            {
                return E_NOT_INITIALIZED;
            }
            DevicePath = devicePath;
            cache = new Dictionary<string, byte[]>();
            return S_OK;
        }

        public int DeleteDevice()
        {
            if (cache == null)
            {
                return E_NO_DEVICE;
            }
            cache = null;
            DevicePath = null;
            return S_OK;
        }

        public int Exit()
        {
            cache = null;
            dd = null;
            return S_OK;
        }

        /// <summary>The item type and the address of the flat record of the item id.</summary>
        public int GetItem(uint id, out uint type, out int flat)
        {
            type = 0;
            flat = 0;
            if (dd == null)
            {
                return E_NOT_INITIALIZED;
            }
            YddsHItem item;
            if (!dd.Items.TryGetValue(id, out item))
            {
                return E_NO_ITEM;
            }
            type = item.Type;
            flat = item.Flat;
            return S_OK;
        }

        public int GetSymbolId(string symName, out uint id)
        {
            id = 0;
            if (dd == null)
            {
                return E_NOT_INITIALIZED;
            }
            foreach (KeyValuePair<uint, YddsHItem> one in dd.Items)
            {
                if (one.Value.SymName == symName)
                {
                    id = one.Key;
                    return S_OK;
                }
            }
            return E_NO_SYMBOL;
        }

        /// <summary>The ids of all items of one item type, in ascending order.</summary>
        public int GetItemIdList(uint type, out uint[] ids)
        {
            ids = new uint[0];
            if (dd == null)
            {
                return E_NOT_INITIALIZED;
            }
            ids = dd.Items.Where(one => one.Value.Type == type).Select(one => one.Key).OrderBy(one => one).ToArray();
            return S_OK;
        }

        /// <summary>The command list record of a variable; 0 when the variable has none.</summary>
        public int GetCommandOfVariable(uint id, out int flat)
        {
            flat = 0;
            if (dd == null)
            {
                return E_NOT_INITIALIZED;
            }
            return dd.CommandsOfVariable.TryGetValue(id, out flat) ? S_OK : E_NO_ITEM;
        }

        /// <summary>The conditional list record of one attribute of an item; 0 when the attribute has none.</summary>
        public int GetExpression(uint id, uint attr, out int flat)
        {
            flat = 0;
            if (dd == null)
            {
                return E_NOT_INITIALIZED;
            }
            return dd.Expressions.TryGetValue(new KeyValuePair<uint, uint>(id, attr), out flat) ? S_OK : E_NO_ITEM;
        }

        /// <summary>Stores a copy of the value of a variable in the device cache.</summary>
        public int SetCacheData(string symName, byte[] data)
        {
            if (cache == null)
            {
                return E_NO_DEVICE;
            }
            uint id;
            if (GetSymbolId(symName, out id) != S_OK)
            {
                return E_NO_SYMBOL;
            }
            cache[symName] = (byte[])data.Clone();
            return S_OK;
        }

        /// <summary>Forgets every value of the device cache, so the next read of a value goes to the device.</summary>
        public int ClearCacheData()
        {
            if (cache == null)
            {
                return E_NO_DEVICE;
            }
            cache.Clear();
            return S_OK;
        }

        /// <summary>Runs the method item id. The DD records of the stand-in hold no method code, so the run of a
        /// known item ends at once with success.</summary>
        public int ExecMethod(uint id)
        {
            if (dd == null)
            {
                return E_NOT_INITIALIZED;
            }
            if (cache == null)
            {
                return E_NO_DEVICE;
            }
            return dd.Items.ContainsKey(id) ? S_OK : E_NO_ITEM;
        }

        /// <summary>A copy of the cached value of a variable; null when nothing was stored for it.</summary>
        public int GetCacheData(string symName, out byte[] data)
        {
            data = null;
            if (cache == null)
            {
                return E_NO_DEVICE;
            }
            byte[] stored;
            if (!cache.TryGetValue(symName, out stored))
            {
                return E_NO_SYMBOL;
            }
            data = (byte[])stored.Clone();
            return S_OK;
        }
    }

    /// <summary>One DD in memory: its items with their flat records, the command lists of its variables and the
    /// conditional lists of item attributes. Callers fill it, building the records with YddsHMemory.</summary>
    public class YddsHDd
    {
        public readonly Dictionary<uint, YddsHItem> Items = new Dictionary<uint, YddsHItem>();
        public readonly Dictionary<uint, int> CommandsOfVariable = new Dictionary<uint, int>();
        public readonly Dictionary<KeyValuePair<uint, uint>, int> Expressions = new Dictionary<KeyValuePair<uint, uint>, int>();

        public void AddItem(uint id, string symName, uint type, int flat)
        {
            Items[id] = new YddsHItem { SymName = symName, Type = type, Flat = flat };
        }

        public void SetExpression(uint id, uint attr, int flat)
        {
            Expressions[new KeyValuePair<uint, uint>(id, attr)] = flat;
        }
    }

    public class YddsHItem
    {
        public string SymName { get; set; }
        public uint Type { get; set; }
        public int Flat { get; set; }
    }
}
