namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    using Fdt.Dtm.Infrastructure.UserInterface;
    using Welbetor.Dds.Hart;
    using System.Windows.Controls;
    using Welbetor.Dtm.EddlViewControl.Common;
    using Welbetor.Dtm.EddlViewControl.ViewModels;
    using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;
    using Welbetor.Dtm.EddlViewControl.Views;
    using Fdt.Dtm.Infrastructure.DtmMessages;
    using System.Windows;

    // this is the viewmodel of strip-chart/scope-chart sources
    public abstract class DisplayChartSourceViewModelBase : Welbetor.Dtm.EddlViewControl.Common.ObservableObject
    {
        /// <summary>
        /// Updates the axes
        /// </summary>
        public abstract void UpdateAxes();

        public SourceDDInfo SourceInfo { get; set; }

        /// <summary>
        /// Creates a new instance for the charts
        /// </summary>
        /// <returns></returns>
        public abstract bool Create(SourceDDInfo sourceddInfo, ChartDDInfo chartddInfo);

        /// <summary>
        /// Is a Limit Line or not
        /// </summary>
        public virtual bool IsLimitLineSource
        {
            get
            {
                // A source without info or source data is not a limit line.
                if ((SourceInfo != null) && (SourceInfo.Source != null))
                {
                    return IsLimitLine(SourceInfo.Source.line_type);
                }
                else
                {
                    return false;
                }
            }
        }

        // 0: high limit line, 1: low limit line, 2: high high limit line, 3: low low limit line
        protected virtual bool IsLimitLine(uint lineType)
        {
            // Line types 0 to 3 are the limit lines, as listed above; any other value is a plain
            // data line.
            return ((lineType == 3) || (lineType == 2) || (lineType == 1) || (lineType == 0));
        }
    }// end DisplayChartSourceViewModelBase class
}
