/*
 * Holds one grid item as a managed object: the shared item fields plus its mask, vector list,
 * pixel height and width, orientation and handling. Outside code obtains it from CreateGridData,
 * which builds an empty instance with the private constructor, passes the native pointer to
 * SetFlat and returns it. The properties read and write their backing fields with no checks, type
 * is fixed to ItemType.GRID, and Dispose follows the two-overload pattern.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using YDDSHLib;

namespace Welbetor.Dds.Hart
{
    public interface IGrid : IItemBaseInformation
    {
        MASKS masks { get; set; }     // attributes mask
        H_VECTOR[] vectors { get; set; } // ptr to vector list
        uint height { get; set; } // height in pixels
        uint width { get; set; } // width in pixels
        uint orient { get; set; } // orientation of vector
        Handling handling { get; set; }  // access method

    }

    [Serializable]
    public partial class GridData : IGrid, IDisposable
    {
        uint m_id;                          // item id
        string m_sym_name;                  // item symbol name
        string m_label;                     // item label
        string m_help;                      // item help
        uint m_validity;                    // item valid
        MASKS m_masks;                      // attributes mask
        H_VECTOR[] m_vectors;               // ptr to vector list
        uint m_height;                      // height in pixels
        uint m_width;                       // width in pixels
        uint m_orient;                      // orientation of vector
        Handling m_handling;                // access method

        // Constructor
        private GridData()
        {
        }




        /// <summary>
        /// The pointer is handed unchanged to SetFlat, so what the new grid holds is decided there
        /// and not in this method.
        /// </summary>
        public static unsafe GridData CreateGridData(YDDSHLib.__MIDL___MIDL_itf_yddsH_0001_0066_0032* pFlat) { 
            GridData grid_data = new GridData();
            grid_data.SetFlat(pFlat);
            return grid_data; 
        }


        // IGrid interface implementaion 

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

        /// <summary>
        /// There is no setter, so the item type of a grid cannot be changed.
        /// </summary>
        public virtual ItemType type
        {
            get { return ItemType.GRID; }
        }

        public virtual MASKS masks {
            get { return m_masks; }
            set { m_masks = value; }
        }

        /// <summary>
        /// Returns and stores the array reference itself, not a copy, so a caller that changes an
        /// element changes this grid's vectors too.
        /// </summary>
        public virtual H_VECTOR[] vectors {
            get { return m_vectors; }
            set { m_vectors = value; }
        }

        public virtual uint height {
            get { return m_height; }
            set { m_height = value; }
        }

        public virtual uint width {
            get { return m_width; }
            set { m_width = value; }
        }

        public virtual uint orient {
            get { return m_orient; }
            set { m_orient = value; }
        }

        public virtual Handling handling {
            get { return m_handling; }
            set { m_handling = value; }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        /// <summary>
        /// Calls the virtual overload with true and then suppresses finalization, so overriding
        /// Dispose(bool) is the place for any extra cleanup.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
