/*
 * Keeps a list of FluidViscosityInfoItem entries together with the viscosity and temperature units
 * used to display them, serialized as a data contract. The units are fixed by the constructor
 * because their setters are private. Every ICollection member forwards to the inner Collection<T>,
 * so order, duplicates and equality follow that class.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.Units;
namespace Welbetor.IA.Fcw.Datatypes.FluidPhysicalPropertySetup
{
    [KnownType(typeof(System.Collections.ObjectModel.Collection<FluidViscosityInfoItem>))]
    [KnownType(typeof(FluidViscosityInfoItem))][KnownType(typeof(ViscosityUnits))][KnownType(typeof(TemperatureUnits))]
    [DataContract]
    public class ViscosityItemCollection : ICollection<FluidViscosityInfoItem>
    {
        /// <summary>
        /// Created empty in the constructor. After deserialization its contents come from the
        /// serialized data instead.
        /// </summary>
        [DataMember]
        private Collection<FluidViscosityInfoItem> items;
        [DataMember]
        private ViscosityUnits displayViscosityUnit;
        [DataMember]
        private TemperatureUnits displayTemperatureUnit;

        /// <summary>
        /// Read-only indexer. An index below zero or at least Count throws
        /// ArgumentOutOfRangeException from the inner collection.
        /// </summary>
        public FluidViscosityInfoItem this[int index]
        {
            get { return items[index]; }
        }

        public TemperatureUnits DisplayTemperatureUnit
        {
            get => displayTemperatureUnit;
            private set => displayTemperatureUnit = value;
        }

        public ViscosityUnits DisplayViscosityUnit
        {
            get => displayViscosityUnit;
            private set => displayViscosityUnit = value;
        }

        /// <summary>
        /// Both units must be chosen up front because nothing shown here can change them later. The
        /// item list starts empty.
        /// </summary>
        public ViscosityItemCollection(ViscosityUnits viscosityUnit, TemperatureUnits temperatureUnit)
        {
            displayViscosityUnit = viscosityUnit;
            displayTemperatureUnit = temperatureUnit;
            items = new Collection<FluidViscosityInfoItem>();
        }

        /// <summary>
        /// Appends to the end without checking, so the same item can be added twice.
        /// </summary>
        public void Add(FluidViscosityInfoItem item)
        {
            items.Add(item);
        }

        public void Clear()
        {
            items.Clear();
        }

        /// <summary>
        /// Uses the item type's default equality comparison to find a match.
        /// </summary>
        public bool Contains(FluidViscosityInfoItem item)
        {
            return items.Contains(item);
        }

        /// <summary>
        /// Throws if the array cannot hold Count items starting at arrayIndex.
        /// </summary>
        public void CopyTo(FluidViscosityInfoItem[] array, int arrayIndex)
        {
            items.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Always false, because Add, Remove and Clear all work.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Removes only the first matching item. Returns false and changes nothing when no item
        /// matches.
        /// </summary>
        public bool Remove(FluidViscosityInfoItem item)
        {
            return items.Remove(item);
        }

        public IEnumerator<FluidViscosityInfoItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        /// <summary>
        /// Returns the same enumerator as the generic GetEnumerator, so both visit items in
        /// insertion order.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
