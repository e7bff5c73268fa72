using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using YDDSHLib;

namespace Welbetor.Dds.Hart
{
    /// <summary>
    /// MAX_CHART_ID is a sentinel one past the last real flag.
    /// </summary>
    [Serializable]
    [Flags]
    public enum ChartAttributes : uint
    {
        LABEL_ID = 1,         // label valid
        HELP_ID = 2,          // help valid
        MEMBER_ID = 4,        // members valid
        CYCLE_TIME_ID = 8,    // cycle time valid
        HEIGHT_ID = 16,       // height valid
        LENGTH_ID = 32,       // length valid
        TYPE_ID = 64,         // type valid
        WIDTH_ID = 128,       // width valid
        VALID_ID = 256,       // valid valid
        MAX_CHART_ID = 512     // max chart valid
    }

    /// <summary>
    /// The "MASK 0x07" note means the type sits in the low three bits. Values 6 and 7 are not
    /// named.
    /// </summary>
    [Serializable]
    public enum ChartType : uint {  // MASK 0x07 
        GAUGE = 0,
        HORIZONTAL_BAR = 1,
        SCOPE = 2,
        STRIP = 3,
        SWEEP = 4,
        VERTICAL_BAR = 5
    }

    public interface IChart : IItemBaseInformation
    {
        MASKS masks { get; set; }     // attributes mask
        MEMBER[] members { get; set; } // ptr to members list
        uint height { get; set; } // height in pixels
        uint width { get; set; } // width in pixels
        uint cycle_time { get; set; } // cycle time, in 1/32 mSec
        uint length { get; set; } // length of trace in seconds
        ChartType chart_type { get; set; }  // chart type
    }

    [Serializable]
    public partial class Chart : IChart, IDisposable
    {
        uint m_id;                          // item id
        string m_sym_name;                  // item symbol name
        string m_label;                     // item label
        string m_help;                      // item help
        uint m_validity;                    // item valid
        MASKS m_masks;                      // attributes mask
        MEMBER[] m_members;                 // ptr to members list
        uint m_height;                      // height in pixels
        uint m_width;                       // width in pixels
        /// <summary>
        /// In units of 1/32 ms, so 320 means 10 ms.
        /// </summary>
        uint m_cycle_time;                  // cycle time, in 1/32 mSec
        uint m_length;                      // length of trace in seconds
        ChartType m_chart_type;              // chart type

        // Constructor
        private Chart()
        {
        }


        /// <summary>
        /// The private constructor makes this the only way in. The native structure must remain
        /// valid while SetFlat reads it.
        /// </summary>
        public static unsafe Chart CreateChart(YDDSHLib.__MIDL___MIDL_itf_yddsH_0001_0066_0024* pFlat) { 
            Chart chart = new Chart();
            chart.SetFlat(pFlat);
            return chart; 
        }


        // IChart interface implementaion        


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
            get { return ItemType.CHART; }
        }

        public virtual MASKS masks {
            get { return m_masks; }
            set { m_masks = value; }
        }

        public virtual MEMBER[] members {
            get { return m_members; }
            set { m_members = value; }
        }

        public virtual uint height {
            get { return m_height; }
            set { m_height = value; }
        }

        public virtual uint width {
            get { return m_width; }
            set { m_width = value; }
        }

        public virtual uint cycle_time {
            get { return m_cycle_time; }
            set { m_cycle_time = value; }
        }

        public virtual uint length {
            get { return m_length; }
            set { m_length = value; }
        }

        public virtual ChartType chart_type {
            get { return m_chart_type; }
            set { m_chart_type = value;}
        }

        /// <summary>
        /// Empty because all fields are managed copies.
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
