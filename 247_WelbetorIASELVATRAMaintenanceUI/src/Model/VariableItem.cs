using System;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    /// <summary>
    /// Tracks an edited value against its original value, so IsChanged can tell whether a save is
    /// needed.
    /// </summary>
    public class VariableItem<T> where T : IComparable
    {
        #region Members

        #region Value
        private T value;
        /// <summary>
        ///  Specify the current value
        /// </summary>
        public T Value
        {
            get
            {
                return this.value;
            }
            set
            {
                // Before OriginalValue is set, IsChanged is not updated, because there is nothing
                // to compare against.
                if (Initialized)
                {
                    // A null original of a reference type counts as changed unless the value is
                    // null too.
                    isChanged = (OriginalValue == null) ? (value != null) : (OriginalValue.CompareTo(value) != 0);
                }
                this.value = value;
            }
        }
        #endregion

        #region OriginalValue
        /// <summary>
        /// Specify the original value
        /// </summary>
        private T originalValue;

        public T OriginalValue
        {
            get
            {
                return this.originalValue;
            }
            set
            {
                // Setting the original, even to the current value, marks the item initialized and
                // recomputes IsChanged.
                initialized = true;
                originalValue = value;
                isChanged = (OriginalValue == null) ? (Value != null) : (OriginalValue.CompareTo(Value) != 0);
            }
        }
        #endregion

        #region IsChanged
        private bool isChanged;
        /// <summary>
        /// Indicate whether current Value differs from OriginalValue
        /// </summary>
        public bool IsChanged
        {
            get
            {
                return this.isChanged;
            }
        }
        #endregion

        #region Initialized
        private bool initialized = false;

        /// <summary>
        /// Indicate whether the original Value is intialized.
        /// </summary>
        public bool Initialized
        {
            get
            {
                return this.initialized;
            }
        }
        #endregion

        #endregion
    }
}
