/*
 * Serves item value reads partly from a dictionary of item information keyed by symbol name and
 * partly from the communication controller. GetItemValue takes cached names out of the request,
 * asks the controller for the rest and caches each returned item, then merges the cached values
 * back in.
 */
using System.Collections.Generic;
using Welbetor.Dds.Hart;
using Welbetor.DragonX.Hart;

namespace DeviceDtm.Dtm
{
    internal class YCommunicationCache
    {
        private YCommunicationController _commCtr;
        private readonly Dictionary<string, IItemBaseInformation> _data;

        public YCommunicationCache(YCommunicationController commCtr)
        {
            this._commCtr = commCtr;
            _data = new Dictionary<string, IItemBaseInformation>();
        }

        public Dictionary<string, byte[]> GetItemValue(Messages.GetItemValueRequestMessage requestMessage, out Dictionary<string, byte> responseCodes, out Dictionary<string, byte> deviceStatuses)
        {
            // Get cache value.
            var cacheValues = new Dictionary<string, byte[]>();
            foreach (var entry in _data)
            {
                // Names found in the cache are removed from the request, so the controller is not
                // asked for them. Cached entries must implement IValueAccessable.
                if (requestMessage.SymName.Remove(entry.Key))
                {
                    var itemDataInfo = (IItemBaseInformation)entry.Value;
                    var valueAccessable = itemDataInfo as IValueAccessable;
                    cacheValues.Add(entry.Key, (byte[])valueAccessable.value.Clone());
                }
            }

            // Get remainning value.
            Dictionary<string, byte[]> data = _commCtr.GetItemValue(requestMessage, out responseCodes, out deviceStatuses);
            foreach (KeyValuePair<string, byte[]> entry in data)
            {
                var item = _commCtr.ReadEddlItem(requestMessage.FunctionId, entry.Key);
                // Add throws on a duplicate key, so a name the controller returns must not already
                // be cached.
                _data.Add(item.sym_name, item);
            }

            // Combine cache and remainning.
            foreach (var entry in cacheValues)
            {
                data.Add(entry.Key, entry.Value);
                // Cached names go back onto the request after the controller call. responseCodes
                // and deviceStatuses cover only the names the controller read.
                requestMessage.SymName.Add(entry.Key);
            }

            return data;
        }

        public void Clear()
        {
            _data.Clear();
        }

        public bool Remove(string sym_name)
        {
            return _data.Remove(sym_name);
        }

        public void Update(string sym_name, IItemBaseInformation itemBase)
        {
            if (_data.ContainsKey(sym_name))
            {
                _data[sym_name] = itemBase;
            }
            else
            {
                _data.Add(sym_name, itemBase);
            }
        }
    }
}
