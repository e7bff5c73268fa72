/*
 * Holds an ordered list of density points, each a fluid static pressure, density and temperature,
 * together with the density, temperature and pressure units given to the constructor. Callers
 * build it with the three units and then Add items. Each Add runs
 * ValidateStandardFluidDensityInfoItem first, so Add stores only items whose three values are all
 * set. The item list and the three units are all data members, so they are serialized together.
 * The indexer, Count and both enumerators read straight from the inner list.
 */
namespace Welbetor.IA.Fcw.Datatypes.FluidPhysicalPropertySetup
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.Serialization;
    
    using Welbetor.IA.Fcw.Datatypes.Units;


    [DataContract]
    [KnownType(typeof(DensityUnits))]
    [KnownType(typeof(TemperatureUnits))]
    [KnownType(typeof(FluidStaticPressureUnits))]
    [KnownType(typeof(FluidDensityInfoItem))]
    public class FluidDensityInfoCollection : ICollection<FluidDensityInfoItem>
    {
        /// <summary>
        /// Readonly, so the list instance assigned in the constructor is kept for the object's
        /// life. Clear and Remove change its contents, not the reference.
        /// </summary>
        [DataMember]
        private readonly Collection<FluidDensityInfoItem> items = null;

        /// <summary>
        /// There is no setter, so an item cannot be replaced in place; callers Remove it and Add a
        /// new one. An index outside 0 to Count-1 throws from the inner Collection.
        /// </summary>
        public FluidDensityInfoItem this[int index]
        {
            get { return this.items[index]; }
        }

        [DataMember]
        public DensityUnits DensityUnit { get; private set; }

        [DataMember]
        public TemperatureUnits TemperatureUnit { get; private set; }

        [DataMember]
        public FluidStaticPressureUnits FluidStaticPressureUnit { get; private set; }

        public FluidDensityInfoCollection(DensityUnits densityUnit, TemperatureUnits TemperatureUnits, FluidStaticPressureUnits fluidStaticPressureUnits)
        {
            this.DensityUnit = densityUnit;
            this.TemperatureUnit = TemperatureUnits;
            this.FluidStaticPressureUnit = fluidStaticPressureUnits;
            this.items = new Collection<FluidDensityInfoItem>();
        }

        public void Add(FluidDensityInfoItem item)
        {
            this.ValidateStandardFluidDensityInfoItem(item);
            this.items.Add(item);
        }

        public void Clear()
        {
            this.items.Clear();
        }

        /// <summary>
        /// FluidDensityInfoItem does not override equality, so Contains and Remove match only the
        /// same instance, not a separate item with equal values.
        /// </summary>
        public bool Contains(FluidDensityInfoItem item)
        {
            return this.items.Contains(item);
        }

        public void CopyTo(FluidDensityInfoItem[] array, int arrayIndex)
        {
            this.items.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return this.items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Neither Remove nor Clear runs validation.
        /// </summary>
        public bool Remove(FluidDensityInfoItem item)
        {
            return this.items.Remove(item);
        }

        public IEnumerator<FluidDensityInfoItem> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        /// <summary>
        /// Virtual, so a derived collection can add checks. The checks run in the order item,
        /// Density, FluidStaticPressure, Temperature, and the first missing value decides which
        /// exception is thrown. Only presence is tested: the units of the values are not read, and
        /// a duplicate item is accepted.
        /// </summary>
        protected virtual void ValidateStandardFluidDensityInfoItem(FluidDensityInfoItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            if (item.Density == null)
            {
                throw new ArgumentException("StandardDensity");
            }
            if (item.FluidStaticPressure == null)
            {
                throw new ArgumentException("StandardFluidStaticPressure");
            }
            if (item.Temperature == null)
            {
                throw new ArgumentException("StandardTemperature");
            }
 
        }

    }
}
