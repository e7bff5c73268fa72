/*
 * Event arguments announcing a changed set of function actions, split into standard items and
 * application-specific items. Both lists are fixed at construction and serialized through their
 * private fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    [DataContract]
    public class FunctionActionsChangedEventArgs : EventArgs
    {
        [DataMember]
        private IEnumerable<StandardActionItem> standardActionItems;

        [DataMember]
        private IEnumerable<ApplicationSpecificActionItem> applicationSpecificActionItems;

        public IEnumerable<StandardActionItem> StandardActionItems
        {
            get { return this.standardActionItems; }

        }

        public IEnumerable<ApplicationSpecificActionItem> ApplicationSpecificActionItems
        {
            get { return this.applicationSpecificActionItems; }

        }

        
        /// <summary>
        /// Only the standard list is mandatory. A null application-specific list is stored as
        /// given, so readers of ApplicationSpecificActionItems must handle null.
        /// </summary>
        public FunctionActionsChangedEventArgs(IEnumerable<StandardActionItem> standardActionItems, IEnumerable<ApplicationSpecificActionItem> applicationSpecificActionItems)
        {
            if (standardActionItems == null)
            {
                throw new ArgumentNullException("standardActionItems");
            }

            this.standardActionItems = standardActionItems;
            this.applicationSpecificActionItems = applicationSpecificActionItems;
        }
    }
}
