/*
 * Builds grid displays of device variables. EddlGridViewMode reads an IGrid item in Create,
 * working out the row and column counts, the caption strings and the variable IDs to request. Load
 * then fetches those items and builds one cell view model each through
 * ClassFactoryEddlGridViewModel on the attached control's dispatcher, and Upload refreshes their
 * values from the device by symbol name. The six small classes before it wrap the standard
 * variable view models with a CreateInstance factory and a SetReadOnly that locks the cell and
 * applies fixed grid colours. Create must run before Load, because Load only requests the IDs that
 * Create collected.
 */
namespace Welbetor.Dtm.EddlViewControl.ViewModels.ViewModelGridData
{
    using Fdt.Dtm.Infrastructure;
    using Fdt.Dtm.Infrastructure.DtmMessages;
    using Fdt.Dtm.Infrastructure.UserInterface;
    using Welbetor.Dds.Hart;
    using Welbetor.Dtm.EddlViewControl.Common;
    using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;
    using Welbetor.Dtm.EddlViewControl.ViewModels.Factory;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using EddlTimeValueVariableViewModel = Welbetor.Dtm.EddlViewControl.ViewModelTouch.EddlTimeValueVariableViewModel;

    #region EddlGridBitEnumVariableViewModel

    /// <summary>
    /// Bit-enum cell for grids. It is internal, so code outside this assembly reaches it only
    /// through the IEddlBaseItem that CreateInstance returns.
    /// </summary>
    internal class EddlGridBitEnumVariableViewModel : EddlBitEnumVariableViewModel
    {
        /// <summary>
        /// Only assigns BaseItem and leaves Create and Load to the caller.
        /// </summary>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            EddlGridBitEnumVariableViewModel result = new EddlGridBitEnumVariableViewModel();
            result.BaseItem = _item;
            return result;
        }

        /// <summary>
        /// Called by EddlGridViewMode when the whole grid has READ handling, which overrides the
        /// cell's own handling and restyles it. Nothing in this class switches the cell back to
        /// editable.
        /// </summary>
        public void SetReadOnly()
        {
            this.IsReadOnly = true;
            this.SetDispalyValueColor();
        }

