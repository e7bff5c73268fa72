using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using WPF.MVVM.Componets;
using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.UI.Model;
using Welbetor.IA.DRS.UI.Resources;

namespace Welbetor.IA.DRS.UI.ViewModel.Tanks
{
    /// <summary>
    /// ViewModelBase of Tank(Sphere, Vertical and Horizon)
    /// </summary>
    public abstract class TankViewModel : DataErrorInfoObject
    {
        /// <summary>
        /// Dispatcher
        /// </summary>
        public static Dispatcher Dispatcher { get; set; }

        /// <summary>
        /// Gets the parameter.
        /// </summary>
        /// <value>The parameter.</value>
        public TankParameters Parameter => UIParameters.Instance.Parameters;

        /// <summary>
        /// Gets the length unit.
        /// </summary>
        /// <value>The length unit.</value>
        public string LengthUnit => Parameter.LengthUnit.GetDisplayName();

        /// <summary>
        /// Gets the density unit.
        /// </summary>
        /// <value>The density unit.</value>
        public string DensityUnit => Parameter.DensityUnit.GetDisplayName();

        /// <summary>
        /// Parameter Mode(Online/Offline)
        /// </summary>
        /// <value>The mode.</value>
        public ParameterModes Mode => Parameter.Mode;

        /// <summary>
        /// Body Shape(Sphere, Vertical, Horizon)
        /// </summary>
        /// <value>The body shape.</value>
        public BodyShapes BodyShape
        {
            get => Parameter.Body;
            set
            {
                Parameter.Body = value;
                RaisePropertyChanged(nameof(BodyShape));
            }
        }

        /// <summary>
        /// Gets the body shapes.
        /// </summary>
        /// <value>The body shape option item.</value>
        public IList<BodyShapeOptionItem> BodyShapes => BodyShapeOptions.ItemSource;

        private BodyShapeOptionItem selectedBodyShape;

        /// <summary>
        /// Gets or sets the selected body shape.
        /// </summary>
        /// <value>The selected body shape.</value>
        public BodyShapeOptionItem SelectedBodyShape
        {
            get
            {
                // Resolved lazily from the current Parameter.Body on first read, so the selection
                // matches whatever body shape was loaded before the view bound to it.
                if (selectedBodyShape == null)
                {
                    selectedBodyShape = BodyShapes.FirstOrDefault(item => item.Value == BodyShape);
                }
                return selectedBodyShape;
            }
            set
            {
                if (selectedBodyShape != value)
                {
                    selectedBodyShape = value;
                    // A null selection keeps the previous Parameter.Body rather than clearing it.
                    if (value != null)
                    {
                        Parameter.Body = value.Value;
                    }
                    RaisePropertyChanged(nameof(SelectedBodyShape));
                }
            }
        }

        /// <summary>
        /// Checks the parameters.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        /// <returns>true, if parameters check valuable, otherwise false.</returns>
        public virtual bool CheckParameters(out string errorMessage)
        {
            errorMessage = null;
            // Only the base validation state is checked here; derived tank view models can
            // override to add cross-field rules.
            if (HasError)
            {
                errorMessage = Strings.ErrorMsg_InputInvalidValue;
            }
            return errorMessage == null;
        }

        /// <summary>
        /// Raises the parameter chanced event.
        /// </summary>
        public void RaiseParameterChanced()
        {
            // Public entry point so callers outside the hierarchy can ask a tank view model to
            // reload its text fields from the shared parameters.
            OnParameterChanged();
        }

        /// <summary>
        /// Asynchronously the raise property changed.
        /// </summary>
        /// <param name="property">The property.</param>
        public void AsyncRaisePropertyChanged(string property)
        {
            // Marshals the change notification to the stored dispatcher so setters called off the
            // UI thread still update bindings; with no dispatcher set, it raises synchronously on
            // the calling thread.
            if (Dispatcher != null)
            {
                Dispatcher.BeginInvoke(new Action(() => RaisePropertyChanged(property)));
                return;
            }
            RaisePropertyChanged(property);
        }

        /// <summary>
        /// Occurs when [parameter changed].
        /// </summary>
        protected abstract void OnParameterChanged();
    }
}
