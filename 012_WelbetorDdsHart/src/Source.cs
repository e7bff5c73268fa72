using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using YDDSHLib;

namespace Welbetor.Dds.Hart
{
    public interface ISource : IItemBaseInformation
    {
        MASKS masks { get; set; }         // attributes mask
        /// <summary>
        /// Uses OP_MEMBER, which carries an OP_REF_TRAIL reference, rather than the MEMBER type
        /// used by charts and graphs.
        /// </summary>
        OP_MEMBER[] members { get; set; } // Source members, restricted depending on server type
        uint emphasis { get; set; } // Line thickness, not defined for Revised Universal
        uint y_axis { get; set; } // Y-Axis of this source/graph
        /// <summary>
        /// Typed as uint rather than LineType, so values such as DATA_N_LINETYPE (0x10) or ones not
        /// in the enum pass unchecked.
        /// </summary>
        uint line_type { get; set; } // Indicates how to connect points, not defined for Revised Universal
        uint line_color { get; set; } // Line color, not defined for Revised Universal

        uint[] init_actions { get; set; } // init actions
        uint[] refresh_actions { get; set; } // refresh actions
        uint[] exit_actions { get; set; } // exit actions
    }

    [Serializable]
    public partial class Source : ISource, IDisposable
    {
        uint m_id;                          // item id
        string m_sym_name;                  // item symbol name
        string m_label;                     // item label
        string m_help;                      // item help
        uint m_validity;                    // item valid
        MASKS m_masks;                      // attributes mask
        OP_MEMBER[] m_members;              // Source members, restricted depending on server type
        uint m_emphasis;                    // Line thickness, not defined for Revised Universal
        uint m_y_axis;                      // Y-Axis of this source/graph
        uint m_line_type;                   // Indicates how to connect points, not defined for Revised Universal
        uint m_line_color;                  // Line color, not defined for Revised Universal

        /// <summary>
        /// Action lists are arrays of item ids and may be null when the native data has none.
        /// </summary>
        uint[] m_init_actions;              // init actions
        uint[] m_refresh_actions;           // refresh actions
        uint[] m_exit_actions;              // exit actions

        // Constructor
        private Source()
        {
        }


        /// <summary>
        /// The only factory for Source. pFlat must remain valid while SetFlat runs.
        /// </summary>
        public static unsafe Source CreateSource(YDDSHLib.__MIDL___MIDL_itf_yddsH_0001_0066_0036* pFlat) { 
            Source source = new Source();
            source.SetFlat(pFlat);
            return source; 
        }


        // ISource interface implementaion        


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
            get { return ItemType.SOURCE; }
        }

        public virtual MASKS masks {
            get { return m_masks; }
            set { m_masks = value; }
        }

        public virtual OP_MEMBER[] members {
            get { return m_members; }
            set { m_members = value; }
        }

        public virtual uint emphasis {
            get { return m_emphasis; }
            set { m_emphasis = value; }
        }

        public virtual uint y_axis {
            get { return m_y_axis; }
            set { m_y_axis = value; }
        }

        public virtual uint line_type {
            get { return m_line_type; }
            set { m_line_type = value; }
        }

        public virtual uint line_color {
            get { return m_line_color; }
            set { m_line_color = value; }
        }

        public virtual uint[] init_actions {
            get { return m_init_actions; }
            set { m_init_actions = value; }
        }

        public virtual uint[] refresh_actions {
            get { return m_refresh_actions; }
            set { m_refresh_actions = value; }
        }

        public virtual uint[] exit_actions {
            get { return m_exit_actions; }
            set { m_exit_actions = value; }
        }

        /// <summary>
        /// Nothing unmanaged is held here.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}
