// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Infrastructure.DtmDataset: the persistent dataset of a DTM instance: named byte blocks kept by the frame; changes are made inside a transaction, which only one party holds at a time, and are kept on commit or undone otherwise. Open a new DTM instance on the same dataset to read the data back.
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt.Dtm.CommonComponent.Contract;

namespace Fdt.Dtm.CommonComponent.Infrastructure
{
    public class DtmDataset : IDtmDataset, IDtmDataSubsets
    {
        private readonly object _Sync = new object();
        private readonly Dictionary<string, byte[]> _Subsets = new Dictionary<string, byte[]>();
        private readonly Dictionary<string, string> _Descriptors = new Dictionary<string, string>();
        private Dictionary<string, byte[]> _Snapshot;
        private Guid _FormatId;
        private Guid _SnapshotFormatId;
        private bool _Locked;

        public Guid FormatId
        {
            get { lock (_Sync) { return _FormatId; } }
            set
            {
                lock (_Sync)
                {
                    if (!_Locked)
                    {
                        throw new FdtInvalidStateException("The dataset format id can only be changed inside a transaction.");
                    }
                    _FormatId = value;
                }
            }
        }

        public IDtmDataSubsets InstanceData
        {
            get { return this; }
        }

        /// <summary>The names of the stored byte blocks.</summary>
        public IEnumerable<string> Keys
        {
            get { lock (_Sync) { return _Subsets.Keys.ToList(); } }
        }

        public LockResult StartTransaction()
        {
            lock (_Sync)
            {
                if (_Locked)
                {
                    return new LockResult(false, "The dataset is locked by another transaction.");
                }
                _Locked = true;
                _Snapshot = _Subsets.ToDictionary(subset => subset.Key, subset => (byte[])subset.Value.Clone());
                _SnapshotFormatId = _FormatId;
                return new LockResult(true, string.Empty);
            }
        }

        public void CloseTransaction(bool commit)
        {
            lock (_Sync)
            {
                if (!_Locked)
                {
                    throw new FdtInvalidStateException("No dataset transaction is open.");
                }
                if (!commit)
                {
                    _Subsets.Clear();
                    foreach (var subset in _Snapshot)
                    {
                        _Subsets.Add(subset.Key, subset.Value);
                    }
                    _FormatId = _SnapshotFormatId;
                }
                _Snapshot = null;
                _Locked = false;
            }
        }

        public bool TryGetValue(string key, out IDataSubset dataSubset)
        {
            lock (_Sync)
            {
                dataSubset = _Subsets.ContainsKey(key) ? new DataSubset(this, key) : null;
                return dataSubset != null;
            }
        }

        public void Add(string key, byte[] data)
        {
            lock (_Sync)
            {
                CheckLocked();
                _Subsets.Add(key, (byte[])data.Clone());
            }
        }

        /// <summary>Adds a byte block with the descriptor of its content, as a frame does for data it migrated.</summary>
        public void Add(string key, byte[] data, string descriptor)
        {
            lock (_Sync)
            {
                Add(key, data);
                _Descriptors[key] = descriptor;
            }
        }

        public bool Remove(string key)
        {
            lock (_Sync)
            {
                CheckLocked();
                return _Subsets.Remove(key);
            }
        }

        private void CheckLocked()
        {
            if (!_Locked)
            {
                throw new FdtInvalidStateException("The dataset can only be changed inside a transaction.");
            }
        }

        private sealed class DataSubset : IDataSubset
        {
            private readonly DtmDataset _Dataset;
            private readonly string _Key;

            public DataSubset(DtmDataset dataset, string key)
            {
                _Dataset = dataset;
                _Key = key;
            }

            public byte[] ReadData()
            {
                lock (_Dataset._Sync)
                {
                    return (byte[])_Dataset._Subsets[_Key].Clone();
                }
            }

            public string Descriptor
            {
                get
                {
                    lock (_Dataset._Sync)
                    {
                        string descriptor;
                        return _Dataset._Descriptors.TryGetValue(_Key, out descriptor) ? descriptor : null;
                    }
                }
            }

            public void WriteData(byte[] data)
            {
                lock (_Dataset._Sync)
                {
                    _Dataset.CheckLocked();
                    _Dataset._Subsets[_Key] = (byte[])data.Clone();
                }
            }
        }
    }
}
