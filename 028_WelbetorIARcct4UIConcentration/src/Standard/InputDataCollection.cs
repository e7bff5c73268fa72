/*
 * Keeps a bindable list of data pairs and, when a pair is inserted or begins editing, pushes the
 * collection's shared settings into it: a snapshot of the current pairs, the density unit, the
 * blank flag and the X and Y decimal places. Both the begin-edit and end-edit notifications of
 * every inserted pair are forwarded through the single ItemEndEdit event. Settings changed on the
 * collection reach existing pairs only at their next begin-edit.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.UI.Concentration.Standard
{
    public class InputDataCollection : ObservableCollection<DataPairViewModel>
    {
        private bool mAllowBlank;
        /// <summary>
        /// Both decimal place counts default to four until set.
        /// </summary>
        private int mXValueDecPlaces = 4;
        private int mYValueDecPlaces = 4;

        public InputDataCollection():base()
        {
        }

        /// <summary>
        /// The pair is set up before base.InsertItem adds it, so it is not yet a member and must be
        /// added to its own snapshot explicitly; its edit handlers are attached on each insert.
        /// </summary>
        protected override void InsertItem(int index, DataPairViewModel item)
        {
            InitializeDataPairValues(ref item, true);
            item.EndEditItem += new ItemEndEditEventHandler(TriggerEndEdit);
            item.BeginEditItem += new ItemEndEditEventHandler(TriggerBeginEdit);
            base.InsertItem(index, item);
        }

        public event ItemEndEditEventHandler ItemEndEdit;

        private void TriggerEndEdit(object sender, EventArgs e)
        {
            if(ItemEndEdit != null)
            {
                ItemEndEdit(sender, e);
            }
        }

        private void TriggerBeginEdit(object sender, EventArgs e)
        {
            DataPairViewModel item = sender as DataPairViewModel;
            // Refreshes the pair with the latest list and settings before it is edited, then
            // raises ItemEndEdit as well, so listeners are told of both the start and the end of
            // an edit.
            InitializeDataPairValues(ref item, false);
            if (ItemEndEdit != null)
            {
                ItemEndEdit(sender, e);
            }           
        }

        /// <summary>
        /// Update all point entries with appropriate values regarding CurrentList property
        /// </summary>
        /// <param name="item">Data point whose properties should be updated</param>
        private void InitializeDataPairValues(ref DataPairViewModel item, bool isInsert = false)
        {
            // The snapshot is built from the collection's members at call time.
            System.Collections.Generic.List<DataPairViewModel> currentList = this.ToList();
            if (isInsert)
            {
                currentList.Add(item); //insert item temporarily in order to evaluate properly
            }
            item.CurrentList.AssignNew(currentList);
            item.DensityUnitKey = this.DensityUnit;
            item.AllowBlank = this.AllowBlank;
            item.XValueDecPlaces = this.XValueDecPlaces;
            item.YValueDecPlaces = this.YValueDecPlaces;
        }

        public EnumUnit DensityUnit { get; set; }

        public bool AllowBlank
        {
            get { return mAllowBlank; }
            set { mAllowBlank = value; }
        }
        public int XValueDecPlaces
        {
            get { return mXValueDecPlaces; }
            set { mXValueDecPlaces = value; }
        }
        public int YValueDecPlaces
        {
            get { return mYValueDecPlaces; }
            set { mYValueDecPlaces = value; }
        }
    }

}
