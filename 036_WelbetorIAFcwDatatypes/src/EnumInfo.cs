/*
 * Holds a numeric value, the unit chosen for it and the list of units offered, all marked required
 * for data-contract serialization. Nothing here ties SelectedUnit to an entry of the list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Calculations.Datatypes.Parameter;

namespace Welbetor.IA.Fcw.Datatypes
{
    [DataContract]
    public class EnumInfo
    {
        [DataMember(IsRequired=true)]
        public double Value
        {
            get;
            set;
        }

        [DataMember(IsRequired=true)]
        public FcwEnumEntry SelectedUnit
        {
            get;
            set;
        }

        /// <summary>
        /// The field itself is the serialized member, so a message lacking it fails
        /// deserialization; Units is read-only and SetUnits is the only public way to replace it.
        /// </summary>
        [DataMember(IsRequired=true)]
        private List<FcwEnumEntry> units;

        public List<FcwEnumEntry> Units
        {
            get
            {
                return this.units;
            }
           
        }

        /// <summary>
        /// Set the units given parameter
        /// </summary>
        /// <param name="unitValues">Unit values</param>
        public void SetUnits(List<FcwEnumEntry> unitValues)
        {
            // Keeps the caller's list reference rather than a copy, so later changes to that list
            // show through Units; passing null leaves Units null.
            this.units = unitValues;
        }
    }
}
