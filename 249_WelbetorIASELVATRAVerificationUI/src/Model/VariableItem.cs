/*
 * Holds a value alongside its original value and tracks whether the current value differs from
 * that original.
 */
using System;

namespace Welbetor.IA.SELVATRA.Verification.UI.Model
{
    /// <summary>
    /// design for the data and UI switch
    /// </summary>
    public class VariableItem<T> where T : IComparable
    {
        #region Property
        private T value;
        public T Value
        {
            get { return this.value; }
            set
            {
                // IsChanged is recomputed only after OriginalValue has been assigned. Example:
                // with OriginalValue 5, setting Value to 7 gives true and setting it to 5 gives
                // false. A null original counts as changed once a non-null value is set.
                if (this.Initialized)
                {
                    this.isChanged = (this.OriginalValue == null) ? (value != null) : (this.OriginalValue.CompareTo(value) != 0);
                }

                this.value = value;
            }
        }

        private T originalValue;
        public T OriginalValue
        {
            get { return this.originalValue; }
            set
            {
                // This marks the item initialised but does not recompute IsChanged against the
                // current Value.
                this.initialized = true;
                this.originalValue = value;
            }
        }

        private bool isChanged;
        public bool IsChanged
        {
            get { return this.isChanged; }
        }

        private bool initialized;
        public bool Initialized
        {
            get { return this.initialized; }
        }

        #endregion
    }
}
