/*
 * Drives the result page, where a table of pressure/volume items is edited. The table opens with a
 * Start item and closes with an End item. Commands sort the table, insert a midpoint, delete an
 * item, rebuild it as equal-interval or zero values, or change how many points it has; each change
 * renumbers the items and calls ShowResult. After a load or an item edit, interior items are
 * flagged when their pressure and volume lie strictly between their neighbours' values. Any
 * unflagged item triggers a warning before Apply. Apply, Back, the resets and count changes all
 * ask the user first through the host message box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using WPF.MVVM.Componets;
using WPF.MVVM.Componets.Commands;
using Welbetor.IA.DRS.UI.Views.Pages;
using Welbetor.IA.DRS.UI.Model;

namespace Welbetor.IA.DRS.UI.ViewModel.Pages
{
    public class CustomResultViewModel : TankResultBaseViewModel
    {
        #region Properties

        private TankCalculateResultItem selectedItem;
        public TankCalculateResultItem SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
                RaisePropertyChanged("SelectedItem");
                // Makes WPF re-evaluate the CanExecute checks of Insert and Delete, which both
                // depend on the selection.
                CommandManager.InvalidateRequerySuggested();
            }
        }

        #endregion Properties

        #region Initialization
        public CustomResultViewModel()
        {
            Step = Resources.Strings.Page_CalculationResult;
            Buttons = CustomActionsEnum.Back | CustomActionsEnum.Apply;
        }
        
        public override void OnActivePage()
        {
            base.OnActivePage();
            // The chart is cleared before UpdateData, so the new data is not drawn over the old
            // chart.
            ClearChart();
            UpdateData();
        }

        protected override string DefaultCSVFileName
        {
            get
            {
                // The name ends in a 14-digit local timestamp from year down to second, so exports
                // made in different seconds get different names.
                return string.Format("{0}_{1}.csv",
                    Resources.Strings.CustomConfig_CSV_DefaultName,
                    DateTime.Now.ToString("yyyyMMddHHmmss"));
            }
        }

        #endregion Initialization

        #region Commands

        #region SortDataCommand
        private RelayCommand sortDataCommand;
        public ICommand SortDataCommand
        {
            get
            {
                return sortDataCommand
                    ?? (sortDataCommand = new RelayCommand(
                                p => OnResortData(p),
                                p => OnCanResortData()));
            }
        }

        private bool OnCanResortData()
        {
            // Sorting is disabled while any item, or its pressure or volume, reports an error.
            return !ResultsHasError();
        }

        private void OnResortData(object p)
        {
            // The work is queued to run later on the UI dispatcher. It sorts a copy of the items,
            // then clears and refills the same ResultItems collection, so bindings keep the same
            // instance.
            FunctionContext.Dispatcher.BeginInvoke(new Action(() =>
            {
                List<TankCalculateResultItem> items = SortingCalcResultList(ResultItems.ToList());
                ResultItems.Clear();
                foreach (TankCalculateResultItem item in items)
                {
                    ResultItems.Add(item);
                }
                RefreshItemIndexNo();
                ShowResult();
                // ResetNumOfPoints and CheckXValuesOrder run after the refill, so they see the new
                // order.
                ResetNumOfPoints();
                CheckXValuesOrder();
            }));
        }

        /// <summary>
        /// Sorts the given list in place and returns that same list. Start items come first and End
        /// items last. Everything else is ordered by ascending pressure, with ties ordered by
        /// ascending volume. Example: two Normal items with pressures 5 and 3 compare as 1, so the
        /// item with 3 comes first. Equal pressures with volumes 100 and 200 fall through to -1, so
        /// the item with 100 comes first.
        /// </summary>
        private List<TankCalculateResultItem> SortingCalcResultList(List<TankCalculateResultItem> items)
        {
            items.Sort(delegate(TankCalculateResultItem x, TankCalculateResultItem y)
            {
                if (x.PointType == ResultPointType.Start && y.PointType != ResultPointType.Start)
                {
                    return -1;
                }
                if (x.PointType == ResultPointType.End && y.PointType != ResultPointType.End)
                {
                    return 1;
                }
                if (y.PointType == ResultPointType.Start && x.PointType != ResultPointType.Start)
                {
                    return 1;
                }
                if (y.PointType == ResultPointType.End && x.PointType != ResultPointType.End)
                {
                    return -1;
                }
                // Two Start items or two End items also reach this point and are ordered by
                // pressure like any other pair.
                if (x.Pressure.ResultValue > y.Pressure.ResultValue)
                {
                    return 1;
                }
                if (x.Pressure.ResultValue == y.Pressure.ResultValue)
                {
                    if (x.Volume.ResultValue > y.Volume.ResultValue)
                    {
                        return 1;
                    }
                    else if (x.Volume.ResultValue == y.Volume.ResultValue)
                    {
                        return 0;
                    }
                }
                return -1;
            });
            return items;
        }

        protected override void UpdateData()
        {
            base.UpdateData();
            // Runs after the base load, so the flags are computed on the new items.
            CheckCalcResultIsIncreasedValue();
        }
        
        protected override void OnCalcResultItemRefresh(TankCalculateResultItem sender)
        {
            // The flags are updated before the base refresh handler runs.
            CheckCalcResultIsIncreasedValue(sender);
            base.OnCalcResultItemRefresh(sender);
        }

        public override void OnApplied(bool result)
        {
            if (result)
            {
                // The modified marks are cleared only after a successful apply. ResultsHasModified
                // then returns false, so Back no longer asks for confirmation.
                ResetResultItemsState();
            }
        }

        private void ResetResultItemsState()
        {
            foreach (TankCalculateResultItem item in ResultItems)
            {
                item.Pressure.ResetModifiedState();
                item.Volume.ResetModifiedState();
            }
        }

        /// <summary>
        /// Works on a sorted copy, so the displayed order is not changed. Only interior items are
        /// examined; the first and last items of the sorted list are never touched. Example:
        /// pressures 0, 10, 10, 20 give the item at position 1 no flag, because 10 is not below its
        /// next neighbour's 10. With a sender, a flag is only cleared on the sender itself, while
        /// flags on other items can still be set to true.
        /// </summary>
        private void CheckCalcResultIsIncreasedValue(TankCalculateResultItem sender = null)
        {
            List<TankCalculateResultItem> items = new List<TankCalculateResultItem>();
            items.AddRange(ResultItems);
            items = SortingCalcResultList(items);

            int count = items.Count;
            // With two items or fewer there are no interior items, so only the order check runs.
            if (count > 2)
            {
                for (int i = 1; i < (count - 1); ++i)
                {
                    if (items[i].Pressure.ResultValue > items[i - 1].Pressure.ResultValue
                        && items[i].Pressure.ResultValue < items[i + 1].Pressure.ResultValue)
                    {
                        items[i].Pressure.IsIncreasedValue = true;
                    }
                    else
                    {
                        if (sender == null || items[i] == sender)
                        {
                            items[i].Pressure.IsIncreasedValue = false;
                        }
                    }
                    
                    if (items[i].Volume.ResultValue > items[i - 1].Volume.ResultValue
                        && items[i].Volume.ResultValue < items[i + 1].Volume.ResultValue)
                    {
                        items[i].Volume.IsIncreasedValue = true;
                    }
                    else
                    {
                        if (sender == null || items[i] == sender)
                        {
                            items[i].Volume.IsIncreasedValue = false;
                        }
                    }
                    
                }
            }
            CheckXValuesOrder();
        }

        /// <summary>
        /// Unlike the flag check, this reads the items in displayed order and uses non-strict
        /// comparisons on pressure only. Example: pressures 0, 5, 3, 10 give false, because 5 is
        /// above its next neighbour 3. With two items or fewer, IsXValueOrdered keeps its previous
        /// value.
        /// </summary>
        private void CheckXValuesOrder()
        {
            List<TankCalculateResultItem> items = new List<TankCalculateResultItem>();
            items.AddRange(ResultItems);
            int count = items.Count;
            if (count > 2)
            {
                bool isOrder = true;
                for (int i = 1; i < (count - 1); ++i)
                {
                    if (items[i].Pressure.ResultValue < items[i - 1].Pressure.ResultValue
                        || items[i].Pressure.ResultValue > items[i + 1].Pressure.ResultValue)
                    {
                        isOrder = false;
                    }
                }
                IsXValueOrdered = isOrder;
            }
        }

        private bool isXValueOrdered = false;
        public bool IsXValueOrdered
        {
            get { return isXValueOrdered; }
            set
            {
                isXValueOrdered = value;
                RaisePropertyChanged("IsXValueOrdered");
            }
        }
        #endregion SortDataCommand
        
        #region EqualIntervalCommand
        private RelayCommand equalIntervalCommand;
        public ICommand EqualIntervalCommand
        {
            get
            {
                return equalIntervalCommand
                    ?? (equalIntervalCommand = new RelayCommand(
                                p => OnEqualInterval(p),
                                p => !HasError));
            }
        }

        private void OnEqualInterval(object parameter)
        {
            // The work runs through the delegate's BeginInvoke, so the command handler returns
            // before the confirmation dialog closes. The table is replaced entirely, using the
            // current NumOfPoints.
            new Action(() =>
            {
                if (ConfirmReset())
                {
                    UIParameters.TankResults = UIParameters.CreateEqualIntervalResult(this.NumOfPoints);
                    UpdateData();
                }
            }).BeginInvoke(null, null);
        }
        #endregion EqualIntervalCommand

        #region ZeroResetCommand
        private RelayCommand zeroResetCommand;
        public ICommand ZeroResetCommand
        {
            get
            {
                return zeroResetCommand
                    ?? (zeroResetCommand = new RelayCommand(
                                p => OnZeroReset(p),
                                p => !HasError));
            }
        }

        private void OnZeroReset(object p)
        {
            new Action(() =>
            {
                if (ConfirmReset())
                {
                    UIParameters.TankResults = UIParameters.CreateZeroResult(this.NumOfPoints);
                    UpdateData();
                }
            }).BeginInvoke(null, null);
        }
        #endregion ZeroResetCommand

        #region Common

        private bool ConfirmReset()
        {
            // Returns false without asking when there is an input error or no host frame to show
            // the dialog.
            if (!HasError && FunctionContext != null && FunctionContext.UIFrame != null)
            {
                MessageBoxResult result = FunctionContext.UIFrame.ShowMessageBox(
                    Welbetor.IA.DRS.UI.Resources.Strings.Messgae_RecreateDataPoints,
                    Welbetor.IA.DRS.UI.Resources.Strings.Label_UserDefined,
                    MessageBoxButton.YesNo, MessageBoxImage.Question);

                if (result == MessageBoxResult.Yes)
                {
                    return true;
                }
            }
            return false;
        }

        private bool ResultsHasError()
        {
            // These FirstOrDefault checks are true when at least one item matches the condition.
            TankCalculateResultItem errorItem =
                ResultItems.FirstOrDefault(
                    item =>
                        item.HasError
                        || item.Pressure.HasError 
                        || item.Volume.HasError);
            return errorItem == null ? false : true;
        }

        private bool ResultsHasModified()
        {
            TankCalculateResultItem errorItem =
                ResultItems.FirstOrDefault(
                    item =>
                        item.Pressure.IsModified
                        || item.Volume.IsModified);
            return errorItem == null ? false : true;
        }

        /// <summary>
        /// This covers every item, including those at the ends of the list, and fails when either
        /// of an item's two flags is false.
        /// </summary>
        private bool ResultsHasNotSimplyIncreasedValue()
        {
            TankCalculateResultItem errorItem =
                ResultItems.FirstOrDefault(
                    item =>
                        !item.Pressure.IsIncreasedValue
                        || !item.Volume.IsIncreasedValue);
            return errorItem == null ? false : true;
        }

        private bool HasErrorSetting()
        {
            if (HasError)
            {
                return true;
            }
            if (ResultsHasError())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs synchronously on the dispatcher. Only Normal items get a number, which is their
        /// position in ResultItems. With a Start item at position 0, the first Normal item is
        /// numbered "1".
        /// </summary>
        private void RefreshItemIndexNo()
        {
            if (FunctionContext != null && FunctionContext.Dispatcher != null)
            {
                FunctionContext.Dispatcher.Invoke(new Action(() =>
                    {
                        foreach (TankCalculateResultItem item in ResultItems)
                        {
                            if (item.PointType == ResultPointType.Normal)
                            {
                                item.IndexNo = ResultItems.IndexOf(item).ToString();
                            }
                        }
                    })
                );
            }
        }
        #endregion Common

        #region InsertCommand
        private RelayCommand insertCommand;
        public ICommand InsertCommand
        {
            get
            {
                return insertCommand
                    ?? (insertCommand = new RelayCommand(
                                p => OnInsert(p),
                                p => OnCanInsert(p)));
            }
        }

        private bool OnCanInsert(object param)
        {
            // Insert requires a selection that is not the Start item, and the count must stay
            // below MaxNumOfPoints.
            bool canExecute = SelectedItem != null;
            if (canExecute)
            {
                canExecute = SelectedItem.PointType != ResultPointType.Start;
            }
            if (canExecute)
            {
                canExecute = (ResultCount < UIParameters.MaxNumOfPoints);
            }
            return canExecute;
        }

        private void OnInsert(object param)
        {
            // The new item goes before the selected one, halfway between the selected item and the
            // item before it. Example: a previous item with pressure 10 and volume 100, and a
            // selected item with 20 and 300, give a new item with 15 and 200.
            int index = ResultItems.IndexOf(SelectedItem);
            TankCalculateResultItem item = CreateMiddleItem(
                ResultItems.ElementAt(index),
                ResultItems.ElementAt(index - 1));
            ResultItems.Insert(index, item);
            SelectedItem = item;
            NumOfPoints = ResultCount;
            RefreshItemIndexNo();
            ShowResult();
        }

        private TankCalculateResultItem CreateMiddleItem(TankCalculateResultItem item1, TankCalculateResultItem item2)
        {
            double pressure = (item1.Pressure.ResultValue + item2.Pressure.ResultValue) / 2;
            double volume = (item1.Volume.ResultValue + item2.Volume.ResultValue) / 2;

            return CreateItem(string.Empty, pressure, volume, ResultPointType.Normal, true, true, false);
        }

        #endregion InsertCommand

        #region DeleteCommand

        private RelayCommand deleteCommand;
        public ICommand DeleteCommand
        {
            get
            {
                return deleteCommand
                    ?? (deleteCommand = new RelayCommand(
                                p => OnDelete(p),
                                p => OnCanDelete(p)));
            }
        }

        private bool OnCanDelete(object param)
        {
            // Start and End items can never be deleted. More than three items must exist, so the
            // Start, one Normal item and the End always remain.
            bool canExecute = SelectedItem != null;
            if (canExecute)
            {
                canExecute = SelectedItem.PointType != ResultPointType.Start && SelectedItem.PointType != ResultPointType.End;
            }
            if (canExecute)
            {
                canExecute = ResultItems.Count > 3;
            }
            return canExecute;
        }

        private void OnDelete(object param)
        {
            int index = ResultItems.IndexOf(SelectedItem);
            ResultItems.RemoveAt(index);
            // After removal, the item that followed the deleted one moves into its index and
            // becomes the selection.
            SelectedItem = ResultItems.ElementAt(index);
            NumOfPoints = ResultCount;
            RefreshItemIndexNo();
            ShowResult();
        }

        #endregion DeleteCommand

        public override string NumOfPointsInput
        {
            get { return numOfPointsInput; }
            set
            {
                numOfPointsInput = value;
                RaisePropertyChanged("NumOfPointsInput");
                // If parsing fails, TryParse overwrites n with 0, so its starting value only
                // matters when parsing succeeds.
                int n = NumOfPoints;
                if (!int.TryParse(value, out n))
                {
                    AddDataError("NumOfPointsInput", Welbetor.IA.DRS.UI.Resources.Strings.ErrorMsg_InputIntValue);
                }
                else if (n <= 0 || n > UIParameters.MaxNumOfPoints)
                {
                    AddDataError("NumOfPointsInput", string.Format(
                        Welbetor.IA.DRS.UI.Resources.Strings.ErrorMsg_RangeOfNumOfPoints, 1, UIParameters.MaxNumOfPoints));
                }
                else
                {
                    RemoveDataError("NumOfPointsInput");
                    // A valid value equal to the current count does nothing further.
                    if (n != NumOfPoints)
                    {
                        new Action(() =>
                        {
                            if (ConfirmAddRemoveItem(n))
                            {
                                // The backing field is set directly, then the items are rebuilt on
                                // the dispatcher. If the user declines, the count is restored
                                // instead.
                                this.numOfPoints = n;
                                FunctionContext.Dispatcher.Invoke(new Action(() =>
                                    {
                                        OnAddRemoveResultItems();
                                    }));
                                RaisePropertyChanged("IsNumOfPointsModified");
                            }
                            else
                            {
                                ResetNumOfPoints();
                            }
                        }).BeginInvoke(null, null);
                    }
                }
            }
        }

        private bool ConfirmAddRemoveItem(int n)
        {
            // Runs before numOfPoints changes, so comparing with NumOfPoints tells whether the new
            // value removes items or adds them.
            string message = NumOfPoints > n
                ? Welbetor.IA.DRS.UI.Resources.Strings.Message_ConfirmToRemoveCalcResultItems
                : Welbetor.IA.DRS.UI.Resources.Strings.Message_ConfirmToAddCalcResultItems;
            return FunctionContext.UIFrame.ShowMessageBox(message,
                Welbetor.IA.DRS.UI.Resources.Strings.Caption_TankParameterSetting,
                MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }

        private void OnAddRemoveResultItems()
        {
            // The target count is NumOfPoints plus the Start and End items. len begins at the
            // index just before the last item, so the last item always stays last. Removing
            // example: 7 items and NumOfPoints 3 give a target of 5; indexes 5 and then 4 are
            // removed. Adding example: 4 items and NumOfPoints 4 give a target of 6; new items go
            // in at indexes 3 and then 4, pushing the last item to the end.
            int realNum = (NumOfPoints + 2);
            int len = ResultItems.Count - 2;

            if (ResultItems.Count > realNum)
            {
                while (ResultItems.Count > realNum)
                {
                    ResultItems.RemoveAt(len--);
                }
            }
            else
            {
                while (ResultItems.Count < realNum)
                {
                    TankCalculateResultItem item = this.CreateItem(String.Empty,
                                                    0, //Pressure
                                                    0, //Volume
                                                    ResultPointType.Normal,
                                                    true, true, false);
                    // New points start with pressure and volume 0 and are marked as not
                    // increasing.
                    item.Pressure.IsIncreasedValue = false;
                    item.Volume.IsIncreasedValue = false;
                    ResultItems.Insert(++len, item);
                }
            }
            RefreshItemIndexNo();
        }

        public override void InvokeStandardAction(YStandardActionId actionId)
        {
            if (actionId == YStandardActionId.Apply)
            {
                // Apply is skipped while there is any error. If some item is not marked as
                // increasing, it also needs the user's Yes to the warning.
                if (!HasErrorSetting() && ConformToContinue())
                {
                    OnApply();
                }
            }
            else
            {
                base.InvokeStandardAction(actionId);
            }
        }

        private bool ConformToContinue()
        {
            if (ResultsHasNotSimplyIncreasedValue())
            {
                MessageBoxResult result = FunctionContext.UIFrame.ShowMessageBox(
                    Welbetor.IA.DRS.UI.Resources.Strings.Message_ConfirmToContinueWithNotSimplyIncreasedValue,
                    Welbetor.IA.DRS.UI.Resources.Strings.Caption_TankParameterSetting,
                    MessageBoxButton.YesNo, MessageBoxImage.Question);
                return result == MessageBoxResult.Yes;
            }
            return true;
        }

        public override void InvokeCustomAction(int actionId)
        {
            switch (actionId)
            {
                case (int)CustomActionsEnum.Export:
                    // Export is ignored while any item has an error; Import is always passed on.
                    if (!ResultsHasError())
                    {
                        OnExport();
                    }
                    break;
                case (int)CustomActionsEnum.Import:
                    OnImport();
                    break;
                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        public override void OnBack(Action<int> callBack)
        {
            bool isSelectOK = true;
            // The user is asked only when some pressure or volume has been modified. Declining
            // leaves the page open, because callBack is not called.
            if (ResultsHasModified())
            {
                string informMessage = Welbetor.IA.DRS.UI.Resources.Strings.Message_ConfirmToQuitEditedTankResultDatas ;
                isSelectOK = (FunctionContext.UIFrame.ShowMessageBox(informMessage,
                    Welbetor.IA.DRS.UI.Resources.Strings.Caption_TankParameterSetting,
                    MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes);
            }
            if (isSelectOK)
            {
                callBack(0);
            }
        }

        protected override bool OnCanExportCSV(object p)
        {
            // CSV export also requires the item count to match NumOfPoints plus the Start and End
            // items, i.e. a pending count change has been fully applied.
            return (base.OnCanExportCSV(p)
                && !ResultsHasError()
                && NumOfPoints + 2 == ResultItems.Count);
        }

        public override IEnumerable<YApplicationSpecificActionItem> CustomActions
        {
            get
            {
                // Custom actions specific function page
                List<YApplicationSpecificActionItem> items = new List<YApplicationSpecificActionItem>()
                {
                    new YApplicationSpecificActionItem((int)CustomActionsEnum.Back, Resources.Strings.Button_Label_Back, Resources.Strings.Button_Label_Back, ActionEnabled),
                    new YApplicationSpecificActionItem((int)CustomActionsEnum.Calculate, Resources.Strings.Button_Label_Calculate, Resources.Strings.Button_Label_Calculate, false)
                };
                return items;
            }
        }

        public override IEnumerable<YStandardActionItem> StandardActions
        {
            get
            {
                List<YStandardActionItem> items = new List<YStandardActionItem>()
                {
                    new YStandardActionItem(YStandardActionId.Apply, Resources.Strings.Button_Label_Apply, ActionEnabled)
                };
                return items;
            }
        }
        #region ImportCSVCommand
        private RelayCommand importCSVCommand;
        public ICommand ImportCSVCommand
        {
            get
            {
                return importCSVCommand
                    ?? (importCSVCommand = new RelayCommand(
                                p => OnImportCSV(p),
                                p => OnCanImportCSV(p)));
            }
        }

        protected virtual bool OnCanImportCSV(object p)
        {
            return true;
        }

        private void OnImportCSV(object p)
        {
            // Goes through InvokeCustomAction, so the CSV button and the Import action share one
            // path.
            InvokeCustomAction((int)CustomActionsEnum.Import);
        }
        #endregion ImportCSVCommand
        #endregion Commands
    }
}
