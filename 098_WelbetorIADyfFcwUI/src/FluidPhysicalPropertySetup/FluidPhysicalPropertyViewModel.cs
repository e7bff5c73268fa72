/*
 * Drives the fluid physical property wizard page. It loads the current setup through the UI data
 * agent, builds a density view model and a viscosity view model from it, and on save maps both
 * back into one setup object and sends it. InitViewModel sends a get request, and
 * HandleGetFluidPhysicalPropertyInitInfoResponse turns the reply into child view models with
 * editable row models. ProcessData validates both children, then GetDensityInfo and
 * GetViscosityInfo copy the edited rows into transport collections for a set request. Both calls
 * are asynchronous; their callbacks report through OnInitializeCompleted_Handler,
 * OnSaveCompleted_Handler or a message box, and the hasToInstantiate flag links the save path to
 * the next load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Actions;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.FluidTypeSetup;
using Welbetor.IA.Dyf.Fcw.Datatypes.FluidPhysicalPropertySetup;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.Resource.Properties;
using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;
using Welbetor.IA.Dyf.Fcw.UI.Common;

namespace Welbetor.IA.Dyf.Fcw.UI.FluidPhysicalPropertySetup
{
	public class FluidPhysicalPropertyViewModel : FcwWizardContext
	{
		#region #Variables

		private FluidPhysicalPropertyDensityViewModel fluidPhysicalPropertyDensityViewModel;
		private FluidPhysicalPropertyViscosityViewModel viscosityViewModel;
		private CategoryType fluidCategoryType;
		private string methodName;
		/// <summary>
		/// True until a save succeeds, and while true a load rebuilds both child view models from
		/// the server data. A load that finds it false keeps the current children and sets it back
		/// to true, so only the first load after each successful save skips the rebuild.
		/// </summary>
		private bool hasToInstantiate = true;
		/// <summary>
		/// Read once in the constructor. On load it makes viscosity and temperature display units
		/// that are not in the SI unit enums fall back to None and NAN.
		/// </summary>
		private bool isJapanCurrentRegion;
		/// <summary>
		/// Set to true by a load that follows a successful save.
		/// </summary>
		private bool isConversionRequired = false;
		private int viscosityCount;
		private int densityCount;

		#endregion

		#region #Public Properties

		public CategoryType FluidCategoryType
		{
			get
			{
				return fluidCategoryType;
			}
			set
			{
				fluidCategoryType = value;
				this.OnPropertyChanged("FluidCategoryType");
			}
		}

		public string MethodName
		{
			get
			{
				return methodName;
			}
			set
			{
				methodName = value;
				OnPropertyChanged("MethodName");
			}
		}

		public FluidPhysicalPropertyViscosityViewModel ViscosityViewModel
		{
			get
			{
				return viscosityViewModel;
			}

			set
			{
				viscosityViewModel = value;
				OnPropertyChanged("ViscosityViewModel");
			}
		}

		public FluidPhysicalPropertyDensityViewModel DensityViewModel
		{
			get
			{
				return fluidPhysicalPropertyDensityViewModel;
			}

			set
			{
				fluidPhysicalPropertyDensityViewModel = value;
				this.OnPropertyChanged("DensityViewModel");
			}
		}

		#endregion

		#region #Constructor

		public FluidPhysicalPropertyViewModel()
		{
			isJapanCurrentRegion = SystemUtil.IsJapanCurrentRegion();
		}

		#endregion

		#region #Private Methods

		/// <summary>
		/// Saves the page only when both children validate; otherwise it returns without sending
		/// anything and without raising any completion. The || stops at a failing density check, so
		/// viscosity validation runs only when density is valid. When viscosity IsValid is true it
		/// also parses the molecular weight and isentropic exponent text into doubles, so the
		/// values read below are the ones the user typed.
		/// </summary>
		protected override void ProcessData()
		{
			if (!fluidPhysicalPropertyDensityViewModel.IsValid || !viscosityViewModel.IsValid)
			{
				// Fluid physical property density model invalid
				return;
			}

			// populate physical property object (Fluid physical property) 
			FluidPhysicalPropertySetupInitInfo fluidPhysicalPropertySetupInitInfo = new FluidPhysicalPropertySetupInitInfo();
			// The fluid type is taken from the density model's gas flag; any setup that is not gas
			// is saved as liquid.
			fluidPhysicalPropertySetupInitInfo.FluidType = this.fluidPhysicalPropertyDensityViewModel.IsGasSetup ? FluidType.Gas : FluidType.Liquid;
			fluidPhysicalPropertySetupInitInfo.FluidDensityInitInfo = GetDensityInfo();
			fluidPhysicalPropertySetupInitInfo.IsentropicExponent = viscosityViewModel.IsentropicExponent;
			fluidPhysicalPropertySetupInitInfo.MolecularWeight = viscosityViewModel.Molecularweight;
			fluidPhysicalPropertySetupInitInfo.FluidViscosityInitInfo = GetViscosityInfo();

			var uiDataAgent = Context.UiDataAccessProxyAgent;

			// The request carries the current thread culture's LCID alongside the setup, and the
			// callback runs when the agent completes the call.
			uiDataAgent.BeginProcessMessage(new List<FcwRequestMessage> {
                new SetPhysicalPropertySetupInfoRequestMessage(fluidPhysicalPropertySetupInitInfo,System.Threading.Thread.CurrentThread.CurrentCulture.LCID)
            },
				(asyncResult) =>
				{
					IEnumerable<FcwResponseMessage> response = null;
					// EndProcessMessage is wrapped in try/catch here, as in InitViewModel, so a
					// failed save call shows an error instead of throwing on the callback thread.
					try
					{
						response = Context.UiDataAccessProxyAgent.EndProcessMessage(asyncResult);
						ProcessSetPhysicalPropertySetupInfoResponse(response);
					}
					catch (Exception ex)
					{
						this.Context.FcwUiFunction.ShowMessageBox(ex.Message, Resources.FluidPhysicalPropertySetup, MessageBoxType.OKError, MessageBoxResult.OK);
					}

				}, null);
		}

		protected override IEnumerable<FcwApplicationSpecificActionItem> GetCustomActions()
		{
			return null;
		}

		protected override IEnumerable<FcwStandardActionItem> GetStandardActions()
		{
			return null;
		}

		/// <summary>
		/// Requests the init info asynchronously. An exception from EndProcessMessage or the
		/// handler reports Failed through OnInitializeCompleted_Handler.
		/// </summary>
		protected override void InitViewModel()
		{
			GetFluidPhysicalPropertyInitInfoRequestMessage request = new GetFluidPhysicalPropertyInitInfoRequestMessage();
			var uiDataAgent = Context.UiDataAccessProxyAgent;
			uiDataAgent.BeginProcessMessage(new List<FcwRequestMessage> {
				request
			},
			   (asyncResult) =>
			   {
				   IEnumerable<FcwResponseMessage> response = null;
				   try
				   {
					   response = Context.UiDataAccessProxyAgent.EndProcessMessage(asyncResult);
					   this.HandleGetFluidPhysicalPropertyInitInfoResponse(response);
				   }
				   catch (Exception)
				   {
					   OnInitializeCompleted_Handler(WizardResultCode.Failed);
				   }
			   }, null);
		}

		protected override string GetImageSource()
		{
			return string.Empty;
		}

		/// <summary>
		/// Copies the viscosity page's display units into the transport object, along with the rows
		/// that GetViscosityItemCollection builds in the same units.
		/// </summary>
		private FluidViscosityInitInfo GetViscosityInfo()
		{
			// populate viscosity info from Viscosity view model
			FluidViscosityInitInfo viscosityInitInfo = new FluidViscosityInitInfo();
			viscosityInitInfo.TemperatureDisplayUnit = this.viscosityViewModel.TemperatureDisplayUnit;
			viscosityInitInfo.ViscosityDisplayUnit = this.viscosityViewModel.ViscosityDisplayUnit;
			viscosityInitInfo.SetViscosityItemCollection(GetViscosityItemCollection());

			return viscosityInitInfo;
		}

		/// <summary>
		/// Copies the density page's three display units, the reference density and the rows. The
		/// reference density value is tagged with the current density display unit.
		/// </summary>
		private FluidDensityInitInfo GetDensityInfo()
		{
			// populate Density info from Density view model
			FluidDensityInitInfo densityInitInfo = new FluidDensityInitInfo();
			densityInitInfo.DisplayDensityUnit = this.fluidPhysicalPropertyDensityViewModel.DensityUnit;
			densityInitInfo.DisplayFluidStaticPressureUnit = this.fluidPhysicalPropertyDensityViewModel.FluidStaticPressureUnit;
			densityInitInfo.DisplayTemperatureUnit = this.fluidPhysicalPropertyDensityViewModel.TemperatureUnit;
            densityInitInfo.ReferenceDensity = new DensityDataValue()
            {
                Value = this.fluidPhysicalPropertyDensityViewModel.ReferenceDensity,
                Unit = this.fluidPhysicalPropertyDensityViewModel.DensityUnit
            };
			densityInitInfo.SetFluidDensityInfoCollection(GetDensityInfoCollection());

			return densityInitInfo;
		}

		/// <summary>
		/// Builds transport rows from the edited row models and skips null rows. The collection is
		/// created with the page's current display units.
		/// </summary>
		private ViscosityItemCollection GetViscosityItemCollection()
		{
			// populate viscosity item info (FluidPhysicalSetupViscosityItemModel)
			ViscosityItemCollection viscosityItemCollection = new ViscosityItemCollection(viscosityViewModel.ViscosityDisplayUnit, viscosityViewModel.TemperatureDisplayUnit);

			foreach (var viscosityItemModel in viscosityViewModel.ViscosityItemCollection.ViscosityItems)
			{
				if (viscosityItemModel != null)
				{
					FluidViscosityInfoItem item = new FluidViscosityInfoItem()
					{
						Temperature = viscosityItemModel.Temperature,
						Viscosity = viscosityItemModel.ViscosityUnit
					};
					// ViscosityTemp holds the number the user edited. Writing it into the data
					// value's Value makes the saved row carry the edited number rather than the
					// loaded one.
					item.Viscosity.Value = viscosityItemModel.ViscosityTemp;
					viscosityItemCollection.Add(item);
				}
			}


			return viscosityItemCollection;
		}

		private FluidDensityInfoCollection GetDensityInfoCollection()
		{
			// populate density item info (FluidPhysicalSetupDensityItemModel)
			FluidDensityInfoCollection fluidDensityInfoCollection = new FluidDensityInfoCollection(fluidPhysicalPropertyDensityViewModel.DensityUnit, fluidPhysicalPropertyDensityViewModel.TemperatureUnit, fluidPhysicalPropertyDensityViewModel.FluidStaticPressureUnit);

			foreach (var densityIterator in fluidPhysicalPropertyDensityViewModel.FluidPhysicalSetupDensityCollection.Items)
			{
				if (densityIterator != null)
				{
					FluidDensityInfoItem densityInfoItem = new FluidDensityInfoItem
					{
						FluidStaticPressure = densityIterator.Pressure,
						Density = densityIterator.Density,
						Temperature = densityIterator.Temperature
					};
					// DensityTemp holds the edited density and is written into Density.Value. The
					// pressure and temperature data values pass through as they are.
					densityInfoItem.Density.Value = densityIterator.DensityTemp;
					fluidDensityInfoCollection.Add(densityInfoItem);
				}
			}

			return fluidDensityInfoCollection;
		}

		/// <summary>
		/// Handles the save reply using only its first message. A null or empty reply, or a first
		/// message of another type, ends without raising any completion. On success the method
		/// clears hasToInstantiate so the next load keeps the current child view models, then
		/// reports save completion; any other result shows the reply's description and raises no
		/// completion.
		/// </summary>
		private void ProcessSetPhysicalPropertySetupInfoResponse(IEnumerable<FcwResponseMessage> response)
		{
			if (response == null || response.Count() < 1)
			{
				return;
			}

			SetPhysicalPropertySetupInfoResponseMessage setResponseMessage = response.FirstOrDefault() as SetPhysicalPropertySetupInfoResponseMessage;

			if (setResponseMessage != null)
			{
				FcwResultInfo resultInfo = setResponseMessage.ResultInfo;

				if (resultInfo.Result == FcwResult.Success)
				{
					this.hasToInstantiate = false;
					OnSaveCompleted_Handler(new Result());
					return;
				}

				this.Context.FcwUiFunction.ShowMessageBox(resultInfo.Description, Resources.FluidPhysicalPropertySetup, MessageBoxType.OKError, MessageBoxResult.OK);
			}
		}

		/// <summary>
		/// Turns the load reply into page state from its first message only, and a missing message
		/// or missing setup info gives Failed. The fluid category must be a defined CategoryType
		/// value other than NAN. For example, a category cast from an integer outside the enum
		/// fails Enum.IsDefined and also ends as Failed.
		/// </summary>
		private void HandleGetFluidPhysicalPropertyInitInfoResponse(IEnumerable<FcwResponseMessage> response)
		{
			if (response == null || response.Count() <= 0)
			{
				OnInitializeCompleted_Handler(WizardResultCode.Failed);
				return;
			}

			GetFluidPhysicalPropertyInitInfoResponseMessage getFluidPhysicalPropertyInitInfoResponseMessage = response.FirstOrDefault() as GetFluidPhysicalPropertyInitInfoResponseMessage;

			if (getFluidPhysicalPropertyInitInfoResponseMessage == null || getFluidPhysicalPropertyInitInfoResponseMessage.FluidPhysicalPropertySetupInitInfo == null)
			{
				OnInitializeCompleted_Handler(WizardResultCode.Failed);
				return;
			}

			FluidPhysicalPropertySetupInitInfo fluidPhysicalPropertySetupInitInfo = getFluidPhysicalPropertyInitInfoResponseMessage.FluidPhysicalPropertySetupInitInfo;

			if (Enum.IsDefined(typeof(CategoryType), fluidPhysicalPropertySetupInitInfo.FluidCategory) &&
				fluidPhysicalPropertySetupInitInfo.FluidCategory != CategoryType.NAN)
			{
				// Rebuilds both child view models from the reply on the first load, and on any
				// load that does not directly follow a successful save. The property setters raise
				// change notifications, so bound views switch to the new instances.
				if (hasToInstantiate)
				{
					DensityItemCollectionInitInfo densityInitInfo = GetDensityItemCollectionInitInfo(fluidPhysicalPropertySetupInitInfo.FluidDensityInitInfo);
                    DensityViewModel = new FluidPhysicalPropertyDensityViewModel(fluidPhysicalPropertySetupInitInfo.FluidDensityInitInfo.MethodName, fluidPhysicalPropertySetupInitInfo.FluidType, densityInitInfo, fluidPhysicalPropertySetupInitInfo.FluidDensityInitInfo.ReferenceDensity);
					FluidCategoryType = fluidPhysicalPropertySetupInitInfo.FluidDensityInitInfo.FluidSetupCategory;
					MethodName = fluidPhysicalPropertySetupInitInfo.FluidDensityInitInfo.MethodName;

					ViscosityItemCollectionModel viscosityItemCollection = GetViscosityItems(fluidPhysicalPropertySetupInitInfo.FluidViscosityInitInfo);
					ViscosityViewModel = new FluidPhysicalPropertyViscosityViewModel(fluidPhysicalPropertySetupInitInfo.FluidType, viscosityItemCollection);
					// Set after construction so that the doubles are also formatted into the text
					// fields that validation checks.
					viscosityViewModel.Molecularweight = fluidPhysicalPropertySetupInitInfo.MolecularWeight;
					viscosityViewModel.IsentropicExponent = fluidPhysicalPropertySetupInitInfo.IsentropicExponent;

                    // In the Japan region, a viscosity unit whose numeric value is not a member of
                    // the SI viscosity enum is replaced by None. The viscosity view model reports
                    // None as a validation error until a unit is picked. The check casts to int,
                    // so the two enums are matched by number.
                    if(this.isJapanCurrentRegion && !Enum.IsDefined(typeof(Welbetor.IA.Dyf.Fcw.Datatypes.Units.SI.ViscosityUnits), 
                                                             (int)fluidPhysicalPropertySetupInitInfo.FluidViscosityInitInfo.ViscosityDisplayUnit))
                    {
                        viscosityViewModel.ViscosityDisplayUnit = ViscosityUnits.None;
                    }
                    else
                    {
				        viscosityViewModel.ViscosityDisplayUnit = fluidPhysicalPropertySetupInitInfo.FluidViscosityInitInfo.ViscosityDisplayUnit;
                    }

                    // Applies the same fallback to temperature, using NAN. The viscosity view
                    // model has no validation rule for its temperature display unit, so NAN is not
                    // flagged there.
                    if (this.isJapanCurrentRegion && !Enum.IsDefined(typeof(Welbetor.IA.Dyf.Fcw.Datatypes.Units.SI.TemperatureUnits),
                                                              (int)fluidPhysicalPropertySetupInitInfo.FluidViscosityInitInfo.TemperatureDisplayUnit))
                    {
				        viscosityViewModel.TemperatureDisplayUnit = TemperatureUnits.NAN;
                    }
                    else
                    {
                        viscosityViewModel.TemperatureDisplayUnit = fluidPhysicalPropertySetupInitInfo.FluidViscosityInitInfo.TemperatureDisplayUnit;
                    }
				}
				else
				{
					// A load right after a save keeps the existing children and rearms
					// hasToInstantiate, so the following load rebuilds them again.
					hasToInstantiate = true;
					isConversionRequired = true;
				}

				// Next is reported for both branches once the category check has passed.
				OnInitializeCompleted_Handler(WizardResultCode.Next);
				return;
			}

			OnInitializeCompleted_Handler(WizardResultCode.Failed);
		}

		/// <summary>
		/// Maps transport viscosity rows into editable row models and skips null rows.
		/// ViscosityTemp starts as a copy of the loaded value so that edits can be written back on
		/// save. Returns null when either the info or its collection is null.
		/// </summary>
		private ViscosityItemCollectionModel GetViscosityItems(FluidViscosityInitInfo fluidViscosityInitInfo)
		{
			List<ViscosityItemModel> viscosityItems = new List<ViscosityItemModel>();

			if (fluidViscosityInitInfo == null || fluidViscosityInitInfo.ViscosityItemCollection == null)
			{
				return null;
			}

			foreach (var viscosityItem in fluidViscosityInitInfo.ViscosityItemCollection)
			{
				if (viscosityItem != null)
				{
					viscosityItems.Add(new ViscosityItemModel() { Temperature = viscosityItem.Temperature, ViscosityUnit = viscosityItem.Viscosity, ViscosityTemp = viscosityItem.Viscosity.Value });
				}
			}

			return new ViscosityItemCollectionModel(viscosityItems);
		}

		/// <summary>
		/// Returns null when density info is missing. Otherwise it wraps the row models together
		/// with the standard atmospheric pressure and the three display units.
		/// </summary>
		private DensityItemCollectionInitInfo GetDensityItemCollectionInitInfo(FluidDensityInitInfo fluidDensityInitInfo)
		{
			if (fluidDensityInitInfo == null)
			{
				return null;
			}

			DensityItemCollectionInitInfo densityItemInitInfo = new DensityItemCollectionInitInfo(GetFluidPhysicalSetupDensityItemModelList(fluidDensityInitInfo.FluidDensityInfoCollection), fluidDensityInitInfo.StandardAtmosphericPressure)
			{
				DensityUnit = fluidDensityInitInfo.DisplayDensityUnit,
				TemperatureUnit = fluidDensityInitInfo.DisplayTemperatureUnit,
				FluidStaticPressureUnit = fluidDensityInitInfo.DisplayFluidStaticPressureUnit
			};

			return densityItemInitInfo;
		}

		/// <summary>
		/// Maps transport density rows to row models and skips null rows. DensityTemp starts at the
		/// loaded density value, and StandardTemperature keeps the loaded temperature number as a
		/// plain double separate from the Temperature data value. Returns null for a null
		/// collection.
		/// </summary>
		private IList<FluidPhysicalSetupDensityItemModel> GetFluidPhysicalSetupDensityItemModelList(FluidDensityInfoCollection standardFluidDensityInfoCollection)
		{
			if (standardFluidDensityInfoCollection == null)
			{
				return null;
			}

			List<FluidPhysicalSetupDensityItemModel> itemModelList = new List<FluidPhysicalSetupDensityItemModel>();

			foreach (var item in standardFluidDensityInfoCollection)
			{
				if (item != null)
				{
					itemModelList.Add(new FluidPhysicalSetupDensityItemModel()
					{
						Density = item.Density,
                        DensityTemp = item.Density.Value,
						Temperature = item.Temperature,
						Pressure = item.FluidStaticPressure,
                        StandardTemperature = item.Temperature.Value
					});
				}
			}

			return itemModelList;
		}

		#endregion
	}
}
