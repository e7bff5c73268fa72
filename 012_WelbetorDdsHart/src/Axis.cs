/*
 * Holds one axis item as a plain managed object: the shared item fields (id, symbol name, label,
 * help, validity) plus its mask, value range, scaling and constant unit. Outside code gets an
 * instance through CreateAxis, which runs the private constructor, passes the native pointer to
 * SetFlat and returns the object. After that each property is a bare read and write of its backing
 * field, and type is fixed to ItemType.AXIS. Dispose follows the standard two-overload pattern.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using YDDSHLib;

namespace Welbetor.Dds.Hart
{
    /// <summary>
    /// Each flag is a distinct power of two, so flags combine with bitwise OR and are tested with
    /// AND; for example LABEL_ID | MIN_VALUE_ID | MAX_VALUE_ID gives 1 + 4 + 8 = 13.
    /// </summary>
    [Serializable]
    [Flags]
    public enum AxisAttributes : uint {
        LABEL_ID =          1, // label valid
        HELP_ID =           2, // help valid
        MIN_VALUE_ID =      4, // minimum value valid
        MAX_VALUE_ID =      8, // maximum value valid
        SCALING_ID =       16, // scaling valid
        CONSTANT_UNIT_ID = 32, // constant unit valid
        MAX_AXIS_ID =      64  // maximum axis valid
    };

    [Serializable]
    public enum AxisScaleType { LINEAR = 0, LOGARITHMIC = 1 };

    public interface IAxis : IItemBaseInformation {
        MASKS      masks           { get; set; }    // attributes mask   
        double     min_value       { get; set; }    // minimumvalue      
        double     max_value       { get; set; }    // maximum value     
        int        scaling         { get; set; }    // scaling units     
        string     constant_unit   { get; set; }    // constant unit     
    }

    [Serializable]
    public partial class Axis : IAxis, IDisposable {
        uint m_id;                              // item id
        string m_sym_name;                      // item symbol name
        string m_label;                         // item label
        string m_help;                          // item help
        uint m_validity;                        // item valid
        MASKS m_masks;                          // attributes mask   
        double m_min_value;                     // minimumvalue      
        double m_max_value;                     // maximum value     
        int m_scaling;                          // scaling units     
        string m_constant_unit;                 // constant unit     

        // Constructor
        private Axis()
        {
        }


        /// <summary>
        /// The pointer goes unchanged to SetFlat on the new instance, and that same instance is
        /// returned; nothing else is done with it here.
        /// </summary>
        public static unsafe Axis CreateAxis(YDDSHLib.__MIDL___MIDL_itf_yddsH_0001_0066_0043* pFlat) { 
            Axis axis = new Axis();
            axis.SetFlat(pFlat);
            return axis; 
        }


        // IAxis interface implementaion        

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
        /// Has no setter and returns a constant, so it reports AXIS whatever the other fields hold.
        /// </summary>
        public virtual ItemType type
        {
            get { return ItemType.AXIS; }
        }

        public virtual MASKS masks {
            get { return m_masks; }
            set { m_masks = value; }
        }

        /// <summary>
        /// The setter stores the value as given; nothing here checks that min_value is at most
        /// max_value.
        /// </summary>
        public virtual double min_value {
            get { return m_min_value; }
            set { m_min_value = value; }
        }

        public virtual double max_value {
            get { return m_max_value; }
            set { m_max_value = value; }
        }

        public virtual int scaling {
            get { return m_scaling; }
            set { m_scaling = value; }
        }

        public virtual string constant_unit {
            get { return m_constant_unit; }
            set { m_constant_unit = value; }
        }

        /// <summary>
        /// Virtual hook of the dispose pattern, where disposing is true when reached from
        /// Dispose(). MarshalAs U1 marshals the bool as one byte, and the attribute lets the method
        /// catch corrupted-state exceptions on .NET Framework.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            // Runs the disposing path first, then GC.SuppressFinalize tells the runtime not to
            // call a finalizer for this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }

}
