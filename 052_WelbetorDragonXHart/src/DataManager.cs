namespace Welbetor.DragonX.Hart
{
    using System;
    using System.Collections.Generic;
    using Welbetor.Dds.Hart;

    /// <summary>
    /// Hart以外のデータを管理するクラス
    /// </summary>
    public class DataManager : IDataManager
    {
        /// <summary>
        /// Maps a symbol name to its data block; a symbol name appears only once, and a later write
        /// replaces the earlier block.
        /// </summary>
        private Dictionary<string, DataSource> DataSet;

        public DataManager()
        {
            DataSet = new Dictionary<string, DataSource>();
        }

        /// <summary>
        /// Write-only indexer; reads go through GetData.
        /// </summary>
        public byte[] this[string sym_name]
        {
            set { this.SetData(sym_name, value); }
        }

        public bool GetData(string sym_name, out DataSource dataSource)
        {
            if (!DataSet.ContainsKey(sym_name))
            {
                // On a miss an empty DataSource is given out with false, so callers must check the
                // result before using it.
                dataSource = new DataSource();
                return false;
            }

            dataSource = DataSet[sym_name];
            return true;
        }

        public bool ContainsKey(string sym_name)
        {
            if (!DataSet.ContainsKey(sym_name)) return false;
            return true;
        }

        public bool SetData(string sym_name, byte[] Data)
        {
            bool isNew = true;
            if (DataSet.ContainsKey(sym_name))
            {
                isNew = false;
            }

            // A DataSource is created only for a new symbol; a later write replaces its bytes in
            // place, so a variable already linked to it sees the new block.
            if (isNew) DataSet[sym_name] = new DataSource();
            DataSet[sym_name].dataSource = new byte[Data.Length];
            // The bytes are copied, so later changes to the caller's array do not reach the stored
            // block.
            Buffer.BlockCopy(Data, 0, DataSet[sym_name].dataSource, 0, Data.Length);

            return isNew;
        }

        /// <summary>
        /// 作成済の辞書型リストから動的アプリケーションHARTデータベースへデータソースのリンクする
        /// </summary>
        /// <param name="ValueAccessable">動的アプリケーションのHARTデータベース</param>
        /// <returns>リンクの成功及び失敗</returns>
        public bool SetLink(IItemBaseInformation ValueAccessable)
        {
            IValueAccessable valVar = ValueAccessable as IValueAccessable;
            if (valVar == null) return false;

            DataSource ds;
            // Links by the item's sym_name; the data must be stored before this call for the link
            // to succeed.
            if (!this.GetData(ValueAccessable.sym_name, out ds)) return false;

            valVar.SetDataSource(ds);
            return true;
        }

        /// <summary>
        /// This manager has no device cache behind it, so there is nothing to push.
        /// </summary>
        public void SetAllData()
        {
        }
    }
}
