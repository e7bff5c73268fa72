/*
 * Backs the Reynolds compensation window. It holds a fluid constant and two viscosity and
 * temperature pairs entered by the user, fits two coefficients from them, and sends the constant
 * and both coefficients to the device. CalculateCommand validates the inputs, writes the results
 * into the two coefficient models and remembers the constant it used. DownloadCommand sends one
 * write request through the messaging component passed to the constructor. Results are reported in
 * message boxes, and UIIsBusy stays true while a write is pending.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.Ui;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using RelayCommand = Welbetor.IA.WPF.Toolkit.MVVM.Commands.RelayCommand;


using Welbetor.IA.Rcct4.Dtm.Ui.ReynoldsCompensation.Model;
using Welbetor.IA.Rcct.Dtm.Message.ReynoldsCompensation.Request;
using Welbetor.IA.Rcct.Dtm.Message.ReynoldsCompensation.Response;

namespace Welbetor.IA.Rcct4.Dtm.Ui.ReynoldsCompensation.ViewModel
{
    public class ReynoldsCompensationViewModel : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Invocation identifier passed into every write request that Download builds.
        /// </summary>
        System.Guid invokeId;
        IUserInterfaceFunctionComponent uiFunctionComponent = null;
        /// <summary>
        /// Fluid constant captured by the last successful calculation. Download sends this value
        /// rather than the current FluidConstantValue, so the sent constant always matches the
        /// coefficients fitted with it. It stays zero until Calculate succeeds.
        /// </summary>
        private float calculatedFluidConstant;

        /// <summary>
        /// True while a download is outstanding; Download sets it, and it is cleared when the write
        /// completes or its result cannot be read.
        /// </summary>
        private bool uiIsBusy = false;
        public bool UIIsBusy
        {
            get { return uiIsBusy; }
            set
            {
                uiIsBusy = value;
                OnPropertyChanged("UIIsBusy");
            }
        }

        #region Modelling
        /// <summary>
        /// Added to each viscosity before the double logarithm in Calculate; it defaults to 0.7 and
        /// must be above 0 to pass validation.
        /// </summary>
        private float? fluidConstantValue = 0.7f;
        public float? FluidConstantValue
        {
            get
            {
                return fluidConstantValue;
            }
            set
            {
                fluidConstantValue = value;
                OnPropertyChanged("FluidConstantValue");
            }
        }

        /// <summary>
        /// First pair: validation requires its viscosity to be at least that of pair 2 and its
        /// temperature to be strictly lower.
        /// </summary>
        private ViscosityTemperature viscosityTemperatureValue1 = new ViscosityTemperature { Label = "Viscosity 1", TemperatureLabel = "at Temperature 1" };
        public ViscosityTemperature ViscosityTemperatureValue1
        {
            get
            {
                return viscosityTemperatureValue1;
            }
            set
            {
                viscosityTemperatureValue1 = value;
                OnPropertyChanged("ViscosityTemperatureValue1");
            }
        }

        private ViscosityTemperature viscosityTemperatureValue2 = new ViscosityTemperature { Label = "Viscosity 2", TemperatureLabel = "at Temperature 2" };
        public ViscosityTemperature ViscosityTemperatureValue2
        {
            get
            {
                return viscosityTemperatureValue2;
            }
            set
            {
                viscosityTemperatureValue2 = value;
                OnPropertyChanged("ViscosityTemperatureValue2");
            }
        }

        /// <summary>
        /// Receives the intercept coefficient. The setter is private and Calculate writes into
        /// Value, so bound views keep the same instance.
        /// </summary>
        private ViscosityTemperatureCoefficient viscosityTemperatureCoefficientValue1 = new ViscosityTemperatureCoefficient { Label = "VKT1" };
        public ViscosityTemperatureCoefficient ViscosityTemperatureCoefficientValue1
        {
            get
            {
                return viscosityTemperatureCoefficientValue1;
            }
            private set
            {
                viscosityTemperatureCoefficientValue1 = value;
                OnPropertyChanged("ViscosityTemperatureCoefficientValue1");
            }
        }

        private ViscosityTemperatureCoefficient viscosityTemperatureCoefficientValue2 = new ViscosityTemperatureCoefficient { Label = "VKT2" };
        public ViscosityTemperatureCoefficient ViscosityTemperatureCoefficientValue2
        {
            get
            {
                return viscosityTemperatureCoefficientValue2;
            }
            private set
            {
                viscosityTemperatureCoefficientValue2 = value;
                OnPropertyChanged("ViscosityTemperatureCoefficientValue2");
            }
        }
        #endregion

        #region Command
        public ICommand CalculateCommand
        {
            get { return new RelayCommand(obj => Calculate()); }
        }
        public ICommand DownloadCommand
        {
            // Download is offered only after both coefficients hold values, which also keeps the
            // .Value reads in Download from failing.
            get { return new RelayCommand(obj => Download(), CanExecute => CanExecuteDownload()); }
        }
        #endregion

        #region Constructor
        public ReynoldsCompensationViewModel(Guid invokeId, IUserInterfaceFunctionComponent uiFunctionComponent)
        {
            this.invokeId = invokeId;
            this.uiFunctionComponent = uiFunctionComponent;
        }
        #endregion

        #region Function
        public void Dispose()
        {
        }
        /// <summary>
        /// Validates the inputs, then fits log10(log10(v + C)) = VKT1 − VKT2·log10(T) through both
        /// points, where v is the viscosity, C the fluid constant and T the Celsius temperature
        /// plus 273.15. Any failure is reported in a message box and leaves the earlier
        /// coefficients unchanged.
        /// </summary>
        private void Calculate()
        {
            string message;
            if (ValiditeData(out message))
            {
                try
                {
                    // Slope: the difference of the double logarithms divided by the difference of
                    // log10 kelvin. Example: C = 0.7, v1 = 99.3 at 300 K and v2 = 9.3 at 400 K
                    // give double logarithms of 0.30103 and 0, so k2 = (0 − 0.30103)/(2.47712 −
                    // 2.60206) ≈ 2.409. Validation ensures T1 < T2, so the denominator is never
                    // zero.
                    var coefficient2 = (float)((Math.Log10(Math.Log10(ViscosityTemperatureValue2.ViscosityValue.Value + FluidConstantValue.Value)) - Math.Log10(Math.Log10(ViscosityTemperatureValue1.ViscosityValue.Value + FluidConstantValue.Value))) / (double)(Math.Log10((double)ViscosityTemperatureValue1.degTemperatureValue.Value + 273.15) - Math.Log10((double)ViscosityTemperatureValue2.degTemperatureValue.Value + 273.15)));
                    // Intercept from point 2: k1 = 0 + 2.409 × 2.60206 ≈ 6.269 in the example, and
                    // point 1 checks out as 6.269 − 2.409 × 2.47712 ≈ 0.301.
                    var coefficient1 = (float)(Math.Log10(Math.Log10(ViscosityTemperatureValue2.ViscosityValue.Value + FluidConstantValue.Value)) + coefficient2 * Math.Log10((double)ViscosityTemperatureValue2.degTemperatureValue.Value + 273.15));

                    // A viscosity plus the constant below 1 makes the inner logarithm negative and
                    // the outer one NaN; in that case no coefficient is written.
                    if (float.IsNaN(coefficient2) || float.IsNaN(coefficient1))
                    {
                        ShowMessageBox("Cannot calculate correctly.\r\nPlease check the entered parameters.");
                        return;
                    }

                    ViscosityTemperatureCoefficientValue2.Value = coefficient2;
                    ViscosityTemperatureCoefficientValue1.Value = coefficient1;
                    calculatedFluidConstant = FluidConstantValue.Value;

                    ShowMessageBox("Calculation finished successfully.");
                }
                catch
                {
                    // Any exception from the arithmetic is reported with the same message as a NaN
                    // result.
                    ShowMessageBox("Cannot calculate correctly.\r\nPlease check the entered parameters.");
                }
            }
            else
            {
                ShowMessageBox(message);
            }
        }

        /// <summary>
        /// Marks the UI busy and sends VK0, VK1 and VK2 in a single write request; the reply is
        /// handled in the callback, which always ends in DownloadCompleted.
        /// </summary>
        private void Download()
        {
            UIIsBusy = true;

            ReynoldsCompensationWriteRequestMessage requestWriteMessage = new ReynoldsCompensationWriteRequestMessage(invokeId);
            requestWriteMessage.VK0 = calculatedFluidConstant;
            requestWriteMessage.VK1 = ViscosityTemperatureCoefficientValue1.Value.Value;
            requestWriteMessage.VK2 = ViscosityTemperatureCoefficientValue2.Value.Value;

            AsyncCallback writeCallBack = asyncResult =>
            {
                FdtList<DtmResponseMessage> responseMessages = null;
                try
                {
                    // If ending the send throws, the error is logged and busy is cleared here;
                    // responseMessages stays null, so DownloadCompleted(false) still reports
                    // failure.
                    responseMessages = this.uiFunctionComponent.DtmUiMessaging.EndSendMessages(asyncResult);
                }
                catch (Exception ex)
                {
                    LoggerUtility.Log(ex.Message, ex.StackTrace);
                    UIIsBusy = false;
                }


                DtmResponseMessage isSuccessed = null;
                bool resultFlag = false;

                if (responseMessages != null)
                {
                    // Only the first response counts: it must be a write response with IsSuccessed
                    // true, and anything else, including an empty list, counts as failure.
                    isSuccessed = responseMessages.FirstOrDefault();

                    if (isSuccessed is ReynoldsCompensationWriteResponseMessage && (isSuccessed as ReynoldsCompensationWriteResponseMessage).IsSuccessed)
                    {
                        resultFlag = true;
                    }
                }


                DownloadCompleted(resultFlag);

            };
            uiFunctionComponent.DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(requestWriteMessage), null, writeCallBack, null);
        }

        private void DownloadCompleted(bool result)
        {
            UIIsBusy = false;
            if (result)
            {
                ShowMessageBox("Parameters downloaded successfully.");
            }
            else
            {
                ShowMessageBox("Parameters downloaded failed.");
            }
        }

        /// <summary>
        /// Runs the frame's message box through the delegate's BeginInvoke, so the caller continues
        /// without waiting for the box to close.
        /// </summary>
        private void ShowMessageBox(string msg)
        {
            Action act = () =>
            {
                this.uiFunctionComponent.FrameUi.ShowMessageBox(msg);
            };

            act.BeginInvoke(null, null);
        }

        private bool CanExecuteDownload()
        {
            return ViscosityTemperatureCoefficientValue2.Value.HasValue && ViscosityTemperatureCoefficientValue1.Value.HasValue;
        }


        /// <summary>
        /// Checks in order and stops at the first failure, returning its message: all five inputs
        /// present, then ranges, then viscosity 1 ≥ viscosity 2, then temperature 1 &lt;
        /// temperature 2. On success the message is empty.
        /// </summary>
        private bool ValiditeData(out string message)
        {
            bool validited = true;
            
            if(!this.FluidConstantValue.HasValue
                || !this.ViscosityTemperatureValue1.ViscosityValue.HasValue || !this.ViscosityTemperatureValue1.degTemperatureValue.HasValue
                || !this.ViscosityTemperatureValue2.ViscosityValue.HasValue || !this.ViscosityTemperatureValue2.degTemperatureValue.HasValue)
            {
                message = "Some parameters have not been entered.";
                validited = false;
                return validited;
            }

            // Temperature limits apply to the Celsius values, so they hold in whatever unit the
            // user chose; −70 and 370 match the bounds in ViscosityTemperature.
            if (this.FluidConstantValue.Value <= 0
                || this.ViscosityTemperatureValue1.ViscosityValue.Value <= 0
                || this.ViscosityTemperatureValue2.ViscosityValue.Value <= 0
                || this.ViscosityTemperatureValue1.degTemperatureValue.Value < -70 || this.ViscosityTemperatureValue1.degTemperatureValue.Value > 370
                || this.ViscosityTemperatureValue2.degTemperatureValue.Value < -70 || this.ViscosityTemperatureValue2.degTemperatureValue.Value > 370)
            {
                message = "Entered value is out of range.";
                validited = false;
                return validited;
            }

            if (this.ViscosityTemperatureValue2.ViscosityValue.Value > this.ViscosityTemperatureValue1.ViscosityValue.Value)
            {
                message = "The value must meet the following conditions\r\nViscosity1 ≥ Viscosity2";
                validited = false;
                return validited;
            }
            if (this.ViscosityTemperatureValue2.degTemperatureValue.Value <= this.ViscosityTemperatureValue1.degTemperatureValue.Value)
            {
                message = "The value must meet the following conditions\r\nTemperature 1 < Temperature 2";
                validited = false;
                return validited;
            }

            message = string.Empty;
            return validited;
        }
        #endregion//###Function

        #region #INotifyPropertyChanged Members//###
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(String propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
        #endregion
    }
}
