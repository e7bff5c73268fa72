/*
 * Holds the formatted text output of a service run for binding. Update builds the text from the
 * output format with a display-line factory over the same ServiceOutput.
 */
using Welbetor.IA.WPF.Toolkit.MVVM;

using Welbetor.IA.AdvanceFunction.UI.DataTypes;

using Welbetor.IA.DPharpTI.Service.UI.Model;
using Welbetor.IA.DPharpTI.Service.UI.Utility;
using Welbetor.IA.DPharpTI.Service.UI.Views;
using RES = Welbetor.IA.DPharpTI.Service.Resources.Resources;


namespace Welbetor.IA.DPharpTI.Service.UI.ViewModel
{
    /// <summary>
    /// Logging View Model
    /// </summary>
    public class ServiceOutputViewModel : ObservableObject
    {

        private string outputMessage;

        public string OutputMessage
        {
            get { return this.outputMessage; }
            set { this.outputMessage = value; RaisePropertyChanged("OutputMessage"); }
        }


        /// <summary>
        /// Rebuilds the whole text on every call and raises the OutputMessage notice through the
        /// setter.
        /// </summary>
        public void Update(ServiceOutput serviceOutput)
        {
            ServiceOutputCreater outputCreater = new ServiceOutputCreater(serviceOutput.Variables.OutputFormat, new OutputLineDisplayFactory(serviceOutput));
            this.OutputMessage = outputCreater.CreateOutput();
        }

    }




}
