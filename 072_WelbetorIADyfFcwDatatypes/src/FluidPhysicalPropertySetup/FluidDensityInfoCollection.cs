using System;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.FluidPhysicalPropertySetup
{
    /// <summary>
    /// Represents a collection of FluidDensityInfoCollection objects including
    /// the standard temperature, standard fluid static pressure
    /// and standard density measurement value units.
    /// </summary>
    /// <remarks>
    /// It implements <see cref="System.Collections.Generic.ICollection{TItem}"/>
    /// facade to provide add, remove, count and copy methods.
    /// <see cref="FluidDensityInfoCollection"/>
    /// has a validation method (<seealso cref="ValidateStandardFluidDensityInfoItem" />)
    /// which can be overridden in case a different validation is required.
    /// </remarks>
    public class FluidDensityInfoCollection : ICollection<FluidDensityInfoItem>
    {
        /// <summary>
        /// Builds new Fluid Density Info Collection
        /// </summary>
        /// <param name="densityUnit">Unit for Density</param>
        /// <param name="temperatureUnits">Unit for Temperature</param>
        /// <param name="fluidStaticPressureUnits">Unit for Fluid Static Pressure</param>
        public FluidDensityInfoCollection(DensityUnits densityUnit, TemperatureUnits temperatureUnits, FluidStaticPressureUnits fluidStaticPressureUnits)
        {
            // These units are fixed at construction, since the setters are private. Every added
            // item must match the density, temperature and pressure units.
            this.DensityUnit = densityUnit;
            this.TemperatureUnit = temperatureUnits;
            this.FluidStaticPressureUnit = fluidStaticPressureUnits;
            // The internal list is private and is exposed only through the methods below, so every
            // addition passes validation.
            this.items = new Collection<FluidDensityInfoItem>();                      
        }

        /// <summary>
        /// Gets Fluid Density Info Item
        /// </summary>
        /// <param name="index">Integer value</param>
        /// <returns>FluidDensityInfoItem</returns>
        public FluidDensityInfoItem this[int index]
        {
            get
            {
                // An out-of-range index throws from the underlying collection.
                return this.items[index];
            }
        }

        /// <summary>
        /// Gets Density Units
        /// </summary>
        public DensityUnits DensityUnit
        {
            get; 
            private set;
        }

        /// <summary>
        /// Gets Temperature Units
        /// </summary>
        public TemperatureUnits TemperatureUnit 
        {
            get; 
            private set; 
        }

        /// <summary>
        /// Gets FluidStaticPressure Units
        /// </summary>
        public FluidStaticPressureUnits FluidStaticPressureUnit 
        {
            get; 
            private set; 
        }

        /// <summary>
        /// Adds an item to the current <see cref="FluidDensityInfoCollection" />.
        /// </summary>
        /// <param name="item">The object to add to the <see cref="FluidDensityInfoCollection" />.</param>
        public void Add(FluidDensityInfoItem item)
        {
            // Validation runs first, so a rejected item is never added. Duplicates and
            // reference-equal items are not detected and are allowed.
            this.ValidateStandardFluidDensityInfoItem(item);
            this.items.Add(item);
        }

        /// <summary>
        /// Removes all items from the <see cref="FluidDensityInfoCollection" />.
        /// </summary>
        public void Clear()
        {
            // Clear keeps the collection units unchanged, so items added later must still match
            // them.
            this.items.Clear();
        }

        /// <summary>
        /// Determines whether the <see cref="FluidDensityInfoCollection" /> 
        /// contains a specific value.
        /// </summary>
        /// <param name="item">The object to locate in the <see cref="FluidDensityInfoCollection" />.</param>
        /// <returns>
        /// true if value is found in the <see cref="FluidDensityInfoCollection" />; 
        /// otherwise, false.
        /// </returns>
        public bool Contains(FluidDensityInfoItem item)
        {
            // Contains and Remove use the item's default equality, which is reference equality
            // here since FluidDensityInfoItem overrides nothing.
            return this.items.Contains(item);
        }

        /// <summary>
        /// Copies the elements of the <see cref="FluidDensityInfoCollection" /> to an 
        /// <see cref="System.Array" />, starting at a particular <see cref="System.Array" /> index.
        /// </summary>
        /// <param name="array">The one-dimensional <see cref="System.Array" /> that is the 
        /// destination of the elements copied from 
        /// <see cref="FluidDensityInfoCollection" />. The <see cref="System.Array" />
        /// must have zero-based indexing.</param>
        /// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
        public void CopyTo(FluidDensityInfoItem[] array, int arrayIndex)
        {
            this.items.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Gets the number of elements contained in the 
        /// <see cref="FluidDensityInfoCollection" />.
        /// </summary>
        /// <returns>
        /// The number of elements contained in the 
        /// <see cref="FluidDensityInfoCollection" />.
        /// </returns>
        public int Count
        {
            get
            {
                return this.items.Count;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="FluidDensityInfoCollection" />
        /// is read-only.
        /// </summary>
        /// <returns>
        /// true if the <see cref="FluidDensityInfoCollection" /> is read-only; 
        /// otherwise, false.
        /// </returns>
        public bool IsReadOnly
        {
            get
            {
                // Always false, so a read-only check never blocks Add or Remove.
                return false;
            }
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the 
        /// <see cref="FluidDensityInfoCollection" />.
        /// </summary>
        /// <param name="item">The object to remove from the 
        /// <see cref="FluidDensityInfoCollection" />.</param>
        /// <returns>
        /// true if value was successfully removed from the 
        /// <see cref="FluidDensityInfoCollection" />; 
        /// otherwise, false. 
        /// This method also returns false if value is not in the 
        /// <see cref="FluidDensityInfoCollection" />.
        /// </returns>
        public bool Remove(FluidDensityInfoItem item)
        {
            return this.items.Remove(item);
        }

        /// <summary>
        /// Returns an enumerator that iterates through the 
        /// <see cref="FluidDensityInfoCollection" />.
        /// </summary>
        /// <returns>
        /// An <see cref="System.Collections.Generic.IEnumerable`1" /> 
        /// that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<FluidDensityInfoItem> GetEnumerator()
        {
            // The underlying enumerator throws if the collection is changed while iterating.
            return this.items.GetEnumerator();
        }
        
        /// <summary>
        /// Returns an enumerator that iterates through the 
        /// <see cref="FluidDensityInfoCollection" />.
        /// </summary>
        /// <returns>
        /// An <see cref="System.Collections.Generic.IEnumerable`1" /> 
        /// that can be used to iterate through the collection.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        /// <summary>
        /// Validates the standard density information item.
        /// </summary>
        /// <param name="item">The density information item</param>
        /// <exception cref="System.ArgumentNullException">item</exception>
        /// <exception cref="System.ArgumentException">StandardDensity</exception>
        /// <remarks>
        /// Temperature units are validated against
        /// collection units. Fluid static pressure units are also validated
        /// against the collection units. Null values are invalid.
        /// </remarks>
        protected virtual void ValidateStandardFluidDensityInfoItem(
            FluidDensityInfoItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // A null density or a density whose unit differs from DensityUnit is rejected.
            if (item.Density == null || item.Density.Unit != this.DensityUnit)
            {
                throw new ArgumentException("StandardDensity");
            }

            // A null pressure or a pressure whose unit differs from the collection's is rejected.
            // For example, a kPa-absolute item is rejected by a collection built with another
            // pressure unit, with no conversion. The message reads "StandardDensity" here as well.
            if (item.FluidStaticPressure == null || item.FluidStaticPressure.Unit != this.FluidStaticPressureUnit)
            {
                throw new ArgumentException("StandardDensity");
            }

            // The same rule applies to temperature: the units must match exactly, and conversion
            // between units is never attempted.
            if (item.Temperature == null || item.Temperature.Unit != this.TemperatureUnit)
            {
                throw new ArgumentException("StandardTemperature");
            }
        }

        /// <summary>
        /// Defines the items of the collection.
        /// </summary>
        private readonly Collection<FluidDensityInfoItem> items;
    }
}
