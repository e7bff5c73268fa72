using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using YDDSHLib;

namespace Welbetor.Dds.Hart
{
    /// <summary>
    /// Bit positions differ from ChartAttributes, for example HEIGHT_ID is 8 here and 16 there, so
    /// the flag sets cannot be mixed.
    /// </summary>
    [Serializable]
    [Flags]
    public enum GraphAttributes : uint
    {
        LABEL_ID = 1,         // label valid
        HELP_ID = 2,          // help valid
        MEMBER_ID = 4,        // members valid
        HEIGHT_ID = 8,        // height valid
        X_AXIS_ID = 16,       // x axis valid
        WIDTH_ID = 32,        // width valid
        VALID_ID = 64,        // valid valid
        CYCLE_TIME_ID = 128, // cycle time valid
        MAX_GRAPH_ID = 256    // max graph valid
    }

    public interface IGraph : IItemBaseInformation
    {
        MASKS masks { get; set; }         // attributes mask
        MEMBER[] members { get; set; }    // ptr to members list
        uint height { get; set; }     // display height in pixels
        uint width { get; set; }      // display width in pixels
        uint x_axis { get; set; }     // x axis item
        uint cycle_time { get; set; } // cycle time, in 1/32 mSec 
    }

    [Serializable]
    public partial class Graph : IGraph, IDisposable
    {
        uint m_id;                          // item id
        string m_sym_name;                  // item symbol name
        string m_label;                     // item label
        string m_help;                      // item help
        uint m_validity;                    // item valid
        MASKS m_masks;                      // attributes mask
        MEMBER[] m_members;                 // ptr to members list
        uint m_height;                      // display height in pixels
        uint m_width;                       // display width in pixels
        uint m_x_axis;                      // x axis item
        /// <summary>
        /// Same 1/32 ms units as Chart, so 32 means 1 ms.
        /// </summary>
        uint m_cycle_time;                  // cycle time, in 1/32 mSec 

        // Constructor
        private Graph()
        {
        }


        /// <summary>
        /// The native pointer must stay valid during SetFlat. The Graph keeps no link to it
        /// afterwards.
        /// </summary>
        public static unsafe Graph CreateGraph(YDDSHLib.__MIDL___MIDL_itf_yddsH_0001_0066_0025* pFlat) { 
            Graph graph = new Graph();
            graph.SetFlat(pFlat);
            return graph; 
        }

        // IGraph interface implementaion        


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
            get { return ItemType.GRAPH; }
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

        public virtual uint x_axis {
            get { return m_x_axis; }
            set { m_x_axis = value; }
        }

        public virtual uint cycle_time {
            get { return m_cycle_time; }
            set { m_cycle_time = value; }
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
