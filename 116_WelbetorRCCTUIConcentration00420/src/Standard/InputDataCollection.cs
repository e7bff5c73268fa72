namespace Welbetor.RCCT.UI.Concentration_004204.Standard
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Welbetor.RCCT.Common;

    /// <summary>
    /// Class for Input Data Collection
    /// </summary>
    public class InputDataCollection : ObservableCollection<DataPairViewModel>
    {
        #region "Constructor"

        /// <summary>
        /// Initializes a new instance of the <see cref="InputDataCollection"/> class.
        /// </summary>
        public InputDataCollection()
        {
        }
        #endregion

        #region "Methods"

        /// <summary>
        /// Override the Insert item behavior 
        /// </summary>
        /// <param name="index">index to insert</param>
        /// <param name="item">Data Pair to insert</param>
        protected override void InsertItem(int index, DataPairViewModel item)
        {
            // Every row gets the collection's unit, decimal limits and a list that includes
            // itself, so the row can validate against its siblings. That list is a copy and does
            // not track later inserts.
            this.InitializeDataPairValues(ref item, true);
            // Handlers are attached on insert but never detached on removal, so removed rows still
            // raise ItemEndEdit on this collection.
            item.EndEditItem += new ItemEndEditEventHandler(this.TriggerEndEdit);
            item.BeginEditItem += new ItemEndEditEventHandler(this.TriggerBeginEdit);
            base.InsertItem(index, item);
        }

        /// <summary>
        /// Trigger the End Edit event
        /// </summary>
        /// <param name="sender">Sender Object</param>
        private void TriggerEndEdit(System.ComponentModel.IEditableObject sender)
        {
            if (this.ItemEndEdit != null)
            {
                ItemEndEdit(sender);
            }
        }

        /// <summary>
        /// Trigger the Begin Edit event
        /// </summary>
        /// <param name="sender">Sender Object</param>
        private void TriggerBeginEdit(System.ComponentModel.IEditableObject sender)
        {
            DataPairViewModel temp = sender as DataPairViewModel;
            // Before each edit, the row's settings and sibling list are refreshed from the
            // collection's current state. The row is already in the collection, so it is not added
            // again.
            this.InitializeDataPairValues(ref temp, false);
            if (this.ItemEndEdit != null)
            {
                // Begin-edit is deliberately raised through ItemEndEdit, so subscribers cannot
                // tell it apart from an end-edit.
                ItemEndEdit(sender);
            }
        }

        /// <summary>
        /// Initialize the Data Pair Values
        /// </summary>
        /// <param name="item">Data Pair</param>
        /// <param name="isInsert">Action is Insert?</param>
        private void InitializeDataPairValues(ref DataPairViewModel item, bool isInsert = false)
        {
            List<DataPairViewModel> temp = this.ToList<DataPairViewModel>();
            if (isInsert)
            {
                temp.Add(item);
            }

            item.CurrentList = temp;
            item.DensityUnit = this.DensityUnit;
            item.AllowBlank = this.AllowBlank;
            item.XValueDecPlaces = this.XValueDecPlaces;
            item.YValueDecPlaces = this.YValueDecPlaces;
        }
        #endregion

        #region "Properties / Event"

        /// <summary>
        /// Event for DataPair End Edit Action
        /// </summary>
        public event ItemEndEditEventHandler ItemEndEdit;

        /// <summary>
        /// Gets or sets DensityUnit
        /// </summary>
        public EnumUnit DensityUnit { get; set; }
        
        private bool mAllowBlank;

        /// <summary>
        /// Gets or sets a value indicating whether AllowBlank
        /// </summary>
        public bool AllowBlank
        {
            get { return mAllowBlank; }
            set 
            { 
                mAllowBlank = value; 
            }
        }

        private int mXValueDecPlaces = Constants.DECIMAL_PLACES5;

        /// <summary>
        /// Gets or sets XValueDecPlaces
        /// </summary>
        public int XValueDecPlaces
        {
            get { return mXValueDecPlaces; }
            set { mXValueDecPlaces = value; }
        }

        /// <summary>
        /// The default is five places. DensityTableViewModel overrides it to ten.
        /// </summary>
        private int mYValueDecPlaces = Constants.DECIMAL_PLACES5;

        /// <summary>
        /// Gets or sets YValueDecPlaces
        /// </summary>
        public int YValueDecPlaces
        {
            get { return mYValueDecPlaces; }
            set { mYValueDecPlaces = value; }
        }
        #endregion
    }
}
