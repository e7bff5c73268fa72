/*
 * A view model base that runs EDDL actions through the shared communication adaptor. Action item
 * ids are first resolved to item information, their non-blank symbol names are collected, and
 * those names are then executed with the caller's callback. When there is nothing to execute, the
 * callback runs directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt.Dtm.Infrastructure.UserInterface;

namespace Welbetor.Dtm.EddlViewControl
{
    public class EddlEnhancedViewModelBase : EddlViewModelBase
    {
        /// <summary>
        /// Every instance returns the same adaptor Instance, so the Communication set in Create is
        /// shared by all view models.
        /// </summary>
        public EddlCommunicateFunctionAdaptor MainFrameAdaptor { get { return EddlCommunicateFunctionAdaptor.Instance; } }

        public override void Create(ref IWpfEddlCommunicateFunction _mainFrame, ref System.Windows.Controls.ContentControl _view)
        {
            // The shared adaptor is given the frame before the base class's Create runs.
            MainFrameAdaptor.Communication = _mainFrame;
            base.Create(ref _mainFrame, ref _view);
        }

        protected virtual void ExcuteActions(uint[] ations, Action callbackAction = null)
        {
            if (ations != null && ations.Length > 0)
            {
                this.MainFrameAdaptor.ReadItemInfoFunc.ReadEddlItemInformation(ations, (items) =>
                {
                    var symNames = new List<string>();
                    foreach (var item in items)
                    {
                        // Null items and items with blank symbol names are skipped. If none
                        // remain, the callback runs directly instead of executing anything.
                        if (item != null && !string.IsNullOrWhiteSpace(item.sym_name))
                        {
                            symNames.Add(item.sym_name);
                        }
                    }
                    if (symNames.Count > 0)
                    {
                        this.MainFrameAdaptor.ExecuteMethodFunc.ExecuteAction(symNames.ToArray(), callbackAction);
                    }
                    else
                    {
                        if (callbackAction != null)
                        {
                            callbackAction();
                        }
                    }

                });
            }
            else
            {
                if (callbackAction != null)
                {
                    callbackAction();
                }
            }

        }

        protected void CollectActions(uint[] actions, ref List<uint> actionList)
        {
            if (actions != null && actions.Length > 0)
            {
                // Except also drops repeats within actions. For example, actions {3, 4, 4} with
                // actionList {4} adds only 3.
                var newActions = actions.Except(actionList).ToArray();
                if (newActions != null && newActions.Length > 0)
                {
                    actionList.AddRange(newActions);
                }
            }
        }
    }
}
