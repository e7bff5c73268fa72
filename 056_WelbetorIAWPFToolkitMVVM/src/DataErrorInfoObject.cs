/*
 * Implements IDataErrorInfo over a dictionary from property name to error message. Validate runs a
 * check and then adds or removes the entry for that name. Adding or removing raises
 * PropertyChanged for the name, so bindings query the indexer again. HasError and Errors report
 * the entries currently stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbetor.IA.WPF.Toolkit.MVVM
{
    public class DataErrorInfoObject : ObservableObject, IDataErrorInfo
    {
        public DataErrorInfoObject()
        {
            dataError = String.Empty;
        }

        protected Dictionary<string, string> dataErrors = new Dictionary<string, string>();

        [Browsable(false)]
        public virtual bool HasError
        {
            get
            {
                return dataErrors.Count > 0;
            }
        }

        [Browsable(false)]
        public ICollection<string> Errors
        {
            get
            {
                return dataErrors.Values;
            }
        }

        [Browsable(false)]
        public string Error
        {
            get
            {
                // Returns the empty string set in the constructor, since dataError is never
                // reassigned.
                return dataError;
            }
        }
        string dataError;

        public virtual string this[string columnName]
        {
            get
            {
                if (dataErrors.ContainsKey(columnName))
                {
                    return dataErrors[columnName];
                }

                // A null result tells WPF that the property has no error.
                return null;
            }
        }

        protected bool Validate(string name, Func<bool> validation, string message = default(string))
        {
            var isVaild = validation();

            if (isVaild)
                RemoveDataError(name);
            else
                AddDataError(name, message);

            return isVaild;
        }

        public void AddDataError(string name, string message)
        {
            // A null message stores the property name itself. For example, Validate("Age", () =>
            // age >= 0) with age -1 stores "Age" under the key "Age".
            dataErrors[name] = message == null ? name : message;
            RaisePropertyChanged(name);
        }

        public void RemoveDataError(string name)
        {
            if (dataErrors.ContainsKey(name))
            {
                dataErrors.Remove(name);
                RaisePropertyChanged(name);
            }
        }

        protected void ClearDataErrors()
        {
            // Clears all entries without raising PropertyChanged.
            dataErrors.Clear();
        }
    }
}
