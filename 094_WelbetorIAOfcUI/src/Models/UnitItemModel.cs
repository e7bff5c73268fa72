/*
 * Bindable description of one unit choice: a display label, a numeric index that GasModel.GetUnit
 * looks units up by, and an optional pressure type. Each setter stores the value and raises a
 * change notification under the property's name.
 */
namespace Welbetor.IA.Ofc.UI.Models
{
    using System;

    using Welbetor.IA.Ofc.Datatypes;

 /// <summary>
 /// Unit Item Model.
 /// </summary>
    public class UnitItemModel : ViewModelBase
    {
        private string label;
        private uint index;   
        private PressureType? pressureType;
        /// <summary>
        /// unit label
        /// </summary>
        public string Label
        {
            get
            {
                return this.label;
            }

            set
            {
                this.label = value;
                OnPropertyChanged("Label");
            }
        }

        /// <summary>
        /// unit index
        /// </summary>
        public uint Index
        {
            get
            {
                return this.index;
            }

            set
            {
                this.index = value;
                OnPropertyChanged("Index");
            }
        }

        /// <summary>
        /// Nullable and left null until assigned, so a unit can exist without any pressure type.
        /// </summary>
        public PressureType? PressureType
        {
            get
            {
                return pressureType;
            }
            set
            {
                pressureType = value;
                OnPropertyChanged("PressureType");
            }
        }
        
    }
}
