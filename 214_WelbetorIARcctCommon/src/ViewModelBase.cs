/*
 * Base view model that raises PropertyChanged for a named property and carries a Revision string
 * and a FunctionContext for IFunctionContext; both are virtual, so derived models may override
 * them.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using Welbetor.IA.Rcct.Common.Interfaces;

namespace Welbetor.IA.Rcct.Common
{
    public class ViewModelBase : INotifyPropertyChanged, IFunctionContext
    {
        #region INotifyPropertyChanged Implementation

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string name)
        {
            // Copies the delegate first, so a subscriber removed after the null check cannot leave
            // a null handler to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if(handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion

        #region IFunctionContext Implementation
        /// <summary>
        /// The modules Version
        /// </summary>
        public virtual string Revision { get; set; }

        /// <summary>
        /// In Cllaboration with IFunctionContext
        /// </summary>
        public virtual Utilities .FunctionContext FunctionContext { get; set; }

        #endregion
    }
}
