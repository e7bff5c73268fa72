/*
 * Abstract base for the view model that draws one chart. It keeps the ChartInfo tree and declares
 * the lifecycle that EddlChartViewModelBase drives: Create, OnActive and OnDeactive, RefreshUI,
 * UpdateAxes and Upload. It also merges the init, refresh and exit action lists of the currently
 * active sources into single arrays. Subclasses supply ActiveSources and Variables. The action
 * properties read ActiveSources each time they are evaluated, so the arrays follow the current set
 * of active sources.
 */
namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;
using System.Windows.Controls;
using Welbetor.Dtm.EddlViewControl.Common;
using Welbetor.Dtm.EddlViewControl.ViewModels;
using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;
using Welbetor.Dtm.EddlViewControl.Views;
using Fdt.Dtm.Infrastructure.DtmMessages;
using System.Windows;

public abstract class DisplayChartViewModelBase : Welbetor.Dtm.EddlViewControl.Common.ObservableObject
{
    /// <summary>
    /// Gets or sets the chart information.
    /// </summary>
    public ChartDDInfo ChartInfo { get; set; }

    public abstract bool Create(ChartDDInfo chartddInfo);

    public abstract void OnActive();
    public abstract void OnDeactive();

    #region Actions

    /// <summary>
    /// Appends to actionList only the ids it does not already hold. Except also collapses repeats
    /// within actions, so order of first appearance is kept: actionList [1, 2] and actions [2, 3,
    /// 3] give [1, 2, 3]. A null or empty actions array leaves the list unchanged.
    /// </summary>
    protected void CollectActions(uint[] actions, ref List<uint> actionList)
    {
        if ((actions != null) && (actions.Length > 0))
        {
            var newActions = actions.Except(actionList).ToArray();
            if ((newActions != null) && (newActions.Length > 0))
            {
                actionList.AddRange(newActions);
            }
        }
    }

    /// <summary>
    /// Builds a fresh array on every get by merging each non-null active source's init_actions
    /// through CollectActions, so an action shared by several sources is listed once. With no
    /// active sources it returns an empty array, never null. RefreshActions and ExitActions below
    /// work the same way on refresh_actions and exit_actions.
    /// </summary>
    public virtual uint[] InitActions
    {
        get
        {
            var actionlist = new List<uint>();
            if ((this.ActiveSources != null) && (this.ActiveSources.Count > 0))
            {
                foreach (var src in this.ActiveSources)
                {
                    if (src != null)
                    {
                        this.CollectActions(src.init_actions, ref actionlist);
                    }
                }
            }

            return actionlist.ToArray();
        }
    }

    public virtual uint[] RefreshActions
    {
        get
        {
            var actionlist = new List<uint>();
            if ((this.ActiveSources != null) && (this.ActiveSources.Count > 0))
            {
                foreach (var src in this.ActiveSources)
                {
                    if (src != null)
                    {
                        this.CollectActions(src.refresh_actions, ref actionlist);
                    }
                }
            }

            return actionlist.ToArray();
        }
    }

    public virtual uint[] ExitActions
    {
        get
        {
            var actionlist = new List<uint>();
            if ((this.ActiveSources != null) && (this.ActiveSources.Count > 0))
            {
                foreach (var src in this.ActiveSources)
                {
                    if (src != null)
                    {
                        this.CollectActions(src.exit_actions, ref actionlist);
                    }
                }
            }

            return actionlist.ToArray();
        }
    }

    /// <summary>
    /// Gets a list of active sources.
    /// </summary>
    public abstract List<Welbetor.Dds.Hart.ISource> ActiveSources { get; }

    #endregion

    #region Refresh UI

    /// <summary>
    /// Refreshes the UI
    /// </summary>
    public abstract void RefreshUI();

    /// <summary>
    /// Gets a list of eddl variable classes for communication.
    /// </summary>
    public abstract List<EddlVariableViewModelBase> Variables { get; }

    #endregion

    #region Update values

    /// <summary>
    /// Updates the Axes' values of all the sources
    /// </summary>
    public abstract void UpdateAxes();

    /// <summary>
    /// Updates the Series' Values of all the active sources with the captured values from the DPA
    /// </summary>
    /// <param name="time">The capture time</param>
    public abstract void Upload(System.DateTime time);

    #endregion
}
}
