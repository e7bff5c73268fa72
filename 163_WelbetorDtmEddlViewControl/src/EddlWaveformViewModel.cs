/*
 * Turns one EDDL waveform definition, together with its graph, y-axis and resolved variable lists,
 * into a DisplayWaveform plus the item view models that feed it. Create first copies the action
 * lists and styling, then applies the axis through UpdateYAxis, then wraps the plain variables and
 * each value array in EddlWaveformItemViewModel instances. The DisplayItem objects of those
 * instances are collected into the DisplayWaveform's value lists. PriorityColors and DataLineTypes
 * act as fallbacks and must be set before Create so that they take effect.
 */
using System.Linq;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.Common;
using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;

namespace Welbetor.Dtm.EddlViewControl
{
    public class EddlWaveformViewModel
    {
        /// <summary>
        /// Backing field for the fallback line colour used when the waveform has no valid one; when
        /// it is null, Create falls back to black instead.
        /// </summary>
        private PriorityDisplayColors priorityColors;
        public PriorityDisplayColors PriorityColors
        {
            get { return this.priorityColors; }
            set { this.priorityColors = value; }
        }
        /// <summary>
        /// Backing field for the fallback line type used when the waveform's own line type is not
        /// valid.
        /// </summary>
        private DATALineTypes dataLineTypes;
        public DATALineTypes DataLineTypes
        {
            get { return this.dataLineTypes; }
            set { this.dataLineTypes = value; }
        }
        /// <summary>
        /// Initialize actions.
        /// </summary>
        public uint[] InitActions { get; private set; }

        /// <summary>
        /// Refresh actions.
        /// </summary>
        public uint[] RefreshActions { get; private set; }

        /// <summary>
        /// Exit actions.
        /// </summary>
        public uint[] ExitActions { get; private set; }

        /// <summary>
        /// Waveform.
        /// </summary>
        public IWaveform Waveform { get; private set; }

        /// <summary>
        /// Y-axis.
        /// </summary>
        public IAxis YAxis { get; private set; }

        /// <summary>
        /// Variables.
        /// </summary>
        public System.Collections.Generic.List<EddlWaveformItemViewModel> Items { get; private set; }

        /// <summary>
        /// X values.
        /// </summary>
        public System.Collections.Generic.List<EddlWaveformItemViewModel> XItems { get; private set; }

        /// <summary>
        /// Y values.
        /// </summary>
        public System.Collections.Generic.List<EddlWaveformItemViewModel> YItems { get; private set; }

        /// <summary>
        /// Key-point X values.
        /// </summary>
        public System.Collections.Generic.List<EddlWaveformItemViewModel> KeyXItems { get; private set; }

        /// <summary>
        /// Key-point Y values.
        /// </summary>
        public System.Collections.Generic.List<EddlWaveformItemViewModel> KeyYItems { get; private set; }

        /// <summary>
        /// Display EDDL waveform.
        /// </summary>
        public DisplayWaveform DisplayWaveform { get; set; }

        /// <summary>
        /// Create EDDL waveform.
        /// </summary>
        /// <param name="graph">Graph.</param>
        /// <param name="waveform">Waveform.</param>
        /// <param name="yaxis">Y-axis.</param>
        /// <param name="variables">Variables.</param>
        /// <param name="x_values">X values.</param>
        /// <param name="y_values">Y values.</param>
        /// <param name="key_x_values">Key point X values.</param>
        /// <param name="key_y_values">Key point Y values.</param>
        /// <returns>Returns true in normal termination and false in case of abnormal termination.</returns>
        public bool Create(IGraph graph, IWaveform waveform, IAxis yaxis, System.Collections.Generic.List<IVariable> variables, System.Collections.Generic.List<IVariable> x_values, System.Collections.Generic.List<IVariable> y_values, System.Collections.Generic.List<IVariable> key_x_values, System.Collections.Generic.List<IVariable> key_y_values)
        {
            this.Waveform = waveform;
            // The action arrays are shared by reference with the waveform, so changing an element
            // through either object changes both.
            this.InitActions = this.Waveform.init_actions;
            this.RefreshActions = this.Waveform.refresh_actions;
            this.ExitActions = this.Waveform.exit_actions;

            // Set waveform attributes.
            MEMBER member = graph.members.FirstOrDefault(m => m.@ref.id == waveform.id);
            this.DisplayWaveform = new DisplayWaveform();
            // A graph member that references this waveform by id can override its label and help,
            // but only with a non-empty text; otherwise the waveform's own label and help are
            // used.
            this.DisplayWaveform.Label = member != null && !string.IsNullOrEmpty(member.desc) ? member.desc : waveform.label;
            this.DisplayWaveform.Help = member != null && !string.IsNullOrEmpty(member.help) ? member.help : waveform.help;
            // Any non-zero emphasis value counts as emphasised.
            this.DisplayWaveform.Emphasis = waveform.emphasis != 0;
            this.DisplayWaveform.LineType = waveform.line_type;
            // The waveform's line type is kept unless the utility rejects it, in which case
            // DataLineTypes supplies one.
            if (!IWaveformUtility.HasValidLineType(waveform))
            {
                this.DisplayWaveform.LineType = this.DataLineTypes.GetLineType();
            }
            this.DisplayWaveform.LineColor = ChartDisplayExtention.ConvertToDisplayColor(waveform.line_color);
            // The converted colour is replaced when the waveform's colour is invalid: with black
            // when there are no PriorityColors, otherwise with the colour that PriorityColors
            // picks.
            if (!IWaveformUtility.HasValidLineColor(waveform))
            {
                if (this.PriorityColors == null)
                {
                    this.DisplayWaveform.LineColor = System.Windows.Media.Colors.Black;
                }
                else
                { 
                    this.DisplayWaveform.LineColor = DisplayColorsAttributeExtention.GetColor(this.PriorityColors.GetPriorityColor());
                }
            }

            // Set y-axis attributes.
            this.UpdateYAxis(yaxis);

            // Set variable attributes.
            this.Items = new System.Collections.Generic.List<EddlWaveformItemViewModel>();
            // Each plain variable is wrapped with no data item, so it always goes through the
            // view-model factory; variables that give no numeric view model, or whose creation
            // throws, are silently left out, so Items can be shorter than variables.
            foreach (IVariable variable in variables)
            {
                EddlWaveformItemViewModel item = new EddlWaveformItemViewModel();
                if (item.Create(null, variable) == true)
                {
                    this.Items.Add(item);
                }
            }

            // Set waveform-value attributes.
            this.XItems = new System.Collections.Generic.List<EddlWaveformItemViewModel>();
            // The x, y and key-point lists are built the same way; a failed entry is dropped, so
            // an index in one list need not match the same index in its partner list.
            this.CreateWaveformItems(waveform.x_values, x_values, this.XItems);
            this.YItems = new System.Collections.Generic.List<EddlWaveformItemViewModel>();
            this.CreateWaveformItems(waveform.y_values, y_values, this.YItems);

            // Set key-point value attributes.
            this.KeyXItems = new System.Collections.Generic.List<EddlWaveformItemViewModel>();
            this.CreateWaveformItems(waveform.key_x_values, key_x_values, this.KeyXItems);
            this.KeyYItems = new System.Collections.Generic.List<EddlWaveformItemViewModel>();
            this.CreateWaveformItems(waveform.key_y_values, key_y_values, this.KeyYItems);

            // These lists hold the same DisplayWaveformItem objects as the item view models, so a
            // later Upload on an item updates the value shown here without rebuilding the lists.
            this.DisplayWaveform.XValues = this.XItems.Select(item => item.DisplayItem).ToList();
            this.DisplayWaveform.YValues = this.YItems.Select(item => item.DisplayItem).ToList();
            this.DisplayWaveform.KeyPoints_XValues = this.KeyXItems.Select(item => item.DisplayItem).ToList();
            this.DisplayWaveform.KeyPoints_YValues = this.KeyYItems.Select(item => item.DisplayItem).ToList();
            // This is the only return in Create, so it never reports false; failures such as a
            // null graph surface as exceptions instead.
            return true;
        }

