using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter;

namespace Welbetor.IA.Dyf.Fcw.Datatypes
{
    /// <summary>
    /// EnumInfo class represents the Enumeration values for a specific parameter
    /// </summary>
    [DataContract]
    public class EnumInfo
    {
        /// <summary>
        /// Property representing the Default Default Value of the Enum
        /// </summary>
        [DataMember(IsRequired = true)]
        public double Value { get; set; }

        /// <summary>
        /// Variable List<FcwEnumEntry> for Property Units
        /// </summary>          
        [DataMember(IsRequired = true)]
        private List<FcwEnumEntry> units;

        /// <summary>
        /// Current selected unit
        /// </summary>
        [DataMember(IsRequired = true)]
        public FcwEnumEntry SelectedUnit { get; set; }

        /// <summary>
        /// Property representing the Units in List<FcwEnumEntry> format
        /// </summary>
        public List<FcwEnumEntry> Units
        {
            get
            {
                // This returns the live list, so callers can change its contents even though the
                // property has no setter.
                return this.units;
            }
        }

        /// <summary>
        /// Constructor to initialize all properties
        /// </summary>
        /// <param name="unitValues"></param>        
        public EnumInfo(List<FcwEnumEntry> unitValues)
        {            
            // The list reference is kept, not copied; later changes by the caller show up here,
            // and a null list is accepted.
            this.units = unitValues;
        }
    }
}
