/*
 * Holds one refresh item as a managed object: the shared item fields and two lists of OP_REF_ITEM
 * entries, the depend list and the update list. Outside code gets an instance from CreateRefresh,
 * which runs the private constructor, passes the native pointer to SetFlat and returns the object.
 * Properties are plain reads and writes of their fields, and type is always ItemType.REFRESH.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using YDDSHLib;

namespace Welbetor.Dds.Hart
{
    public interface IRefresh : IItemBaseInformation
    {
        // depend reference list
        OP_REF_ITEM[] depend_items { get; set; }
        // update reference list
        OP_REF_ITEM[] update_items { get; set; }
    }

    [Serializable]
    public partial class Refresh : IRefresh, IDisposable
    {
        uint m_id;                          // item id
        string m_sym_name;                  // item symbol name
        string m_label;                     // item label
        string m_help;                      // item help
        uint m_validity;                    // item valid
        /// <summary>
        /// Both lists are null after the private constructor until something sets them; each
        /// OP_REF_ITEM pairs an op_id with an op_subindex.
        /// </summary>
        OP_REF_ITEM[] m_depend_items;        // depend reference list
        OP_REF_ITEM[] m_update_items;        // update reference list

        // Constructor
        private Refresh()
        {
        }


        public static unsafe Refresh CreateRefresh(YDDSHLib.__MIDL___MIDL_itf_yddsH_0001_0066_0050* pFlat) { 
            Refresh rf = new Refresh();
            rf.SetFlat(pFlat);
            return rf; 
        }


        // IRefresh interface implementaion        

        public virtual uint id {
            get { return m_id; }
            set { m_id = value; }
        }

        public virtual string sym_name {
            get { return m_sym_name; }
            set { m_sym_name = value; }
        }

        public virtual string label {
            get { return m_label; }
            set { m_label = value; }
        }

        public virtual string help {
            get { return m_help; }
            set { m_help = value; }
        }

        public virtual uint validity {
            get { return m_validity; }
            set { m_validity = value; }
        }

        public virtual ItemType type
        {
            get { return ItemType.REFRESH; }
        }

        /// <summary>
        /// The getter hands out the stored array itself, not a copy, so edits made through it
        /// change this item.
        /// </summary>
        public virtual OP_REF_ITEM[] depend_items {
            get { return m_depend_items; }
            set { m_depend_items = value; }
        }

        public virtual OP_REF_ITEM[] update_items {
            get { return m_update_items; }
            set { m_update_items = value; }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        /// <summary>
        /// Calls Dispose(true) and then GC.SuppressFinalize, so no finalizer runs for this object
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}
