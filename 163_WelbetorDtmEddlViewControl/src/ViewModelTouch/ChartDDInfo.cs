/*
 * Wraps a chart, its sources and their variables from the device description, each paired with the
 * optional MEMBER or OP_MEMBER entry that referenced it. Together they form a three-level tree: a
 * ChartDDInfo holds SourceDDInfo entries, and each of those holds an axis and VariableDDInfo
 * entries. At every level, Label and Help prefer the referencing member's desc and help and fall
 * back to the item's own label and help. This lets a chart rename the sources and variables it
 * shows without changing the items themselves. The Sources and Variables lists start as null and
 * are filled by whoever builds the tree.
 */
namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    using System;
    using System.Collections.Generic;
    using Welbetor.Dds.Hart;

    public class ChartDDInfo
    {
        /// <summary>
        /// The chart is required, and the constructor throws ArgumentNullException on null.
        /// memberInfo may be null, in which case Label and Help always come from the chart itself.
        /// </summary>
        public ChartDDInfo(IChart chart, MEMBER memberInfo = null)
        {
            if (chart == null)
            {
                throw new ArgumentNullException("chart");
            }

            this.Chart = chart;
            this.MemberInfo = memberInfo;
        }

        public MEMBER MemberInfo { get; private set; }

        public IChart Chart { get; private set; }

        /// <summary>
        /// Null until assigned. The loader in EddlChartViewModelBase sets an empty list and adds
        /// one entry per read item that is a source, in the chart's member order.
        /// </summary>
        public List<SourceDDInfo> Sources { get; set; }

        public string Label
        {
            get
            {
                // A desc that is null, empty or only whitespace counts as missing, so a member
                // desc of "  " falls back to Chart.label. Help below follows the same rule with
                // the help fields.
                if ((this.MemberInfo == null) || string.IsNullOrWhiteSpace(this.MemberInfo.desc))
                {
                    return this.Chart.label;
                }
                return this.MemberInfo.desc;
            }
        }

        public string Help
        {
            get
            {
                if ((this.MemberInfo == null) || string.IsNullOrWhiteSpace(this.MemberInfo.help))
                {
                    return this.Chart.help;
                }
                return this.MemberInfo.help;
            }
        }
    }

    public class SourceDDInfo
    {
        public SourceDDInfo(ISource source, MEMBER memberInfo = null)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            this.Source = source;
            this.MemberInfo = memberInfo;
        }

        public MEMBER MemberInfo { get; set; }

        public ISource Source { get; set; }

        /// <summary>
        /// Set from the read item whose id equals Source.y_axis; it stays null if no such axis was
        /// read.
        /// </summary>
        public IAxis Axis { get; set; }

        public List<VariableDDInfo> Variables { get; set; }

        public string Label
        {
            get
            {
                if ((this.MemberInfo == null) || string.IsNullOrWhiteSpace(this.MemberInfo.desc))
                {
                    return this.Source.label;
                }
                return this.MemberInfo.desc;
            }
        }

        public string Help
        {
            get
            {
                if ((this.MemberInfo == null) || string.IsNullOrWhiteSpace(this.MemberInfo.help))
                {
                    return this.Source.help;
                }
                return this.MemberInfo.help;
            }
        }
    }

    public class VariableDDInfo
    {
        /// <summary>
        /// Follows the same rule as the other wrappers. The variable is required, while the
        /// OP_MEMBER that referenced it from a source is optional and only overrides the label and
        /// help text when non-blank.
        /// </summary>
        public VariableDDInfo(IVariable variable, OP_MEMBER memberInfo = null)
        {
            if (variable == null)
            {
                throw new ArgumentNullException("variable");
            }

            this.Variable = variable;
            this.MemberInfo = memberInfo;
        }

        public OP_MEMBER MemberInfo { get; set; }

        public IVariable Variable { get; set; }

        public string Label
        {
            get
            {
                if ((this.MemberInfo == null) || string.IsNullOrWhiteSpace(this.MemberInfo.desc))
                {
                    return this.Variable.label;
                }
                return this.MemberInfo.desc;
            }
        }

        public string Help
        {
            get
            {
                if ((this.MemberInfo == null) || string.IsNullOrWhiteSpace(this.MemberInfo.help))
                {
                    return this.Variable.help;
                }
                return this.MemberInfo.help;
            }
        }
    }
}
