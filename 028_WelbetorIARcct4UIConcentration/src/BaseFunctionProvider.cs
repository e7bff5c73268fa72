/*
 * Supplies a host with two lists of actions and passes invoked actions on to a subclass. Both
 * lists are built the first time they are read and then cached in private fields, so later reads
 * return the same item objects. A subclass can change those cached items, for example their
 * Enabled state, and the host sees the change on its next read. The two Invoke methods only
 * forward to abstract hooks, so all action handling lives in the subclass.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.Interfaces;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct4.UI.Concentration.Properties;
using Welbetor.IA.Rcct.Common.DataTypes.Actions;

namespace Welbetor.IA.Rcct4.UI.Concentration
{
    public abstract class BaseFunctionProvider : IFunctionProvider
    {
        #region 属性
        /// <summary>
        /// The ids are 1, 2, 3, 5, 6 and 7, in that order. StandardFunctionProvider reads this list
        /// by position, so reordering or inserting an item changes which view model flag drives
        /// which action.
        /// </summary>
        public IEnumerable<RcctApplicationSpecificActionItem> CustomActions
        {
            get
            {
                if (customActions == null)
                {
                    // The list is created only while the field is null, so it is built once per
                    // provider.
                    customActions = new List<RcctApplicationSpecificActionItem>()
                    {
                        new RcctApplicationSpecificActionItem(1, Properties.Resources.Back, Properties.Resources.Back, false),
                        new RcctApplicationSpecificActionItem(2, Properties.Resources.Import, Properties.Resources.ImportFromFile, true),
                        new RcctApplicationSpecificActionItem(3, Properties.Resources.Calculate, Properties.Resources.Calculate, true),
                        new RcctApplicationSpecificActionItem(5, Properties.Resources.Download, Properties.Resources.DownloadToDevice, true),
                        new RcctApplicationSpecificActionItem(6, Properties.Resources.Export, Properties.Resources.ExportToFile, true),
                        new RcctApplicationSpecificActionItem(7, Properties.Resources.Report, Properties.Resources.Report, false),
                    };
                }

                return customActions;
            }
        }

        public void InvokeCustomAction(Int32 actionId)
        {
            // Forwards the raw id unchanged, so any id the subclass does not handle does nothing.
            OnInvokeCustomAction(actionId);
        }

        public void InvokeStandardAction(RcctStandardActionId actionId)
        {
            OnInvokeStandardAction(actionId);
        }

        /// <summary>
        /// Built and cached on first read, like CustomActions. It holds only the previous-item and
        /// next-item actions.
        /// </summary>
        public IEnumerable<RcctStandardActionItem> StandardActions
        {
            get
            {
                if (standardActions == null)
                {
                    standardActions = new List<RcctStandardActionItem>()
                    {
                        new RcctStandardActionItem(RcctStandardActionId.PreviousItem, false),
                        new RcctStandardActionItem(RcctStandardActionId.NextItem, true),
                    };
                }

                return standardActions;
            }
        }

        #endregion

        #region メソッド
        // 機能モードを変更したときのイベント
        public abstract event EventHandler OnFunctionChanged;

        /// <summary>
        /// Receives the ids listed in CustomActions. A subclass decides what each id does.
        /// </summary>
        public abstract void OnInvokeCustomAction(Int32 actionId);

        public abstract void OnInvokeStandardAction(RcctStandardActionId actionId);
        #endregion
        /// <summary>
        /// Both fields stay null until their property is first read.
        /// </summary>
        private List<RcctApplicationSpecificActionItem> customActions;
        private List<RcctStandardActionItem> standardActions;
    }
}
