/*
 * Abstract view-model bases for an EDDL chart display, its sources and its plotted items. The
 * chart base merges the init, refresh and exit action ids of every non-null active source into one
 * array. The merged array keeps first-seen order and drops repeats, and the hosting chart view
 * model runs it. The source base tells from its line type whether a source draws a limit line. The
 * item base wraps a DD variable in a numeric variable view model built through the class factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.Common;

namespace Welbetor.Dtm.EddlViewControl
{
    public abstract class DisplayChartViewModelBase : ObservableObject
    {
        public ChartDDInfo ChartInfo { get; set; }

        public abstract List<ISource> ActiveSources { get; }
        public abstract List<EddlVariableViewModelBase> Variables { get; }

        public abstract bool Create(ChartDDInfo chartddInfo);

        public abstract void OnActive();
        public abstract void OnDeactive();

        public abstract void RefreshUI();
        public abstract void UpdateAxes();
        public abstract void Upload(DateTime time);

        /// <summary>
        /// The array is rebuilt from ActiveSources on every get, so repeated reads walk the sources
        /// again. An empty array comes back when there are no active sources or all of them are
        /// null.
        /// </summary>
        public virtual uint[] InitActions
        {
            get
            {
                List<uint> actionList = new List<uint>();
                if (ActiveSources != null && ActiveSources.Count > 0)
                {
                    foreach (var source in ActiveSources)
                    {
                        if (source != null)
                        {
                            // Sources are merged in list order, so the ids of an earlier source
                            // come before the new ids of a later one.
                            CollectActions(source.init_actions, ref actionList);
                        }
                    }
                }

                return actionList.ToArray();
            }
        }

        public virtual uint[] RefreshActions
        {
            get
            {
                List<uint> actionList = new List<uint>();
                if (ActiveSources != null && ActiveSources.Count > 0)
                {
                    foreach (var source in ActiveSources)
                    {
                        if (source != null)
                        {
                            CollectActions(source.refresh_actions, ref actionList);
                        }
                    }
                }

                return actionList.ToArray();
            }
        }

        public virtual uint[] ExitActions
        {
            get
            {
                List<uint> actionList = new List<uint>();
                if (ActiveSources != null && ActiveSources.Count > 0)
                {
                    foreach (var source in ActiveSources)
                    {
                        if (source != null)
                        {
                            CollectActions(source.exit_actions, ref actionList);
                        }
                    }
                }

                return actionList.ToArray();
            }
        }
        #region Common
        /// <summary>
        /// Appends only the ids in actions that are not yet in actionList. Except yields distinct
        /// values, so repeats inside actions are dropped too. For example, with actionList [5,7]
        /// and actions [7,9,9], only 9 is added, giving [5,7,9]. Null or empty actions leave the
        /// list unchanged.
        /// </summary>
        protected void CollectActions(uint[] actions, ref List<uint> actionList)
        {
            if (actions != null && actions.Length > 0)
            {
                uint[] addItems = actions.Except(actionList).ToArray();
                if (addItems != null && addItems.Length > 0)
                {
                    actionList.AddRange(addItems);
                }
            }
        }
        #endregion  
    }

    public abstract class DisplayChartSourceViewModelBase : ObservableObject
    {
        public SourceDDInfo SourceInfo { get; set; }

        /// <summary>
        /// False when no source info or source is set. Otherwise it is true only for the four limit
        /// line types that IsLimitLine checks.
        /// </summary>
        public virtual bool IsLimitLineSource
        {
            get
            {
                if (SourceInfo == null || SourceInfo.Source == null)
                {
                    return false;
                }
                else
                {
                    return IsLimitLine(SourceInfo.Source.line_type);
                }
            }
        }

        public abstract void UpdateAxes();
        public abstract bool Create(SourceDDInfo sourceddInfo, ChartDDInfo chartddInfo);

        protected virtual bool IsLimitLine(uint lineType)
        {
            return lineType == (uint)LineType.HIGH_HIGH_LIMIT_LINETYPE
                || lineType == (uint)LineType.HIGH_LIMIT_LINETYPE
                || lineType == (uint)LineType.LOW_LIMIT_LINETYPE
                || lineType == (uint)LineType.LOW_LOW_LIMIT_LINETYPE;
        }
    }

    public abstract class DisplayChartItemViewModelBase : ObservableObject
    {
        public VariableDDInfo VariableInfo { get; set; }

        public EddlNumericVariableViewModel EddlVariable { get; set; }

        public abstract bool Create(VariableDDInfo variableInfo, SourceDDInfo sourceddInfo, ChartDDInfo chartddInfo);
        public abstract bool Upload(DateTime time);

        /// <summary>
        /// Builds the view model through the class factory. If the result is not an
        /// EddlNumericVariableViewModel, null is returned and Create is not called.
        /// </summary>
        protected virtual EddlNumericVariableViewModel CreateEddlVariable(IVariable variable)
        {
            var va = ClassFactoryEddlViewModel.CreateClassFactoryEddlViewModel();
            var vm = va.CreateInstance(variable) as EddlNumericVariableViewModel;
            if (vm != null)
            {
                vm.Create();
            }
            return vm;
        }
    }
}
