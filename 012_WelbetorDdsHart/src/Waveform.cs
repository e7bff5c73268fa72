using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using YDDSHLib;

namespace Welbetor.Dds.Hart
{
    public interface IWaveform : IItemBaseInformation
    {
        double x_initial { get; set; } // Initial x value
        /// <summary>
        /// With x_initial, a start of 0 and an increment of 0.5 over 4 points gives the x positions
        /// 0, 0.5, 1.0 and 1.5.
        /// </summary>
        double x_increment { get; set; } // Increment of the x value
        /// <summary>
        /// Gives how many entries in the value arrays are valid. The arrays may be longer.
        /// </summary>
        uint number_of_points { get; set; } // valid number of X or Y points

        DATA_ITEM[] x_values { get; set; } // ptr to the x data elements
        DATA_ITEM[] y_values { get; set; } // ptr to the y data elements
        DATA_ITEM[] key_x_values { get; set; } // ptr to key values
        DATA_ITEM[] key_y_values { get; set; } // ptr to key values

        MASKS masks { get; set; } // waveform attributes mask
        MEMBER[] members { get; set; } // waveform members
        uint emphasis { get; set; } // line thickness
        uint line_type { get; set; } // indicates how to connect the points
        Handling handling { get; set; } // specifies access methods available
        uint[] init_actions { get; set; } // item init actions
        uint[] refresh_actions { get; set; } // item refresh actions
        uint[] exit_actions { get; set; } // waveform exit actions
        uint waveform_type { get; set; } // type of the waveform reference
        uint line_color { get; set; } // color of the line for revised universal
        uint y_axis { get; set; } // y_axis of this waveform
    }

    [Serializable]
    public partial class Waveform : IWaveform, IDisposable
    {
        uint m_id;                          // item id
        string m_sym_name;                  // item symbol name
        string m_label;                     // item label
        string m_help;                      // item help
        uint m_validity;                    // item valid
        MASKS m_masks;                      // attributes mask
        MEMBER[] m_members;                 // ptr to members list
        uint m_emphasis;                    // line emphasis
        uint m_line_type;                   // connecting line type
        Handling m_handling;                // access method

        uint[] m_init_actions;              // item init actions
        uint[] m_refresh_actions;           // item refresh actions
        uint[] m_exit_actions;              // item exit actions

        uint m_waveform_type;               // type of waveform
        /// <summary>
        /// For an evenly spaced x series, the n-th x is x_initial + n * x_increment. For example, 0
        /// + 3 * 0.5 gives 1.5.
        /// </summary>
        double m_x_initial;                 // Initial x value
        double m_x_increment;               // Increment of the x value
        uint m_number_of_points;            // valid number of X or Y points

        DATA_ITEM[] m_x_values;              // X-ptr to the data
        DATA_ITEM[] m_y_values;              // Y-ptr to the data
        DATA_ITEM[] m_key_x_values;          // Key-X ptr to the data
        DATA_ITEM[] m_key_y_values;          // Key-Y ptr to the data
        uint m_line_color;                  // line color
        uint m_y_axis;                      // Y-Axis of this reference for Y(T) waveform

        // Constructor
        private Waveform()
        {
        }


        /// <summary>
        /// The only factory for Waveform. pFlat must be valid during the call.
        /// </summary>
        public static unsafe Waveform CreateWaveform(YDDSHLib.__MIDL___MIDL_itf_yddsH_0001_0066_0041* pFlat) { 
            Waveform wf = new Waveform();
            wf.SetFlat(pFlat);
            return wf; 
        }


        // IWaveform interface implementaion        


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
            get { return ItemType.WAVEFORM; }
        }

        public virtual MASKS masks {
            get { return m_masks; }
            set { m_masks = value; }
        }

        public virtual MEMBER[] members {
            get { return m_members; }
            set { m_members = value; }
        }

        public virtual uint emphasis {
            get { return m_emphasis; }
            set { m_emphasis = value; }
        }

        public virtual uint line_type {
            get { return m_line_type; }
            set { m_line_type = value; }
        }

        public virtual Handling handling {
            get { return m_handling; }
            set { m_handling = value; }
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

        public virtual uint waveform_type {
            get { return m_waveform_type; }
            set { m_waveform_type = value; }
        }

        public virtual double x_initial {
            get { return m_x_initial; }
            set { m_x_initial = value; }
        }

        public virtual double x_increment {
            get { return m_x_increment; }
            set { m_x_increment = value; }
        }

        public virtual uint number_of_points {
            get { return m_number_of_points; }
            set { m_number_of_points = value; }
        }

        public virtual DATA_ITEM[] x_values {
            get { return m_x_values; }
            set { m_x_values = value; }
        }

        public virtual DATA_ITEM[] y_values {
            get { return m_y_values; }
            set { m_y_values = value; }
        }

        public virtual DATA_ITEM[] key_x_values {
            get { return m_key_x_values; }
            set { m_key_x_values = value; }
        }

        public virtual DATA_ITEM[] key_y_values {
            get { return m_key_y_values; }
            set { m_key_y_values = value; }
        }

        public virtual uint line_color {
            get { return m_line_color; }
            set { m_line_color = value; }
        }

        public virtual uint y_axis {
            get { return m_y_axis; }
            set { m_y_axis = value; }
        }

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