        /// <summary>
        /// Update y-axis attributes.
        /// </summary>
        /// <param name="yAxis">Y-axis.</param>
        public void UpdateYAxis(IAxis yAxis)
        {
            this.YAxis = yAxis;
            // The axis is always stored, but the display is touched only once Create has built
            // DisplayWaveform; Create calls this method again after that point.
            if (this.DisplayWaveform != null)
            {
                if (yAxis != null)
                {
                    this.DisplayWaveform.Unit = yAxis.constant_unit;
                    this.DisplayWaveform.Scaling = (AxisScaling)yAxis.scaling;
                    this.DisplayWaveform.YAxisLabel = yAxis.label;
                    this.DisplayWaveform.YAxisHelp = yAxis.help;
                    // NaN stands for a missing bound, as in the null-axis branch; a valid bound is
                    // passed through ToRoundValue first.
                    this.DisplayWaveform.MinValue = IAxisUtility.HasValidMinValue(yAxis) == true ? IAxisUtility.ToRoundValue(yAxis.min_value) : double.NaN;
                    this.DisplayWaveform.MaxValue = IAxisUtility.HasValidMaxValue(yAxis) == true ? IAxisUtility.ToRoundValue(yAxis.max_value) : double.NaN;
                }
                else
                {
                    // A null axis resets every axis attribute, so values from an axis applied
                    // earlier do not remain.
                    this.DisplayWaveform.Unit = "";
                    this.DisplayWaveform.Scaling = AxisScaling.LINEAR;
                    this.DisplayWaveform.YAxisLabel = "";
                    this.DisplayWaveform.YAxisHelp = "";
                    this.DisplayWaveform.MinValue = double.NaN;
                    this.DisplayWaveform.MaxValue = double.NaN;
                }
            }
        }

        /// <summary>
        /// Appends one item view model to waveformItems for each definition entry that can be
        /// created, keeping the order of dataItems.
        /// </summary>
        private void CreateWaveformItems(DATA_ITEM[] dataItems, System.Collections.Generic.List<IVariable> variables, System.Collections.Generic.List<EddlWaveformItemViewModel> waveformItems)
        {
            // dataItems is null when the waveform defines no such values.
            if (dataItems == null)
            {
                return;
            }
            foreach (DATA_ITEM dataItem in dataItems)
            {
                IVariable item = null;
                // Only REFERENCE entries look up a variable, matching the variable id against data
                // cast to uint; for example, data 42 picks the first variable whose id is 42.
                // Other entries carry their value in data and ignore variables.
                if (dataItem.type == DataItemType.REFERENCE)
                {
                    foreach (IVariable variable in variables)
                    {
                        if (variable.id == (uint)dataItem.data)
                        {
                            item = variable;
                            break;
                        }
                    }
                }
                // When no variable matches a reference, item stays null and what happens next
                // depends on the factory; any false result from Create drops the entry.
                EddlWaveformItemViewModel waveformItem = new EddlWaveformItemViewModel();
                if (waveformItem.Create(dataItem, item) == true)
                {
                    waveformItems.Add(waveformItem);
                }
            }
        }
    }
}
