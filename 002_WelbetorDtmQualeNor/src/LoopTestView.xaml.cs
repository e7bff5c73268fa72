/*
 * Hosts the loop-test screen. The full constructor picks a view-model class by device type string
 * and loads its assembly and data on a background task. Only when that load finishes does it bind
 * the loading, dummy and executing panels and set the DataContext, on the UI thread. A one-second
 * DispatcherTimer then pushes fresh view-model values into eight bound controls. Button and text
 * handlers step the test output in mA or percent through CheckValidate and CalcPercent and redraw
 * the bar charts, while Start, Stop and the set key drive LoopTestStart and LoopTestStop and lock
 * or unlock the inputs. FunctionClose, Dispose and the finalizer all lead to the same close path.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using Welbetor.Dtm.QualeNor.LoopTest;
using Fdt.Dtm.Infrastructure.UserInterface;
using System.Windows.Data;
namespace Welbetor.Dtm.QualeNor
{
    /// <summary>
    /// Interaction logic for LoopTestView
    /// </summary>
    public partial class LoopTestView : UserControl, IDisposable
    {
        // LCOV_EXCL_START
        private LoopTestViewModel viewModel = null;
        /// <summary>
        /// Created and started only by the five-argument constructor; FunctionClose stops it.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer updateTimer = null;
        /// <summary>
        /// Set by CreateViewModel; the mA up/down handlers use it to choose a step of 1 or 4.
        /// </summary>
        private string devTypeId;

        /// <summary>
        /// LoopTestView Constructor
        /// </summary>
        /// <param name="mainWindow">FDT main window object</param>
        public LoopTestView(ref IWpfEddlCommunicateFunction mainWindow)
        {
            InitializeComponent();

            // The one-argument form loads synchronously on the caller's thread with fixed
            // arguments and sets the DataContext at once, without the panel bindings or the update
            // timer.
            this.viewModel = new LoopTestViewModel();
            this.viewModel.LoadAsm("EJX HART7", "0x3751", "0x000a");
            this.viewModel.LoadData();
            this.viewModel.MainWindow = mainWindow;
            this.DataContext = this.viewModel;
        }

        public LoopTestView(ref IWpfEddlCommunicateFunction mainWindow, string _model, string _devType, string _devRev, int functionId = 5)
        {
            InitializeComponent();

            // Sets the binding culture to the thread culture, so "{0:F}" and the converters format
            // and parse numbers with that culture's separators.
            this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Threading.Thread.CurrentThread.CurrentCulture.Name);

            // CreateViewModel also records devTypeId; MainWindow is assigned before the background
            // load below starts.
            this.viewModel = CreateViewModel(_devType, functionId);
            this.viewModel.MainWindow = mainWindow;

            // Only for this device type string are the three percent displays bound to
            // TestOutPutValuemA through VoltToPercentConverter: a two-way edit box, the bar chart
            // and a one-way chart text.
            if (_devType == "0x375D")
            {
                Binding bindingOut = new Binding("TestOutPutValuemA");
                bindingOut.Converter = new VoltToPercentConverter();
                bindingOut.Source = this.viewModel;
                bindingOut.Mode = BindingMode.TwoWay;
                bindingOut.StringFormat = "{0:F}";
                // While the source value is null the box shows this prompt; the percent up/down
                // handlers then fail to parse it and leave the value unchanged.
                bindingOut.TargetNullValue = "Please enter a value";
                bindingOut.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                OutPutValuePercent_txtNum.SetBinding(TextBox.TextProperty, bindingOut);
                

                Binding bindingOutbarchart = new Binding("TestOutPutValuemA");
                bindingOutbarchart.Converter = new VoltToPercentConverter();
                bindingOutbarchart.Source = this.viewModel;
                // OneTime gives the bar chart only its first value; later redraws come from
                // RefreshChart in OutPutValuePercent_txtNum_TextChanged.
                bindingOutbarchart.Mode = BindingMode.OneTime;
                bindingOutbarchart.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                testOutputValuebarChart.SetBinding(BarChart.BarValueProperty, bindingOutbarchart);

                Binding bindingOutChart = new Binding("TestOutPutValuemA");
                bindingOutChart.Converter = new VoltToPercentConverter();
                bindingOutChart.Source = this.viewModel;
                bindingOutChart.Mode = BindingMode.OneWay;
                bindingOutChart.StringFormat = "{0:F}";
                OutPutValuePercentChart_txtNum.SetBinding(TextBox.TextProperty, bindingOutChart);
            }

            // Loading runs off the UI thread so the view can appear before the assembly and data
            // are ready.
            System.Threading.Tasks.Task.Factory.StartNew(()=>
            {
                try
                {
                    this.viewModel.LoadAsm(_model, _devType, _devRev);
                    // The LoadData callback may run on any thread, so the binding work is
                    // marshalled to the UI thread with Dispatcher.Invoke.
                    this.viewModel.LoadData(()=> {
                        this.Dispatcher.Invoke(new Action(()=>{
                            try
                            {
                                // These bindings have no Source and resolve against the
                                // DataContext, which is assigned last; at that point all three
                                // panels take their values together.
                                Binding bind = new Binding("DummyBrushVisibility");
                                this.DummyBrush.SetBinding(Grid.VisibilityProperty, bind);

                                bind = new Binding("LoadingBrushVisibility");
                                this.LoadingBrush.SetBinding(Grid.VisibilityProperty, bind);

                                bind = new Binding("ExecuteVisiblity");
                                this.Executing.SetBinding(Grid.VisibilityProperty, bind);

                                this.DataContext = this.viewModel;
                            }
                            catch (Exception)
                            {
                            }
                        }));
                    });
                }
                catch (Exception)
                {
                    // If LoadAsm or LoadData throws on this task, the same bindings and
                    // DataContext are applied, so the view is wired up even though loading did not
                    // complete.
                    this.Dispatcher.Invoke(new Action(()=>{
                        try
                        {
                            Binding bind = new Binding("DummyBrushVisibility");
                            this.DummyBrush.SetBinding(Grid.VisibilityProperty, bind);

                            bind = new Binding("LoadingBrushVisibility");
                            this.LoadingBrush.SetBinding(Grid.VisibilityProperty, bind);

                            bind = new Binding("ExecuteVisiblity");
                            this.Executing.SetBinding(Grid.VisibilityProperty, bind);

                            this.DataContext = this.viewModel;
                        }
                        catch (Exception)
                        {
                        }
                    }));
                }
            });

            // setup timer , 1 sec
            this.updateTimer = new System.Windows.Threading.DispatcherTimer();
            // Because this is a DispatcherTimer, each Tick runs on the UI thread and may touch the
            // controls directly.
            this.updateTimer.Interval = new TimeSpan(0, 0, 1);

            // setup action
            this.updateTimer.Tick += new EventHandler(this.UpdateAction);

            // run timer
            this.updateTimer.Start();
        }

        /// <summary>
        /// Forces each listed binding to re-read its source. An exception on any line ends the tick
        /// early, and the controls after it wait for the next tick. This happens, for example, when
        /// a binding expression is still null because the load callback has not yet bound the
        /// brushes.
        /// </summary>
        private void UpdateAction(object sender, EventArgs e)
        {
            try
            {
                this.PrimaryVariableValue.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
                this.AnalogOutPutValue.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
                this.ApplyButton.GetBindingExpression(Button.VisibilityProperty).UpdateTarget();
                this.LoadingBrush.GetBindingExpression(Grid.VisibilityProperty).UpdateTarget();
                this.OutPutValuemA_txtNum.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
                this.OutPutValuePercent_txtNum.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
                this.OutPutValuePercentChart_txtNum.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
                this.DummyBrush.GetBindingExpression(Grid.VisibilityProperty).UpdateTarget();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Maps a device type string to one of the view-model classes, stores the string in
        /// devTypeId and returns the new model, which is also kept in the viewModel field.
        /// </summary>
        private LoopTestViewModel CreateViewModel(string _devTypeId, int functionId = 5)
        {
            switch (_devTypeId)
            {
                case "0x0042":
                    {
                        // functionId is passed only to the RCCT3, RCCT4 and generic view models;
                        // the other two classes take no argument.
                        this.viewModel = new LoopTestRCCT3.LoopTestViewModel(functionId);
                        break;
                    }
                case "0x3760":
                    {
                        this.viewModel = new LoopTestRCCT4.LoopTestViewModel(functionId);
                        break;
                    }
                case "0x0054":
                case "0x3754":
                case "0x3755":
                case "0x375F":
                    {
                        this.viewModel = new LoopTestEJX0054.LoopTestViewModel();
                        break;
                    }
                case "0x0051":
                case "0x3751":
                case "0x005C":
                case "0x375C":
                case "0x375D":
                    {
                        this.viewModel = new LoopTestViewModel();
                        break;
                    }
                default:
                    {
                        // The switch compares strings exactly, so any unlisted string, including a
                        // listed one spelled in lower case, gets the generic model.
                        this.viewModel = new LoopTestGeneric.LoopTestViewModel(functionId);
                        break;
                    }
            }
            this.devTypeId = _devTypeId;
            return this.viewModel;
        }

        ~LoopTestView()
        {
            // The finalizer only runs if Dispose was never called, because Dispose suppresses
            // finalization.
            Dispose();
        }

        public void FunctionClose()
        {
            if (this.viewModel == null)
            {
                return;
            }

            try
            {
                // A visible or hidden, rather than collapsed, Executing state means a test value
                // is in effect, so it is taken back before the view model closes.
                if (this.viewModel.ExecuteVisiblity != Visibility.Collapsed)
                {
                    // Invoke blocks until the UI thread finishes TakeBackTestValue, so the
                    // take-back completes before viewModel.FunctionClose runs.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        this.viewModel.TakeBackTestValue();
                    }));
                }
                // call view model close method
                this.viewModel.FunctionClose();

                // stop loop timer
                this.updateTimer.Stop();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// OutPutValuemA up button click
        /// </summary>
        /// <param name="sender">event button</param>
        /// <param name="e">event args</param>
        private void OutPutValuemA_cmdUp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The step depends on the device type, and CheckValidate decides the stored value;
                // for example, 12 steps to 13 for 0x375D and to 16 otherwise before validation.
                if (string.Equals(this.devTypeId, "0x375D", StringComparison.OrdinalIgnoreCase))
                {
                    this.viewModel.TestOutPutValuemA = this.viewModel.CheckValidate(this.viewModel.TestOutPutValuemA + 1);
                }
                else
                {
                    this.viewModel.TestOutPutValuemA = this.viewModel.CheckValidate(this.viewModel.TestOutPutValuemA + 4);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// OutPutValuemA down button click
        /// </summary>
        /// <param name="sender">event button</param>
        /// <param name="e">event args</param>
        private void OutPutValuemA_cmdDown_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.Equals(this.devTypeId, "0x375D", StringComparison.OrdinalIgnoreCase))
                {
                    this.viewModel.TestOutPutValuemA = this.viewModel.CheckValidate(this.viewModel.TestOutPutValuemA - 1);
                }
                else
                {
                    this.viewModel.TestOutPutValuemA = this.viewModel.CheckValidate(this.viewModel.TestOutPutValuemA - 4);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// OutPutValuePercent up button click
        /// </summary>
        /// <param name="sender">event button</param>
        /// <param name="e">event args</param>
        private void OutPutValuePercent_cmdUp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Works from the displayed percent, not the model: text "50" gives 75, which
                // CalcPercent turns into a model value before CheckValidate. Text that cannot be
                // parsed throws and is ignored.
                float f = Convert.ToSingle(this.OutPutValuePercent_txtNum.Text) + 25.0f;
                this.viewModel.TestOutPutValuemA = this.viewModel.CheckValidate(this.viewModel.CalcPercent(f));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// OutPutValuePercent button click
        /// </summary>
        /// <param name="sender">event button</param>
        /// <param name="e">event args</param>
        private void OutPutValuePercent_cmdDown_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same as the up button with -25, so "50" becomes 25 before CalcPercent and
                // CheckValidate.
                float f = Convert.ToSingle(this.OutPutValuePercent_txtNum.Text) - 25.0f;
                this.viewModel.TestOutPutValuemA = this.viewModel.CheckValidate(this.viewModel.CalcPercent(f));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// OutPutValuePercent <see cref="TextBox"/> TextChanged
        /// </summary>
        /// <param name="sender">test box</param>
        /// <param name="e">event args</param>
        private void OutPutValuePercent_txtNum_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                double value = Convert.ToDouble(this.OutPutValuePercent_txtNum.Text);
                // Only the chart value is clamped to MinValue..MaxValue; the text box keeps what
                // was typed, so 150 with MaxValue 125 draws 125.
                if (value < this.viewModel.MinValue)
                {
                    value = this.viewModel.MinValue;
                }
                else if (this.viewModel.MaxValue < value)
                {
                    value = this.viewModel.MaxValue;
                }
                this.testOutputValuebarChart.RefreshChart(value);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// PrimaryVariableValue <see cref="TextBox"/> TextChanged
        /// </summary>
        /// <param name="sender">test box</param>
        /// <param name="e">event args</param>
        private void PrimaryVariableValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Reads the PV percent from the view model rather than the text box that raised the
            // event.
            EddlNumericVariableViewModel eddlvariable = ((LoopTestViewModel)(this.DataContext)).PVPercent;

            double displayValue;
            // If DisplayValue cannot be parsed, TryParse leaves 0, so the chart drops to zero.
            double.TryParse(eddlvariable.DisplayValue, out displayValue);

            //BarChart分
            this.pVPercentBarChart.RefreshChart(displayValue);
        }

        /// <summary>
        /// AnalogOutPutValue <see cref="TextBox"/> TextChanged
        /// </summary>
        /// <param name="sender">test box</param>
        /// <param name="e">event args</param>
        private void AnalogOutPutValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Converts the mA reading to percent for the chart: 25 * ((mA / 4) - 1) gives 0 for 4
            // mA, 50 for 12 mA and 100 for 20 mA.
            EddlNumericVariableViewModel eddlvariable = ((LoopTestViewModel)(this.DataContext)).AOValue;

            double displayValue;
            double.TryParse(eddlvariable.DisplayValue, out displayValue);

            //mA値から%を計算
            this.aOValueBarChart.RefreshChart(25 * ((displayValue / 4) - 1));

            //AO変更時に再度メソッド実行
            eddlvariable = ((LoopTestViewModel)(this.DataContext)).PVPercent;
            // The PV chart is redrawn here too, so it follows AO changes even when the PV text
            // itself did not change.
            double.TryParse(eddlvariable.DisplayValue, out displayValue);

            //BarChart分
            this.pVPercentBarChart.RefreshChart(displayValue);
        }

        /// <summary>
        /// Button_Click
        /// </summary>
        /// <param name="sender">Button</param>
        /// <param name="e">event args</param>
        private void loopTestStart_Click(object sender, RoutedEventArgs e)
        {
            //入力値チェック
            this.viewModel.TestOutPutValuemA = this.viewModel.CheckValidate(this.viewModel.TestOutPutValuemA);

            // A null IsChecked counts as true; the resulting flag is passed as LoopTestStart's
            // first argument.
            bool isAuto = ManualTestRadioButton.IsChecked.HasValue ? ManualTestRadioButton.IsChecked.GetValueOrDefault() : true;
            // The result arrives through the callback, so the UI is only switched to the running
            // layout once the view model reports success.
            this.viewModel.LoopTestStart(isAuto, (responseResult)=>{
                // On true, inputs are locked and Stop is offered. On false, inputs are unlocked,
                // Start is shown again, and Stop and the Executing label are hidden.
                if (responseResult)
                {
                    ChangeIsEnableStatus(false);

                    // visibility
                    this.loopTestStart.Visibility = Visibility.Collapsed;
                    this.loopTestStop.Visibility = Visibility.Visible;
                }
                else
                {
                    ChangeIsEnableStatus(true);

                    // visibility
                    this.loopTestStart.Visibility = Visibility.Visible;
                    this.loopTestStop.Visibility = Visibility.Collapsed;
                    this.Executing.Visibility = Visibility.Collapsed;
                }
            });
        }

        /// <summary>
        /// Button_Click
        /// </summary>
        /// <param name="sender">Button</param>
        /// <param name="e">event args</param>
        private void loopTestStop_Click(object sender, RoutedEventArgs e)
        {
            //Stopボタンの処理
            if (this.viewModel.LoopTestStop())
            {
                // Reached only when LoopTestStop reports success; otherwise inputs stay locked and
                // Stop stays shown. Executing visibility is not changed here.
                ChangeIsEnableStatus(true);

                // visibility
                this.loopTestStart.Visibility = Visibility.Visible;
                this.loopTestStop.Visibility = Visibility.Collapsed;
            }
        }

        private void ChangeIsEnableStatus(bool status)
        {
            // A null IsChecked counts as manual, so in that case only the settings area below is
            // toggled.
            bool isManual = ManualTestRadioButton.IsChecked.HasValue ? ManualTestRadioButton.IsChecked.GetValueOrDefault() : true;
            if (!isManual)
            {
                //マニュアルテストのラジオボタンでなかった場合は入力周りの操作有りのためはじかない.
                this.OutPutValuemA_txtNum.IsReadOnly = status ? false : true;
                this.OutPutValuemA_cmdUp.IsEnabled = status;
                this.OutPutValuemA_cmdDown.IsEnabled = status;
                this.OutPutValuePercent_txtNum.IsReadOnly = status ? false : true;
                this.OutPutValuePercent_cmdUp.IsEnabled = status;
                this.OutPutValuePercent_cmdDown.IsEnabled = status;
            }
            // Hit testing on the settings area follows status in every mode; false blocks all
            // mouse input to it.
            this.testSettingArea.IsHitTestVisible = status;
        }

        /// <summary>
        /// Dispose Mathod
        /// </summary>
        public void Dispose()
        {
            this.FunctionClose();
            // Stops the finalizer from running FunctionClose a second time after an explicit
            // Dispose.
            GC.SuppressFinalize(this);
        }

        private void OutPutValueSetButton_KeyDown(object sender, RoutedEventArgs e)
        {
            OutPutValueChangeTask();
        }

        private void OutPutValueChangeTask()
        {
            // The set key acts only while a test is executing and the manual radio button is
            // checked (true, not null).
            if (Executing.Visibility != Visibility.Visible)
            {
                return;
            }

            if (ManualTestRadioButton.IsChecked == null)
            {
                return;
            }

            if ((bool)ManualTestRadioButton.IsChecked == false)
            {
                return;
            }

            this.viewModel.TestOutPutValuemA = this.viewModel.CheckValidate(this.viewModel.TestOutPutValuemA);

            // No callback is given, so the returned bool alone decides whether the running layout
            // is applied.
            bool result = viewModel.LoopTestStart(true, null);

            if (result)
            {
                //送信成功時のみ入力欄や設定ボタンをロックする。
                ChangeIsEnableStatus(false);

                // visibility
                this.loopTestStart.Visibility = Visibility.Collapsed;
                this.loopTestStop.Visibility = Visibility.Visible;
            }
        }
    }
}
