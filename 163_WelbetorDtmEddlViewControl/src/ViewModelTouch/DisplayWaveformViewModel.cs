/*
 * Turns an EDD-L waveform of a graph into a DisplayWaveform and its per-value item view models.
 * EddlWaveformViewModel.Create copies the actions, label, help, line type and color, then applies
 * the y axis. It next builds item lists for plain variables and for the waveform's x, y, key-x and
 * key-y data items. Finally it hands each data list's display items to the DisplayWaveform. Each
 * EddlWaveformItemViewModel either holds a constant value taken from its data item or wraps a
 * numeric variable whose uploaded display value it parses. PriorityColors and DataLineTypes are
 * read during Create, so they are meant to be set beforehand.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Welbetor.Dds.Hart;
using Fdt.Dtm.Infrastructure;
using Welbetor.Dtm.EddlViewControl.Common;
using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;

namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    /// <summary>
    /// Every list, Waveform, YAxis and DisplayWaveform stay unset until Create runs.
    /// </summary>
    public class EddlWaveformViewModel
    {
        public EddlWaveformViewModel()
        {
        }

        #region DATALineTypes for waveform
        /// <summary>
        /// Consulted only when the waveform's own line color is invalid; when it is null, Create
        /// falls back to black.
        /// </summary>
        private PriorityDisplayColors priorityColors;
        /// <summary> Display priority colors. </summary>
        public PriorityDisplayColors PriorityColors { get { return priorityColors; } set { priorityColors = value; } }
        /// <summary> Line type of display waveform.</summary>
        private DATALineTypes dataLineTypes;
        /// <summary> Line type of display waveform.</summary>
        public DATALineTypes DataLineTypes { get { return dataLineTypes; } set { dataLineTypes = value; } }
        #endregion

        #region Action properties
        /// <summary>Gets the initialize actions of the waveform.</summary>
        public uint[] InitActions { get; private set; }
        /// <summary>Gets the refresh actions of the waveform.</summary>
        public uint[] RefreshActions { get; private set; }
        /// <summary>Gets the exit actions of the waveform.</summary>
        public uint[] ExitActions { get; private set; }
        #endregion

        /// <summary>
        /// Gets the waveform object that created from.
        /// </summary>
        public IWaveform Waveform { get; private set; }

        /// <summary>
        /// Gets also the y axis that is used by display waveform.
        /// </summary>
        public IAxis YAxis { get; private set; }

        /// <summary>
        /// Gets the numeric variable viewmodel collection.
        /// </summary>
        public List<EddlWaveformItemViewModel> Items { get; private set; }

        #region data item collection

        /// <summary> Gets or sets item of width for X-axis.</summary>
        public List<EddlWaveformItemViewModel> XItems { get; private set; }

        /// <summary> Gets or sets item of width for Y-axis.</summary>
        public List<EddlWaveformItemViewModel> YItems { get; private set; }
        
        /// <summary>Gets or sets item of width for X-axis of keypoints.</summary>
        public List<EddlWaveformItemViewModel> KeyXItems { get; private set; }

        
        /// <summary> Gets or sets item of width for Y-axis of keypoints.</summary>
        public List<EddlWaveformItemViewModel> KeyYItems { get; private set; }
        
        #endregion

        /// <summary>
        /// Gets or sets the display model object for wavefomrm.
        /// </summary>
        public DisplayWaveform DisplayWaveform { get; set; }

        /// <summary>
        /// No try block is used, so exceptions from the inputs reach the caller. Create returns
        /// true on every path that completes, while individual items that fail are dropped without
        /// failing the waveform.
        /// </summary>
        public bool Create(
            IGraph graph,
            IWaveform waveform,
            IAxis yaxis,
            List<IVariable> variables, 
            List<IVariable> x_values, 
            List<IVariable> y_values,
            List<IVariable> key_x_values, 
            List<IVariable> key_y_values)
        {
            this.Waveform = waveform;
            this.InitActions = this.Waveform.init_actions;
            this.RefreshActions = this.Waveform.refresh_actions;
            this.ExitActions = this.Waveform.exit_actions;
            
            // The graph member that refers to this waveform's id supplies a preferred label and
            // help. The waveform's own text is used when there is no member or the member text is
            // empty.
            var member = graph.members.FirstOrDefault(m => m.@ref.id == waveform.id);

            this.DisplayWaveform = new DisplayWaveform();
            DisplayWaveform.Label = member != null && !string.IsNullOrEmpty(member.desc) ? member.desc : waveform.label;
            DisplayWaveform.Help = member != null && !string.IsNullOrEmpty(member.help) ? member.help : waveform.help;
            // Any non-zero emphasis value counts as emphasized.
            DisplayWaveform.Emphasis = waveform.emphasis != 0;
            DisplayWaveform.LineType = waveform.line_type;
            // An invalid line type is replaced by DataLineTypes.GetLineType(), which reads
            // DataLineTypes, so that property is expected to be set before Create.
            if (!IWaveformUtility.HasValidLineType(waveform))
            {
                DisplayWaveform.LineType = DataLineTypes.GetLineType();
            }

            DisplayWaveform.LineColor = waveform.line_color.ConvertToDisplayColor();
            if (!IWaveformUtility.HasValidLineColor(waveform))
            {
                if (PriorityColors == null)
                {
                    DisplayWaveform.LineColor = System.Windows.Media.Colors.Black;
                }
                else
                {
                    DisplayWaveform.LineColor = PriorityColors.GetPriorityColor().GetColor();
                }
            }

            // Called after DisplayWaveform is created so the axis settings reach it; UpdateYAxis
            // stores the axis but leaves the display untouched while DisplayWaveform is null.
            UpdateYAxis(yaxis);

            this.Items = new List<EddlWaveformItemViewModel>();
            foreach (var variable in variables)
            {
                var itemViewModel = new EddlWaveformItemViewModel();
                // Plain variables have no data item; each numeric one is added as a variable item.
                if (itemViewModel.Create(null, variable))
                {
                    this.Items.Add(itemViewModel);
                }
            }
            
            this.XItems = new List<EddlWaveformItemViewModel>();
            // Each data-item array is resolved against its own variable list, so a reference in
            // x_values is looked up only among the x_values variables.
            CreateWaveformItems(waveform.x_values, x_values, XItems);

            this.YItems = new List<EddlWaveformItemViewModel>();
            CreateWaveformItems(waveform.y_values, y_values, YItems);

            this.KeyXItems = new List<EddlWaveformItemViewModel>();
            CreateWaveformItems(waveform.key_x_values, key_x_values, KeyXItems);

            this.KeyYItems = new List<EddlWaveformItemViewModel>();
            CreateWaveformItems(waveform.key_y_values, key_y_values, KeyYItems);

            // The display lists keep the item order. A data item that failed is absent, so later
            // values move up one position.
            DisplayWaveform.XValues = XItems.Select(item => item.DisplayItem).ToList();
            DisplayWaveform.YValues = YItems.Select(item => item.DisplayItem).ToList();
            DisplayWaveform.KeyPoints_XValues = KeyXItems.Select(item => item.DisplayItem).ToList();
            DisplayWaveform.KeyPoints_YValues = KeyYItems.Select(item => item.DisplayItem).ToList();            

            return true;
        }

        /// <summary>
        /// Public so the axis can be swapped after Create. A null axis resets the display to linear
        /// scaling, empty texts and NaN bounds. NaN also stands for any bound that the axis does
        /// not give as valid.
        /// </summary>
        public void UpdateYAxis(IAxis yAxis)
        {
            this.YAxis = yAxis;            
            if (this.DisplayWaveform != null)
            {
                if (yAxis !=  null)
                {
                    this.DisplayWaveform.Unit = yAxis.constant_unit;
                    // The axis scaling number is cast directly to AxisScaling.
                    this.DisplayWaveform.Scaling = (AxisScaling)yAxis.scaling;
                    this.DisplayWaveform.YAxisLabel = yAxis.label;
                    this.DisplayWaveform.YAxisHelp = yAxis.help;
                    this.DisplayWaveform.MinValue = IAxisUtility.HasValidMinValue(yAxis) ? IAxisUtility.ToRoundValue(yAxis.min_value) : double.NaN;
                    this.DisplayWaveform.MaxValue = IAxisUtility.HasValidMaxValue(yAxis) ? IAxisUtility.ToRoundValue(yAxis.max_value) : double.NaN;
                }
                else
                {
                    this.DisplayWaveform.Unit = "";
                    this.DisplayWaveform.Scaling = AxisScaling.LINEAR;
                    this.DisplayWaveform.YAxisLabel = "";
                    this.DisplayWaveform.YAxisHelp = "";
                    this.DisplayWaveform.MinValue = double.NaN;
                    this.DisplayWaveform.MaxValue = double.NaN;
                }
                
            }
        }
        private void CreateWaveformItems(DATA_ITEM[] dataItems, List<IVariable> variables, List<EddlWaveformItemViewModel> waveformItems)
        {
            // dataItems is null when the waveform defines no such values.
            if (dataItems == null)
            {
                return;
            }
            foreach (var dataItem in dataItems)
            {
                // Non-reference items keep a null variable, and their value comes from the data
                // item itself.
                var variable = (IVariable)null;
                if (dataItem.type == DataItemType.REFERENCE)
                {
                    // Linear search in which the first variable with a matching id wins. With no
                    // match, Create receives a null variable and decides whether the item is kept.
                    foreach (var var in variables)
                    {
                        // For REFERENCE items, the data field holds the variable id and is
                        // compared after a cast to UInt32.
                        if (var.id == (UInt32)dataItem.data)
                        {
                            variable = var;
                            break;
                        }
                    }
                }
                var itemViewModel = new EddlWaveformItemViewModel();
                if (itemViewModel.Create(dataItem, variable))
                {
                    waveformItems.Add(itemViewModel);
                }                
            }
        }
    }

    public class EddlWaveformItemViewModel
    {
        public EddlNumericVariableViewModel Variable { get; set; }

        public DATA_ITEM DataItem { get; set; }

        public DisplayWaveformItem DisplayItem { get; private set; }

        /// <summary>
        /// A non-reference data item becomes a constant: ItemValue takes its data, for example 7
        /// gives ItemValue 7, and Variable is null. A null or reference data item goes through the
        /// class factory instead. Only a numeric variable view model is accepted, and its Create is
        /// called; anything else returns false. Exceptions are swallowed and also give false.
        /// </summary>
        public bool Create(DATA_ITEM dataItem, IVariable variable)
        {
            try
            {
                // The data item is copied here; a plain variable has none.
                this.DataItem = (dataItem == null) ? null : new DATA_ITEM 
                { 
                    data = dataItem.data, 
                    flags = dataItem.flags, 
                    type = dataItem.type, 
                    width = dataItem.width
                };
                this.DisplayItem = new DisplayWaveformItem();                
                if (dataItem != null && dataItem.type != DataItemType.REFERENCE)
                {
                    this.DisplayItem.ItemValue = dataItem.data;
                    this.Variable = null;
                }
                else if (dataItem == null || dataItem.type == DataItemType.REFERENCE)
                {
                    var classFctry = ClassFactoryEddlTouchViewModel.CreateClassFactoryEddlViewModel();
                    var eddlItem = classFctry.CreateInstance(variable);
                    if (eddlItem is EddlNumericVariableViewModel)
                    {
                        this.Variable = (EddlNumericVariableViewModel)eddlItem;
                        this.Variable.Create();
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }

                return true;
            }
            catch
            {

            }

            return false;
        }

        /// <summary>
        /// Only variable-backed items change here, taking the parsed display value after a
        /// successful Upload(true). Constant items and unparsable text leave ItemValue as it was.
        /// </summary>
        public void Upload()
        {
            if (this.Variable != null && this.Variable.Upload(true))
            {
                double double_value;
                if (double.TryParse(this.Variable.DisplayValue, out double_value))
                {
                    this.DisplayItem.ItemValue = double_value;
                }
            }
        }
    }

}
