using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Welbetor.IA.Rcct.Common
{
    /// <summary>
    /// This class provides the methods for Data types.
    /// </summary>
    public static class StaticHelper
    {
        /// <summary>
        /// Assigns the new values to the list if null ;otherwise the existing object is updated.
        /// </summary>
        /// <typeparam name="T">Generic type paramter</typeparam>
        /// <param name="listValue">List <typeparamref name="T"/></param>
        /// <param name="newListValue">New List values.</param>
        public static void AssignNew<T>(this List<T> listValue, List<T> newListValue)
        {
            if (listValue == null)
            {
                listValue = new List<T>();
            }

            // The target is cleared and refilled rather than replaced, so anything bound to this
            // same instance sees the new content.
            listValue.Clear();
            if (newListValue != null)
            {
                listValue.AddRange(newListValue);
            }
        }

        /// <summary>
        /// Assigns the new values to the observablecollection if null ;otherwise the existing object is updated.
        /// </summary>
        /// <typeparam name="T">Generic type parameter </typeparam>
        /// <param name="collectionValue">Observable Collection</param>
        /// <param name="newCollectionValue">New collection value</param>
        public static void AssignNew<T>(this ObservableCollection<T> collectionValue, ObservableCollection<T> newCollectionValue)
        {
            if (collectionValue == null)
            {
                collectionValue = new ObservableCollection<T>();
            }
            collectionValue.Clear();
            if (newCollectionValue != null)
            {
                // Items are added one at a time, so each Add raises its own change notification.
                foreach (T item in newCollectionValue)
                {
                    collectionValue.Add(item);
                }
            }
        }
    }
}
