using System;

namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    /// <summary>
    /// The Class For Chart Item ViewModel.
    /// </summary>
    public abstract class DisplayChartItemViewModelBase : Common.ObservableObject
    {
        /// <summary>
        /// Create Data
        /// </summary>
        /// <param name="variableInfo">Information of Variable</param>
        /// <param name="sourceddInfo">Information of Source</param>
        /// <param name="chartddInfo">Information of Chart</param>
        /// <returns></returns>
        public abstract bool Create(VariableDDInfo variableInfo, SourceDDInfo sourceddInfo, ChartDDInfo chartddInfo);
        /// <summary>
        /// Upload Data
        /// </summary>
        /// <returns></returns>
        public abstract bool Upload(DateTime time);

        /// /<summary>
        /// Seter & Geter the VariableInformation
        /// </summary>
        public VariableDDInfo VariableInfo { get; set; }

        /// <summary>
        /// Seter & Geter for Variable
        /// </summary>
        public EddlNumericVariableViewModel EddlVariable { get; set; }

        /// <summary>
        /// Create the EddlVariable.
        /// </summary>
        /// <param name="variable">Value of Variable.</param>
        protected virtual EddlNumericVariableViewModel CreateEddlVariable(Welbetor.Dds.Hart.IVariable variable)    
        {
            // A new factory is obtained on every call, so each created variable is built
            // independently of earlier ones.
            var ClassFactory = ClassFactoryEddlTouchViewModel.CreateClassFactoryEddlViewModel();
            // The "as" cast yields null when the factory returns a view model that is not numeric;
            // callers must handle a null result.
            var eddlVariable = ClassFactory.CreateInstance(variable) as EddlNumericVariableViewModel;

            if (null != eddlVariable)
            {
                // Create is only called on a successfully cast instance, so a null result is
                // returned without any setup.
                eddlVariable.Create();
            }

            return eddlVariable;
        }
    }
}