        private void SetDispalyValueColor()
        {
            // Opaque background brush for read-only cells; every grid cell type in this file uses
            // the same ARGB values, so all locked cells look alike.
            System.Windows.Media.Color backgroundColor = System.Windows.Media.Color.FromArgb(//alpha
                                                                                    0xFF,
                //R
                                                                                    0xDF,

                //G
                                                                                    0xE4,

                //B
                                                                                    0xE8);
            this.DisplayValueColor = new System.Windows.Media.SolidColorBrush(backgroundColor);

            System.Windows.Media.Color fontColor = System.Windows.Media.Color.FromArgb(//alpha
                                                                                    0xFF,
                //R
                                                                                    0x2D,

                //G
                                                                                    0x46,

                //B
                                                                                    0x50);
            this.DisplayValueFontColor = new System.Windows.Media.SolidColorBrush(fontColor);

            // Null leaves bindings to DisplayValueBorderColor with no brush.
            this.DisplayValueBorderColor =  null;
        }
    }

    #endregion

    #region EddlGridDateVariableViewModel

    /// <summary>
    /// Date cell for grids, with the same factory and read-only styling as the other cell types
    /// here.
    /// </summary>
    public class EddlGridDateVariableViewModel : EddlDateVariableViewModel
    {
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            EddlGridDateVariableViewModel result = new EddlGridDateVariableViewModel();
            result.BaseItem = _item;
            return result;
        }

        /// <summary>
        /// Locks the date cell and swaps in the shared read-only brushes.
        /// </summary>
        public void SetReadOnly()
        {
            this.IsReadOnly = true;
            this.SetDispalyValueColor();
        }

        private void SetDispalyValueColor()
        {
            System.Windows.Media.Color backgroundColor = System.Windows.Media.Color.FromArgb(//alpha
                                                                                    0xFF,
                //R
                                                                                    0xDF,

                //G
                                                                                    0xE4,

                //B
                                                                                    0xE8);
            this.DisplayValueColor = new System.Windows.Media.SolidColorBrush(backgroundColor);

            System.Windows.Media.Color fontColor = System.Windows.Media.Color.FromArgb(//alpha
                                                                                    0xFF,
                //R
                                                                                    0x2D,

                //G
                                                                                    0x46,

                //B
                                                                                    0x50);
            this.DisplayValueFontColor = new System.Windows.Media.SolidColorBrush(fontColor);

            this.DisplayValueBorderColor = null;
        }
    }
    #endregion

    #region EddlGridEnumVariableViewModel
    /// <summary>
    /// Enumeration cell for grids; its SetReadOnly is reached from
    /// ResetVariableHandingToSameGridHandlingAttribute.
    /// </summary>
    public class EddlGridEnumVariableViewModel : EddlEnumVariableViewModel
    {
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            EddlGridEnumVariableViewModel result = new EddlGridEnumVariableViewModel();
            result.BaseItem = _item;
            return result;
        }

        public void SetReadOnly()
        {
            this.IsReadOnly = true;
            this.SetDispalyValueColor();
        }

        private void SetDispalyValueColor()
        {
            System.Windows.Media.Color backgroundColor = System.Windows.Media.Color.FromArgb(//alpha
                                                                                    0xFF,
                //R
                                                                                    0xDF,

                //G
                                                                                    0xE4,

                //B
                                                                                    0xE8);
            this.DisplayValueColor = new System.Windows.Media.SolidColorBrush(backgroundColor);

            System.Windows.Media.Color fontColor = System.Windows.Media.Color.FromArgb(//alpha
                                                                                    0xFF,
                //R
                                                                                    0x2D,

                //G
                                                                                    0x46,

                //B
                                                                                    0x50);
            this.DisplayValueFontColor = new System.Windows.Media.SolidColorBrush(fontColor);

            this.DisplayValueBorderColor =  null;
        }
    }
    #endregion

    #region EddlGridNumericVariableViewModel
    /// <summary>
    /// Numeric cell for grids; it is the first type that
    /// ResetVariableHandingToSameGridHandlingAttribute tests for.
    /// </summary>
    public class EddlGridNumericVariableViewModel : EddlNumericVariableViewModel
    {
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            EddlGridNumericVariableViewModel result = new EddlGridNumericVariableViewModel();
            result.BaseItem = _item;
            return result;
        }

        public void SetReadOnly()
        {
            this.IsReadOnly = true;
            this.SetDispalyValueColor();
        }

        private void SetDispalyValueColor()
        {
            System.Windows.Media.Color backgroundColor = System.Windows.Media.Color.FromArgb(//alpha
                                                                                    0xFF,
                //R
                                                                                    0xDF,

                //G
                                                                                    0xE4,

                //B
                                                                                    0xE8);
            this.DisplayValueColor = new System.Windows.Media.SolidColorBrush(backgroundColor);

            System.Windows.Media.Color fontColor = System.Windows.Media.Color.FromArgb(//alpha
                                                                                    0xFF,
                //R
                                                                                    0x2D,

                //G
                                                                                    0x46,

                //B
                                                                                    0x50);
            this.DisplayValueFontColor = new System.Windows.Media.SolidColorBrush(fontColor);

            this.DisplayValueBorderColor =  null;
        }
    }
    #endregion

    #region EddlGridStrVariableViewModel
    /// <summary>
    /// String cell for grids; the protected constructor leaves CreateInstance as the only way to
    /// build one outside derived classes.
    /// </summary>
    public class EddlGridStrVariableViewModel : EddlStrVariableViewModel
    {
        protected EddlGridStrVariableViewModel()
        {
        }

        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            EddlGridStrVariableViewModel result = new EddlGridStrVariableViewModel();
            result.BaseItem = _item;
            return result;
        }

        public void SetReadOnly()
        {
            this.IsReadOnly = true;
            this.SetDispalyValueColor();
        }

        private void SetDispalyValueColor()
        {
            System.Windows.Media.Color backgroundColor = System.Windows.Media.Color.FromArgb(//alpha
                                                                                    0xFF,
                //R
                                                                                    0xDF,

                //G
                                                                                    0xE4,

                //B
                                                                                    0xE8);
            this.DisplayValueColor = new System.Windows.Media.SolidColorBrush(backgroundColor);

            System.Windows.Media.Color fontColor = System.Windows.Media.Color.FromArgb(//alpha
                                                                                    0xFF,
                //R
                                                                                    0x2D,

                //G
                                                                                    0x46,

                //B
                                                                                    0x50);
            this.DisplayValueFontColor = new System.Windows.Media.SolidColorBrush(fontColor);

            this.DisplayValueBorderColor = null;
        }
    }
    #endregion

    #region EddlGridTimeValueVariableViewModel
    /// <summary>
    /// Time-value cell for grids, based on the touch namespace's EddlTimeValueVariableViewModel
    /// through the alias at the top of the file.
    /// </summary>
    public class EddlGridTimeValueVariableViewModel : EddlTimeValueVariableViewModel
    {
        private const uint TS_SEC_SCALE_FACTOR = 32000;
        private const uint TS_SEC_PER_MIN = 60;
        private const uint TS_MIN_PER_HR = 60;
        private const uint TS_HRS_PER_DAY = 24;


        /// <summary>
        /// Protected, so callers get instances through CreateInstance.
        /// </summary>
        protected EddlGridTimeValueVariableViewModel()
        {
        }

        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            EddlGridTimeValueVariableViewModel result = new EddlGridTimeValueVariableViewModel();
            result.BaseItem = _item;
            return result;
        }

        /// <summary>
        /// Same locking as the other grid cells: IsReadOnly plus the shared read-only brushes.
        /// </summary>
        public void SetReadOnly()
        {
            this.IsReadOnly = true;
            this.SetDispalyValueColor();
        }

        private void SetDispalyValueColor()
        {
            System.Windows.Media.Color backgroundColor = System.Windows.Media.Color.FromArgb(//alpha
                                                                                    0xFF,
                //R
                                                                                    0xDF,

                //G
                                                                                    0xE4,

                //B
                                                                                    0xE8);
            this.DisplayValueColor = new System.Windows.Media.SolidColorBrush(backgroundColor);

            System.Windows.Media.Color fontColor = System.Windows.Media.Color.FromArgb(//alpha
                                                                                    0xFF,
                //R
                                                                                    0x2D,

                //G
                                                                                    0x46,

                //B
                                                                                    0x50);
            this.DisplayValueFontColor = new System.Windows.Media.SolidColorBrush(fontColor);

            this.DisplayValueBorderColor = null;
        }
    }

     #endregion

    #region EddlGridViewModel
    /// <summary>
    /// Grid container view model. It owns the grid's layout properties, the per-cell view models
    /// and the list of item IDs to request. It also implements IPageActive, whose OnActive and
    /// OnDeactive AutoRefreshBehavior calls when this object is the DataContext of a control with
    /// IsAutoRefresh set.
    /// </summary>
    public class EddlGridViewMode : EddlEnhancedViewModelBase, Welbetor.Dtm.EddlViewControl.ViewModels.Extentions.IPageActive
    {

        #region Bindable Fields
        /// <summary>
        /// One IVariable per fetched item, appended in Load in the order the item information
        /// arrives; an item that is not an IVariable adds a null entry.
        /// </summary>
        private ObservableCollection<IVariable> variables = new ObservableCollection<IVariable>();

        /// <summary>
        /// Cell view models in the order of the fetched items. The ViewModels setter replaces the
        /// list as a whole, and every upload path and DownloadItem iterate it.
        /// </summary>
        private List<EddlVariableViewModelBase> viewModels = new List<EddlVariableViewModelBase>();


        private string gridTitle;

        private string gridHelp;

        /// <summary>
        /// Copied from the grid item's validity in GetGridViewAttritube and not interpreted here.
        /// </summary>
        private UInt32 gridvalidity;

        /// <summary>
        /// Caption strings gathered in the same traversal order as the variable IDs; they are
        /// filled with AddRange, which raises no property change.
        /// </summary>
        private List<string> gridColumnCaption = new List<string>();

        private bool gridIsReadOnly;

        private int rows;

        private int columns;

        /// <summary>
        /// Exposed through ColumnWidths and not changed by the code in this class.
        /// </summary>
        private int columnWidths = 120;

        /// <summary>
        /// Per-cell width and height; GridWidth and GridHeight are these values times the column
        /// and row counts.
        /// </summary>
        private int defaultWidth = 120;

        private int defaultHeigh = 28;

        private int gridWidth = 120;

        private int gridHeight = 28;
        #endregion

        #region Fileds

        /// <summary>
        /// Created lazily by GridViewCtrlBehavior. Its AttachedObject is the view control, and
        /// while that is null the dispatcher is null too and Load takes its no-view branch.
        /// </summary>
        private AttachedBehavior<FrameworkElement> gridViewCtrlBehavior;

        private IGrid gridItem;

        /// <summary>
        /// A copy holding only attr_avail from the grid's masks, or null when the grid has none.
        /// </summary>
        private MASKS masks;

        /// <summary>
        /// Operation IDs of every non-caption vector entry, filled in Create and sent by Load.
        /// Create appends, so calling it twice duplicates the requests.
        /// </summary>
        private List<UInt32> requestsVariableID = new List<UInt32>();

        #endregion



        /// <summary>
        /// Periodic refresh timer, null while stopped. Its callback runs on a thread-pool thread,
        /// not on the UI thread.
        /// </summary>
        protected System.Threading.Timer timer;


        #region Attributes
        public ObservableCollection<IVariable> Variables
        {
            get { return this.variables; }
            set
            {
                this.variables = value;
                OnPropertyChanged("Variables");
            }
        }

        public List<EddlVariableViewModelBase> ViewModels
        {
            get { return this.viewModels; }
            set
            {
                this.viewModels = value;
                this.OnPropertyChanged("ViewModels");

                // Rows is raised again so that bindings depending on the cell list re-evaluate the
                // row count together with it.
                this.OnPropertyChanged("Rows");
            }
        }

        public string GridTitle
        {
            get { return gridTitle; }
            set
            {
                gridTitle = value;
                this.OnPropertyChanged("GridTitle");
            }
        }

        public string GridHelp
        {
            get { return gridHelp; }
            set
            {
                gridHelp = value;
                this.OnPropertyChanged("GridHelp");
            }
        }

        public UInt32 GridValidity
        {
            get { return gridvalidity; }
            set
            {
                gridvalidity = value;
                this.OnPropertyChanged("GridValidity");
            }
        }

        public List<string> GridColumnCaption
        {
            get { return gridColumnCaption; }
            set
            {
                gridColumnCaption = value;
                this.OnPropertyChanged("GridColumnCaption");
            }
        }

        /// <summary>
        /// The protected set means only this class and its subclasses change it.
        /// </summary>
        public bool GridIsReadOnly
        {
            get { return this.gridIsReadOnly; }
            protected set
            {
                this.gridIsReadOnly = value;
                this.OnPropertyChanged("GridIsReadOnly");
            }
        }

        public int Rows
        {
            get { return rows; }
            set
            {
                rows = value;
                this.OnPropertyChanged("Rows");
            }
        }

        public int Columns
        {
            get { return columns; }
            set
            {
                columns = value;
                this.OnPropertyChanged("Columns");
            }
        }

        public int ColumnWidths
        {
            get { return columnWidths; }
            set
            {
                columnWidths = value;
                this.OnPropertyChanged("ColumnWidths");
            }
        }

        public int GridWidth
        {
            get { return gridWidth; }
            set
            {
                gridWidth = value;
                this.OnPropertyChanged("GridWidth");
            }
        }

        public int GridHeight
        {
            get { return gridHeight; }
            set
            {
                gridHeight = value;
                this.OnPropertyChanged("GridHeight");
            }
        }

        /// <summary>
        /// Created on first read and then kept, so every binding gets the same behaviour object.
        /// </summary>
        public AttachedBehavior<FrameworkElement> GridViewCtrlBehavior
        {
            get
            {
                if (this.gridViewCtrlBehavior == null)
                {
                    this.gridViewCtrlBehavior = new AttachedBehavior<FrameworkElement>();
                }
                return this.gridViewCtrlBehavior;
            }
        }

        /// <summary>
        /// Null until a view has attached through GridViewCtrlBehavior.
        /// </summary>
        private FrameworkElement GridViewCtrl
        {
            get
            {
                if (this.gridViewCtrlBehavior == null || this.gridViewCtrlBehavior.AttachedObject == null)
                {
                    return null;
                }
                return this.gridViewCtrlBehavior.AttachedObject;
            }
        }

        /// <summary>
        /// The attached control's dispatcher, or null when no control is attached. Load uses this
        /// null check to choose between building cells and refreshing existing ones.
        /// </summary>
        private System.Windows.Threading.Dispatcher GridViewCtrlDispatcher
        {
            get
            {
                if (this.GridViewCtrl == null)
                {
                    return null;
                }
                return this.GridViewCtrl.Dispatcher;
            }
        }
        #endregion

        /// <summary>
        /// Only sets BaseItem; the IGrid cast and the layout work happen later in Create.
        /// </summary>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            EddlGridViewMode result = new EddlGridViewMode();
            result.BaseItem = _item;
            return result;
        }

        #region Methods

        /// <summary>
        /// Validates and reads the grid item. base.Create runs first, then BaseItem must be an
        /// IGrid or an ArgumentNullException naming IGrid is thrown; the masks and layout
        /// attributes are copied after that.
        /// </summary>
        public override void Create(ref IWpfEddlCommunicateFunction _mainFrame, ref ContentControl _view)
        {
            base.Create(ref _mainFrame, ref _view);

            this.gridItem = this.BaseItem as IGrid;

            if (this.gridItem == null)
            {
                throw new System.ArgumentNullException("IGrid");
            }

            if (this.gridItem.masks != null)
            {
                this.masks = new MASKS();
                this.masks.attr_avail = gridItem.masks.attr_avail;
            }
            else
            {
                this.masks = null;
            }

            this.GetGridViewAttritube();
        }

        /// <summary>
        /// Copies label, help, validity and handling, then works out the grid shape and walks every
        /// vector item once. Type 6 entries become captions, and all others add their op_id to
        /// requestsVariableID. The first vector decides the second dimension, so the grid needs at
        /// least one vector.
        /// </summary>
        private void GetGridViewAttritube()
        {
            if (this.gridItem != null)
            {
                this.GridTitle = this.gridItem.label;
                this.GridHelp = this.gridItem.help;
                this.GridValidity = this.gridItem.validity;

                // READ handling makes GridIsReadOnly true and any other handling leaves it
                // false.
                if (this.gridItem.handling == Handling.READ)
                {
                    this.GridIsReadOnly = true;
                }
                else
                {
                    this.GridIsReadOnly = false;
                }
            }

            List<string> captions = new List<string>();
            int vectorsCount = this.gridItem.vectors.Count();
            UInt32 gridorient = gridItem.orient;
            int rows = 0;
            int columns = 0;

            // orientation 1: each vector is a row
            if (this.gridItem.orient == 1)
            {
                rows = this.gridItem.vectors.Count();
                // Example: orient 1 with 3 vectors of 4 items gives Rows 3 and Columns 3, since
                // the other dimension is one less than the first vector's item count.
                columns = this.gridItem.vectors[0].list.Count() - 1;
            }
            else
            {
                // Any orient other than 1 swaps the roles: vectors are columns, and the first
                // vector's item count minus one gives the rows.
                columns = this.gridItem.vectors.Count();
                rows = this.gridItem.vectors[0].list.Count() - 1;
            }

            this.Rows = rows;
            this.Columns = columns;
            // With the example's 3 rows and 3 columns, GridHeight is 28 * 3 = 84 and GridWidth is
            // 120 * 3 = 360.
            this.GridHeight = this.defaultHeigh * rows;
            this.GridWidth = this.defaultWidth * columns;

            if (this.gridItem.orient == 1)
            {
                // Row-major walk: all items of vector 0, then all items of vector 1, and so on.
                for (int i = 0; i < vectorsCount; i++)
                {
                    foreach (H_VECTOR_ITEM item in this.gridItem.vectors[i].list) // Loop through List with foreach.
                    {
                        // type 6: string caption
                        if (item.vector.type == 6)
                        {
                            captions.Add(item.vector.str);
                        }
                        else
                        {
                            this.requestsVariableID.Add((UInt32)item.vector.@ref.op_id);
                        }
                    }
                }
            }
            else
            {
                // Transposed walk: item 0 of every vector, then item 1 of every vector, so
                // captions and IDs come out row by row as in the orient 1 case. Every vector must
                // hold at least as many items as vector 0, or the indexer fails.
                for (int i = 0, itemCount = this.gridItem.vectors[0].list.Count(); i < itemCount; i++)
                {
                    for (int j = 0; j < vectorsCount; j++)
                    {
                        var item = this.gridItem.vectors[j].list[i];
                        if (item.vector.type == 6)
                        {
                            captions.Add(item.vector.str);
                        }
                        else
                        {
                            this.requestsVariableID.Add((UInt32)item.vector.@ref.op_id);
                        }
                    }
                }
            }

            // Appends to the existing list in place, so GridColumnCaption raises no
            // PropertyChanged here.
            this.GridColumnCaption.AddRange(captions);
        }

        /// <summary>
        /// Asks the main frame for the item information of requestsVariableID and finishes in its
        /// callback, so it returns true before any cell exists. With a view attached it builds the
        /// cells on the UI thread; without one it only refreshes the readable cells already in
        /// ViewModels.
        /// </summary>
        public override bool Load()
        {
            ClassFactoryEddlView factory = ClassFactoryEddlView.CreateClassFactoryEddlView();

            // Captured once so the lambda below can pass it by ref to each cell's Create.
            IWpfEddlCommunicateFunction mainWindow = this.MainFrame;

            this.GetItemBaseInformation(this.requestsVariableID.ToArray(),
                baseItems =>
                {
                    // load when the ViewModel is active in CreateClassFactory.
                    if (this.GridViewCtrlDispatcher != null)
                    {
                        // Invoke blocks the calling thread until the cells are built on the
                        // control's thread.
                        this.GridViewCtrlDispatcher.Invoke(new Action(() =>
                        {
                            // Built in a local list and published in one ViewModels assignment, so
                            // bindings see the full set at once.
                            List<EddlVariableViewModelBase> viewModels = new List<EddlVariableViewModelBase>();

                            foreach (var item in baseItems)
                            {
                                this.Variables.Add(item as IVariable);
                                ClassFactoryEddlGridViewModel classFactoryEddlGridVmWrapper = new ClassFactoryEddlGridViewModel();
                                IEddlBaseItem viewModel = classFactoryEddlGridVmWrapper.CreateInstance(item);
                                // The main frame is passed as both frame and view. The double cast
                                // compiles only via object and throws InvalidCastException at run
                                // time unless the frame is a ContentControl.
                                var temp = (ContentControl)(object)mainWindow;
                                viewModel.Create(ref mainWindow, ref temp);
                                // Each cell is created and loaded before the grid's READ handling
                                // is applied to it.
                                viewModel.Load();

                                if (viewModel is EddlVariableViewModelBase)
                                {
                                    var vm = viewModel as EddlVariableViewModelBase;

                                    // A READ grid forces its cells read-only, whatever their own
                                    // handling says.
                                    if(this.gridItem.handling == Handling.READ)
                                    {
                                        this.ResetVariableHandingToSameGridHandlingAttribute(vm);
                                    }
                                    // Cells that are not EddlVariableViewModelBase still go into
                                    // Variables but get no place in ViewModels.
                                    viewModels.Add(viewModel as EddlVariableViewModelBase);
                                }
                            }
                            this.ViewModels = viewModels;

                        }));
                    }
                    else
                    {
                        // With no view attached, it fetches readable values for the current cells
                        // and then calls Upload on each cell when they arrive. With an empty
                        // ViewModels nothing is requested.
                        this.UploadVariablesFromDevice(ss =>
                        {
                            List<object> objects = new List<object>();
                            foreach (EddlVariableViewModelBase nn in this.ViewModels)
                            {
                                nn.Upload();
                            }
                        });
                    }
                });

            return true;
        }

        /// <summary>
        /// Calls SetReadOnly on the six grid cell types by testing each in turn; any other view
        /// model is left as it is.
        /// </summary>
        private void ResetVariableHandingToSameGridHandlingAttribute(EddlVariableViewModelBase vm)
        {
            if(vm is EddlGridNumericVariableViewModel)
            {
                (vm as EddlGridNumericVariableViewModel).SetReadOnly();
            }
            else if(vm is EddlGridStrVariableViewModel)
            {
                (vm as EddlGridStrVariableViewModel).SetReadOnly();
            }
            else if (vm is EddlGridTimeValueVariableViewModel)
            {
                (vm as EddlGridTimeValueVariableViewModel).SetReadOnly();
            }
            else if (vm is EddlGridEnumVariableViewModel)
            {
                (vm as EddlGridEnumVariableViewModel).SetReadOnly();
            }
            else if (vm is EddlGridDateVariableViewModel)
            {
                (vm as EddlGridDateVariableViewModel).SetReadOnly();
            }
            else if (vm is EddlGridBitEnumVariableViewModel)
            {
                (vm as EddlGridBitEnumVariableViewModel).SetReadOnly();
            }
        }

        /// <summary>
        /// The first call, made while there are no cells yet, runs Load to build them. Later calls
        /// refresh values: every cell when all_parameter is true, otherwise only cells with
        /// Class_attr bit 2 set. It always returns true, before the device answers.
        /// </summary>
        public override bool Upload(bool all_parameter = true)
        {

            if (this.viewModels.Count == 0)
            {
                this.Load();
            }
            else
            {
                // After the values are written, each cell's own Upload runs as well.
                this.UploadDynamicVariablesFromDevice(r =>
                {
                    List<object> objects = new List<object>();
                    foreach (EddlVariableViewModelBase nn in this.ViewModels)
                    {
                        nn.Upload();

                    }
                }, all_parameter);
            }
            return true;
        }

        /// <summary>
        /// Starts the periodic refresh once; a second call while the timer exists does nothing.
        /// </summary>
        private void StartTimer()
        {
            // when UI is really displayed IsLoaded will be true.
            if (this.IsLoaded && this.timer == null)
            {
                // Created without a schedule; the Change calls below set it.
                this.timer = new System.Threading.Timer(this.TimerCallback);
                this.timer.Change(1000, Timeout.Infinite);
                // The second Change replaces the first, so the callback first fires after 1000 ms
                // and then every 6000 ms.
                this.timer.Change(1000, 6000);
            }
            return;
        }

        /// <summary>
        /// Disposes and forgets the timer so StartTimer can create a new one; with no timer it only
        /// sets the field to null.
        /// </summary>
        private void StopTimer()
        {
            if (this.timer != null)
            {
                this.timer.Dispose();
            }
            this.timer = null;
            return;
        }

        /// <summary>
        /// Refreshes every cell, because all_parameter keeps its default of true.
        /// </summary>
        protected void TimerCallback(object state)
        {
            this.UploadDynamicVariablesFromDevice(r =>
            {
                List<object> objects = new List<object>();
                foreach (EddlVariableViewModelBase nn in this.ViewModels)
                {
                    nn.Upload();
                }
            });
        }

        /// <summary>
        /// Wraps ReadEddlItemInformation and hands the returned items to callbackAction, which Load
        /// always supplies. Throws when MainFrame is null, before anything is requested.
        /// </summary>
        private void GetItemBaseInformation(UInt32[] itemIds, Action<IItemBaseInformation[]> callbackAction = null)
        {
            if (this.MainFrame == null)
            {
                throw new ArgumentNullException("mainFrame");
            }

            this.MainFrameAdaptor.ReadItemInfoFunc.ReadEddlItemInformation(itemIds, (items) =>
            {
                callbackAction(items);
                return;
            });
            return;
        }

        /// <summary>
        /// Resets and requests every cell whose handling has bit 1 set, then reads their values on
        /// a task. Example: handling 3 gives 3 &amp; 1 = 1 and is requested, while handling 2 is
        /// skipped. OnUploaded runs only when at least one name was requested and the reply
        /// arrives; the method itself returns true straight away.
        /// </summary>
        private bool UploadVariablesFromDevice(System.Action<bool> OnUploaded)
        {
            List<string> requests = new List<string>();
            foreach (var item in this.ViewModels)
            {
                if (item != null)
                {

                    EddlVariableViewModelBase ss = item as EddlVariableViewModelBase;
                    // bit 1: readable
                    if (((int)ss.Handling & 1) != 0)
                    {
                        // Values are reset before the request, so a cell with no matching response
                        // keeps its reset state.
                        ss.ResetValues();

                        requests.Add(ss.SymName);
                    }
                }
            }

            // The read is started on a task, so this method does not wait for the device.
            Task task1 = Task.Factory.StartNew(() =>
            {
                if (requests != null && requests.Count > 0)
                {
                    MainFrameAdaptor.ReadItemValueFunc.GetItemValue(requests, (responses, responseCodes, deviceStatuses, commError) =>
                    {
                        foreach (var item in this.ViewModels)
                        {
                            if (item != null)
                            {
                                EddlVariableViewModelBase ss = item as EddlVariableViewModelBase;

                                // Matching is by SymName, so two cells that share a name both get
                                // the same value.
                                if (responses.ContainsKey(ss.SymName))
                                {
                                    item.ItemValue = responses[ss.SymName];
                                }
                            }
                        }
                        if (OnUploaded != null)
                        {
                            OnUploaded(true);
                        }
                        return;
                    }, false);
                }
            });

            return true;
        }

        /// <summary>
        /// Same flow as UploadVariablesFromDevice, but the filter is the dynamic class bit instead
        /// of handling. Example with all_parameter false: Class_attr 3 gives 3 &amp; 2 = 2 and is
        /// refreshed, while Class_attr 1 gives 0 and is skipped.
        /// </summary>
        private bool UploadDynamicVariablesFromDevice(System.Action<bool> OnUploaded, bool all_parameter = true)
        {
            List<string> requests = new List<string>();
            foreach (var item in this.ViewModels)
            {
                if (item != null)
                {

                    EddlVariableViewModelBase ss = item as EddlVariableViewModelBase;
                    // bit 2: dynamic class attribute
                    if (all_parameter || (((int)item.Class_attr & 2) == 2))
                    {
                        // Reset before requesting, as in the readable-only path.
                        ss.ResetValues();

                        requests.Add(ss.SymName);
                    }
                }
            }

            Task task1 = Task.Factory.StartNew(() =>
            {
                if (requests != null && requests.Count > 0)
                {
                    MainFrameAdaptor.ReadItemValueFunc.GetItemValue(requests, (responses, responseCodes, deviceStatuses, commError) =>
                    {
                        foreach (var item in this.ViewModels)
                        {
                            if (item != null)
                            {
                                EddlVariableViewModelBase ss = item as EddlVariableViewModelBase;

                                if (responses.ContainsKey(ss.SymName))
                                {
                                    // Only cells whose SymName appears in responses get a new
                                    // ItemValue.
                                    item.ItemValue = responses[ss.SymName];
                                }
                            }
                        }
                        // OnUploaded is not called when no cell was requested, since the read is
                        // then skipped.
                        if (OnUploaded != null)
                        {
                            OnUploaded(true);
                        }
                        return;
                    }, false);
                }
            });

            return true;
        }

        #region implemented AutoRefreshBehavior's interface

        /// <summary>
        /// IPageActive hook that AutoRefreshBehavior calls when the bound control loads while
        /// visible.
        /// </summary>
        public void OnActive()
        {
        }

        /// <summary>
        /// IPageActive hook that AutoRefreshBehavior calls when the bound control unloads.
        /// </summary>
        public void OnDeactive()
        {
        }
        #endregion

        /// <summary>
        /// Merges the download dictionaries of all non-null cells into a new dictionary built on
        /// each read. A key present in two cells makes Dictionary.Add throw ArgumentException.
        /// </summary>
        public override Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                Dictionary<string, byte[]> items = new Dictionary<string, byte[]>();
                foreach (var item in this.viewModels)
                {
                    if (item != null)
                    {
                        Dictionary<string, byte[]> ddd = item.DownloadItem;
                        foreach (var xx in ddd)
                        {
                            items.Add(xx.Key, xx.Value);
                        }
                    }
                }

                return items;
            }
        }

        #endregion

    }
    #endregion
}
