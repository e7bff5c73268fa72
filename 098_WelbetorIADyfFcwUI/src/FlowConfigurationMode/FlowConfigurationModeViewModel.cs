/*
 * Lets the wizard choose an arithmetic type and the units for volumetric flow and output range,
 * loading and saving these choices through the context's data access proxy. InitViewModel sends an
 * asynchronous request for the current mode selection, and its callback passes the responses to
 * InitializeFlowConfiguration. That method fills the properties and reports Next, or reports Skip
 * when nothing came back. ProcessData later packs the same properties into a ModeSelectionInfo,
 * sends it asynchronously and reports the outcome through SaveComplete. SetMode sets all three
 * choices at once and raises OnSequenceChanged with them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Actions;
using Welbetor.IA.Dyf.Fcw.Datatypes.FlowConfigurationMode;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter;

namespace Welbetor.IA.Dyf.Fcw.UI.FlowConfigurationMode
{
	public class FlowConfigurationModeViewModel
		: FcwWizardContext, ISequence
	{
		#region Private Variables

		// Define custom action list
		private List<FcwApplicationSpecificActionItem> customActions;

		// Define standard action list
		private List<FcwStandardActionItem> standardActions;

		/// <summary>
		/// Kept as the enum here, but sent to the data layer as its int value in ProcessData.
		/// </summary>
		private ArithmeticType arithmeticTypeSelectedItem;

		/// <summary>
		/// Holds the object received from the data layer. The unit property reads and writes this
		/// object's SelectedUnit, so it must be set before that unit setter is used.
		/// </summary>
		private EnumInfo volumetricFlow;

		private EnumInfo outputRange;

		#endregion Private Variables

		#region Public Properties

		public ArithmeticType ArithmeticTypeSelectedItem
		{
			get
			{
				return this.arithmeticTypeSelectedItem;
			}
			set
			{
				this.arithmeticTypeSelectedItem = value;
				this.OnPropertyChanged("ArithmeticTypeSelectedItem");
			}
		}

        /// <summary>
        /// Reads through to VolumetricFlowData.SelectedUnit and gives null while no data is loaded.
        /// The setter writes into that same object, so VolumetricFlowData must already be non-null.
        /// </summary>
        public FcwEnumEntry VolumetricFlowUnit
        {
            get
            {
                if (this.VolumetricFlowData != null)
                {
                    return this.VolumetricFlowData.SelectedUnit;
                }
                return null;
            }
            set
            {
                this.VolumetricFlowData.SelectedUnit = value;
                this.OnPropertyChanged("VolumetricFlowUnit");
            }
        }

		public EnumInfo VolumetricFlowData
        {
			get
            {
				return this.volumetricFlow;
			}
			set
            {
				this.volumetricFlow = value;
				this.OnPropertyChanged("VolumetricFlowData");
			}
		}

        /// <summary>
        /// Same pattern as VolumetricFlowUnit, backed by OutputRangeData, which must be non-null
        /// before the setter runs.
        /// </summary>
        public FcwEnumEntry OutputRangeUnit
        {
            get
            {
                if (this.OutputRangeData != null)
                {
                    return this.OutputRangeData.SelectedUnit;
                }
                return null;
            }
            set
            {
                this.OutputRangeData.SelectedUnit = value;
                this.OnPropertyChanged("OutputRangeUnit");
            }
        }

		public EnumInfo OutputRangeData
        {
			get
            {
				return this.outputRange;
			}
			set
            {
				this.outputRange = value;
				this.OnPropertyChanged("OutputRangeData");
			}
		}

		#endregion Public Properties

		#region Constructor

		/// <summary>
        /// Initializes a new instance of FlowConfigurationModeViewModel class.
        /// </summary>
        public FlowConfigurationModeViewModel()
        {
        }

		#endregion Constructor

		#region Base class overridden methods

		protected override string GetImageSource()
		{
			return string.Empty;
		}

		protected override IEnumerable<FcwApplicationSpecificActionItem> GetCustomActions()
		{
			if (this.customActions == null)
			{
				this.customActions = new List<FcwApplicationSpecificActionItem>();
			}

			return this.customActions;
		}

		protected override IEnumerable<FcwStandardActionItem> GetStandardActions()
		{
			if (this.standardActions == null)
			{
				this.standardActions = new List<FcwStandardActionItem>();
			}

			return this.standardActions;
		}

		protected override void InitViewModel()
		{
			// The single request carries the proxy's bus ID and the LCID of the calling thread's
			// culture, which is read here before the asynchronous call starts.
			var messages = new List<FcwRequestMessage>();

			messages.Add(
				new GetModeSelectionInfoRequestMessage(
				   this.Context.UiDataAccessProxyAgent.BusID,
                   System.Threading.Thread.CurrentThread.CurrentCulture.LCID));

			// The callback runs when the request finishes. EndProcessMessage collects the
			// responses, and InitializeFlowConfiguration turns them into property values and the
			// completion signal.
			this.Context.UiDataAccessProxyAgent.BeginProcessMessage(messages, asyncResult =>
				{
					IEnumerable<FcwResponseMessage> responses = null;
					try
					{
						responses = this.Context.UiDataAccessProxyAgent.EndProcessMessage(asyncResult);
						this.InitializeFlowConfiguration(responses);
					}
					catch (Exception)
					{
					}
				}, null);
		}

		protected override void ProcessData()
		{
			var modeSelectionInfo = new ModeSelectionInfo();

			// Cast to int because ModeSelectionInfo holds the arithmetic type as a number.
			// InitializeFlowConfiguration casts it back when loading.
			modeSelectionInfo.ArithmeticType = (int)this.ArithmeticTypeSelectedItem;

			// The whole EnumInfo objects are sent, so the units chosen through the unit setters
			// travel inside them as SelectedUnit.
			modeSelectionInfo.OutputRange = this.OutputRangeData;
			modeSelectionInfo.VolumetricFlow = this.VolumetricFlowData;

			//Then, persist selected modes to UCF.
			var messages = new List<FcwRequestMessage>();
			messages.Add(new SetModeSelectionInfoRequestMessage(modeSelectionInfo));

			this.Context.UiDataAccessProxyAgent.BeginProcessMessage(messages, asyncResult =>
				{
					IEnumerable<FcwResponseMessage> responses = null;
					try
					{
						responses = this.Context.UiDataAccessProxyAgent.EndProcessMessage(asyncResult);
					}
					catch (Exception ex)
					{
						// A failed call reports an error result carrying the exception message,
						// then returns before the success check below.
						this.SaveComplete(new Result { HasError = true, Message = ex.Message });
						return;
					}

					// Success is reported only when at least one response came back. A null or
					// empty list leads to no SaveComplete call.
					if (responses != null && responses.Count() > 0)
					{
						this.SaveComplete(new Result());
					}
				},
				null); //No need to pass anything to success
		}
		#endregion Base class overridden methods

		#region Private Methods

		private void InitializeFlowConfiguration(IEnumerable<FcwResponseMessage> responses)
		{
			if (responses != null && responses.Count() > 0)
			{
				// Only the first response is used, and only when it is a
				// GetModeSelectionInfoResponseMessage carrying mode data.
				var response = responses.FirstOrDefault() as GetModeSelectionInfoResponseMessage;
				if (response != null && response.ModeSelectionInfo != null)
				{
                    /**
                    Requirement :- If data is not present in ModeSelectionInfo or arithmetical type is NONE(37)
                    Default  arithmetical type should be shown in combination
                    **/
                    if (Enum.IsDefined(typeof(ArithmeticType), response.ModeSelectionInfo.ArithmeticType))
                    {
                        // Enum.IsDefined tests the stored int against ArithmeticType's members. A
                        // number that names a member is used as is, and any other number is
                        // replaced by UNTILIZE_NONE_ARITHMATICAL below.
                        this.ArithmeticTypeSelectedItem = (ArithmeticType)response.ModeSelectionInfo.ArithmeticType;
                    }
                    else
                    {
                        this.ArithmeticTypeSelectedItem = ArithmeticType.UNTILIZE_NONE_ARITHMATICAL;
                    }

					// The data object is assigned before its unit because the unit setter writes
					// into it. Reassigning SelectedUnit to itself keeps the value and raises the
					// unit's change notification.
					this.VolumetricFlowData = response.ModeSelectionInfo.VolumetricFlow;
                    this.VolumetricFlowUnit = this.VolumetricFlowData.SelectedUnit;

					this.OutputRangeData = response.ModeSelectionInfo.OutputRange;
                    this.OutputRangeUnit = this.OutputRangeData.SelectedUnit;

					// Next is signalled only after all three selections have been set.
					this.OnInitializeCompleted_Handler(WizardResultCode.Next);
				}
			}
			else
			{
				// A null or empty response list leads to Skip instead of Next.
				this.OnInitializeCompleted_Handler(WizardResultCode.Skip);
			}
		}

		#endregion Private Methods

		#region Iseqeunce Members

		public event SequenceChanged OnSequenceChanged;

		/// <summary>
		/// Sets the choices through their properties, so each one raises its own change
		/// notification. Both units are written into the current data objects, which must be
		/// non-null.
		/// </summary>
		public void SetMode(ArithmeticType arithType, FcwEnumEntry volumetricFlowUnit, FcwEnumEntry outputRangeUnit)
        {
			this.ArithmeticTypeSelectedItem = arithType;

			this.VolumetricFlowUnit = volumetricFlowUnit;

			this.OutputRangeUnit = outputRangeUnit;

            // Nothing is raised when there are no subscribers. The event args read the values back
            // through the properties, so the units come from the data objects.
            if (this.OnSequenceChanged != null)
            {
                this.OnSequenceChanged(this, new SequenceChangedEventArgs(this.ArithmeticTypeSelectedItem, this.VolumetricFlowUnit, this.OutputRangeUnit));
            }
        }
		#endregion Iseqeunce Members

		#region Helper Methods

		/// <summary>
		/// Forwards the result to the base class's save completion handler. It is used by both the
		/// error path and the success path of ProcessData.
		/// </summary>
		private void SaveComplete(Result result)
		{
			this.OnSaveCompleted_Handler(result);
		}

		#endregion Helper Methods
	}
}
