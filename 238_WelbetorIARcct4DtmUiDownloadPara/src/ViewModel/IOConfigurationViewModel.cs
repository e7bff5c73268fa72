using System;
using System.Collections.Generic;
using System.Windows;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction;

namespace Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.ViewModel
{
    /// <summary>
    /// ViewModel for IOConfigurationView
    /// </summary>
    public class IOConfigurationViewModel : DownloadParametersViewModelBase
    {
        /// <summary>
        /// constructor of IOConfigurationViewModel
        /// </summary>
        /// <param name="userInterfaceFunction"></param>
        /// <param name="invokeId"></param>
        public IOConfigurationViewModel(IUserInterfaceFunctionComponent userInterfaceFunction, Guid invokeId) 
            :base(userInterfaceFunction, invokeId)
        {
            // If the generator constructor throws, the exception is swallowed and selectGenerator
            // stays null. The AnalogOutput getters dereference it when they are read.
            try
            {
                selectGenerator = new OutputSelectGenerator();
            }
            catch
            {
            }
        }

        private OutputSelectGenerator selectGenerator;

        /// <summary>
        /// Gets the value of OutputSelect Types.
        /// This type is useful for generating Analog Output1 and Analog Output2.
        /// </summary>
        public List<OutputSelectTypes> OutputSelectTypes { get; set; }

        /// <summary>
        /// ItemsSource for Analog Output1
        /// </summary>
        private ObservableCollection<OutputType> analogOutput1 = new ObservableCollection<OutputType>();
        /// <summary>
        /// Each read builds a new collection from OutputSelectTypes, so the list follows the
        /// current selection types. A collection given to the setter is replaced on the next read,
        /// and bound controls receive a fresh instance each time.
        /// </summary>
        public ObservableCollection<OutputType> AnalogOutput1
        {
            get
            {
                return analogOutput1 = new ObservableCollection<OutputType>(this.selectGenerator.GenerateAnalogOutput1Types(OutputSelectTypes));
            }

            set
            {
                analogOutput1 = value;
                OnPropertyChanged("AnalogOutput1");
            }
        }

        /// <summary>
        /// ItemsSource for Analog Output2
        /// </summary>
        private ObservableCollection<OutputType> analogOutput2 = new ObservableCollection<OutputType>();
        /// <summary>
        /// This works the same way as AnalogOutput1, but uses GenerateAnalogOutput2Types.
        /// </summary>
        public ObservableCollection<OutputType> AnalogOutput2
        {
            get
            {
                return analogOutput2 = new ObservableCollection<OutputType>(selectGenerator.GenerateAnalogOutput2Types(OutputSelectTypes));
            }
            set
            {
                analogOutput2 = value;
                OnPropertyChanged("AnalogOutput2");
            }
        }

        /// <summary>
        /// selected item in Analog Output1
        /// </summary>
        private OutputType selectedAnalogOutput1Type= new OutputType();
        /// <summary>
        /// The selection starts as an empty OutputType rather than null, so bindings have an object
        /// before the user makes a choice.
        /// </summary>
        public OutputType SelectedAnalogOutput1Type
        {
            get
            {
                return selectedAnalogOutput1Type;
            }
            set
            {
                selectedAnalogOutput1Type = value;
                OnPropertyChanged("SelectedAnalogOutput1Type");
            }
        }

        /// <summary>
        /// selected item in Analog Output2
        /// </summary>
        private OutputType selectedAnalogOutput2Type=new OutputType();
        /// <summary>
        /// As with output 1, the selection starts as an empty OutputType instead of null.
        /// </summary>
        public OutputType SelectedAnalogOutput2Type
        {
            get
            {
                return selectedAnalogOutput2Type;
            }
            set
            {
                selectedAnalogOutput2Type = value;
                OnPropertyChanged("SelectedAnalogOutput2Type");
            }
        }

        #region IO Configuration members

        /// <summary>
        /// used to load / save to device
        /// </summary>
        public RcctConfigParametersInfo AO1_Select { get; set; }
        /// <summary>
        /// used to load / save to device
        /// </summary>
        public RcctConfigParametersInfo AO2_Select { get; set; }
        /// <summary>
        /// used to load / save to device
        /// </summary>
        public RcctConfigParametersInfo Pulse_Output_1 { get; set; }
        /// <summary>
        /// used to load / save to device
        /// </summary>
        public RcctConfigParametersInfo Freq_Output_1 { get; set; }
        /// <summary>
        /// used to load /save to device
        /// </summary>
        public RcctConfigParametersInfo Double_Pulse { get; set; }
        /// <summary>
        /// used to load /save to device
        /// </summary>
        public RcctConfigParametersInfo Status_Output_1 { get; set; }
        /// <summary>
        /// used to load /save to device
        /// </summary>
        public RcctConfigParametersInfo Pulse_Output_2 { get; set; }
        /// <summary>
        /// used to load /save to device
        /// </summary>
        public RcctConfigParametersInfo Freq_Output_2 { get; set; }
        /// <summary>
        /// used to load/ save to device
        /// </summary>
        public RcctConfigParametersInfo Status_Output_2 { get; set; }
        /// <summary>
        /// used to load /save to device
        /// </summary>
        public RcctConfigParametersInfo Status_Output_3 { get; set; }
        /// <summary>
        /// used to load /save to device
        /// </summary>
        public RcctConfigParametersInfo Analog_Input { get; set; }
        /// <summary>
        /// used to load /save to device
        /// </summary>
        public RcctConfigParametersInfo Status_Input { get; set; }

        #endregion
    }
}
