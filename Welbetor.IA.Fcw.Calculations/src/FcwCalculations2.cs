/*
 * Extends the base flow calculations with an expanded mode selection and primary element, flow
 * coefficient and gas expansion pages, and a second file format that holds them all. Initialize
 * and RestoreState put the expanded types into State. The setters convert base-typed pages so that
 * the extra fields survive. The two extra pages live in fields of this class, not in State, and
 * each of their setters also copies its option code onto the expanded primary element.
 * WriteBinaryFile2 bundles the base state, both pages and six expanded primary element fields into
 * an FcwExpandState, and OpenBinaryFile2 restores them in that order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Calculations.Datatypes;
using Welbetor.IA.Fcw.Calculations.Datatypes.Expand;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using static Welbetor.IA.Dyf.Fcw.Calculations.CalculationHelper;
using ExpandModeSelection = Welbetor.IA.Fcw.Calculations.Datatypes.Expand.ModeSelectionInformation;
using ExpandPrimaryElement = Welbetor.IA.Fcw.Calculations.Datatypes.Expand.PrimaryElementSetupInformation;

namespace Welbetor.IA.Fcw.Calculations
{
    /// <summary>
    /// The expanded flow configuration calculations: the pages of FcwCalculations with the
    /// expanded mode selection and primary element, and the flow coefficient and gas expansion
    /// setup; WriteBinaryFile2 saves them all.
    /// </summary>
    public class FcwCalculations2 : FcwCalculations, IFcwCalculations2
    {
        /// <summary>
        /// Not part of FcwCalculationsState, so only WriteBinaryFile2 saves it, through
        /// FcwExpandState.
        /// </summary>
        private FlowCoefficientSetupInfo flowCoefficient;
        private GasExpansionSetupInfo gasExpansion;

        public override void Initialize()
        {
            // The base runs first, then both pages are replaced by their expanded types, so code
            // after Initialize can cast State.ModeSelection and State.PrimaryElement to them.
            base.Initialize();
            this.State.ModeSelection = new ExpandModeSelection();
            this.State.PrimaryElement = new ExpandPrimaryElement();
            // The lists start empty, not null, the same default OpenBinaryFile2 uses when a file
            // has no flow coefficient page.
            this.flowCoefficient = new FlowCoefficientSetupInfo() { ReynoldsNumberList = new List<double>(), CoefficientList = new List<double>() };
            this.gasExpansion = new GasExpansionSetupInfo();
        }

        public override void SetModeSelectionInfo(Datatypes.ModeSelectionInformation modeSelectionInfo)
        {
            // An expanded page is used as given. A base page is wrapped in a new expanded one that
            // copies only the calculation mode and the never-used flag, so its fluid type code is
            // the new object's default. A null argument throws here, when its properties are read.
            ExpandModeSelection expand = modeSelectionInfo as ExpandModeSelection ?? new ExpandModeSelection()
            {
                Xmtr_SimpleFlowCalcMode = modeSelectionInfo.Xmtr_SimpleFlowCalcMode,
                UI_NeverUsedRecord = modeSelectionInfo.UI_NeverUsedRecord
            };
            base.SetModeSelectionInfo(expand);
            // Mirrors the page's fluid type code into the setup mode page, so State.SetupMode must
            // already exist.
            this.State.SetupMode.Xmtr_SimpleFluidTypeCode = expand.Xmtr_SimpleFluidTypeCode;
        }

        public override void SetPrimaryElementInfo(Datatypes.PrimaryElementSetupInformation primaryElementInfo)
        {
            ExpandPrimaryElement expand = primaryElementInfo as ExpandPrimaryElement;
            // A base page is converted with ToExpand, which cannot fill the expanded-only fields.
            // Those are then taken from the current expanded element, so setting a base page does
            // not reset them. A null argument passes straight to the base class.
            if (expand == null && primaryElementInfo != null)
            {
                expand = ToExpand(primaryElementInfo);
                ExpandPrimaryElement current = this.State.PrimaryElement as ExpandPrimaryElement;
                if (current != null)
                {
                    CopyExpandFields(current, expand);
                }
            }

            base.SetPrimaryElementInfo(expand);
        }

        /// <summary>
        /// The device code of the primary element set up.
        /// </summary>
        public int GetPrimaryDeviceCode()
        {
            // Gives 0 when no primary element is set.
            return this.State.PrimaryElement == null ? 0 : this.State.PrimaryElement.UI_PEPrimaryDeviceCode;
        }

        public FlowCoefficientSetupInfo GetFlowCoefficientSetupInfo()
        {
            // Name and type are refreshed from the primary element on every read, so
            // State.PrimaryElement must not be null. The stored instance itself is returned, so a
            // caller's edits change it directly.
            this.flowCoefficient.UI_PEName = this.State.PrimaryElement.UI_PEName;
            this.flowCoefficient.UI_PEType = this.State.PrimaryElement.UI_PEType;
            return this.flowCoefficient;
        }

        /// <summary>
        /// Stores the flow coefficient page; the option goes to the primary element too.
        /// </summary>
        public void SetFlowCoefficientInfo(FlowCoefficientSetupInfo flowCoefficientSetupInfo)
        {
            // The caller's object is kept by reference, not copied.
            this.flowCoefficient = flowCoefficientSetupInfo;
            ExpandPrimaryElement expand = this.State.PrimaryElement as ExpandPrimaryElement;
            if (expand != null)
            {
                // Cast to uint, this becomes the element's option, which WriteBinaryFile2 saves as
                // DisCoeffOption. With a base-typed element the option stays only on the page.
                expand.UI_DisCoeffOption = (uint)flowCoefficientSetupInfo.UI_DisCoeffOption;
            }
        }

        public GasExpansionSetupInfo GetGasExpansionSetupInfo()
        {
            // Refreshed and returned by reference as in GetFlowCoefficientSetupInfo.
            this.gasExpansion.UI_PEName = this.State.PrimaryElement.UI_PEName;
            this.gasExpansion.UI_PEType = this.State.PrimaryElement.UI_PEType;
            return this.gasExpansion;
        }

        /// <summary>
        /// Stores the gas expansion page; the option goes to the primary element too.
        /// </summary>
        public void SetGasExpansionInfo(GasExpansionSetupInfo gasExpansionInfo)
        {
            this.gasExpansion = gasExpansionInfo;
            ExpandPrimaryElement expand = this.State.PrimaryElement as ExpandPrimaryElement;
            if (expand != null)
            {
                // As with the flow coefficient option, this becomes GasExpFacOption in the saved
                // file.
                expand.UI_GasExpFacOption = (uint)gasExpansionInfo.UI_GasExpFacOption;
            }
        }

        public byte[] WriteBinaryFile2()
        {
            // When the primary element is not the expanded type, the six expanded fields are
            // written as the defaults of a new ExpandPrimaryElement.
            ExpandPrimaryElement expand = this.State.PrimaryElement as ExpandPrimaryElement ?? new ExpandPrimaryElement();
            return WriteObject(new FcwExpandState()
            {
                Base = this.StateToSave(),
                FlowCoefficient = this.flowCoefficient,
                GasExpansion = this.gasExpansion,
                SensorTypeName = expand.UI_PESensorTypeName,
                DisCoeffOption = expand.UI_DisCoeffOption,
                GasExpFacOption = expand.UI_GasExpFacOption,
                PEThermalCoeff = expand.UI_PEThermalCoeff,
                PipeThermalCoeff = expand.UI_PipeThermalCoeff,
                SimpleFluidTypeCode = expand.Xmtr_SimpleFluidTypeCode
            });
        }

        public ResultInfo ValidateBinaryFile2(byte[] data)
        {
            FcwExpandState read;
            // Only parses the data. The object read is dropped and no state changes.
            return Deserialize(data, out read);
        }

        public ResultInfo OpenBinaryFile2(byte[] data)
        {
            FcwExpandState read;
            ResultInfo result = Deserialize(data, out read);
            // State changes only on ReturnValue 0. On any other value the current setup is kept.
            if (result.ReturnValue == 0)
            {
                // RestoreState must run first: it replaces State.PrimaryElement, so fields set
                // before it would be lost. It also always leaves an ExpandPrimaryElement there,
                // which makes the cast below hold.
                this.RestoreState(read.Base);
                ExpandPrimaryElement expand = (ExpandPrimaryElement)this.State.PrimaryElement;
                expand.UI_PESensorTypeName = read.SensorTypeName;
                expand.UI_DisCoeffOption = read.DisCoeffOption;
                expand.UI_GasExpFacOption = read.GasExpFacOption;
                expand.UI_PEThermalCoeff = read.PEThermalCoeff;
                expand.UI_PipeThermalCoeff = read.PipeThermalCoeff;
                expand.Xmtr_SimpleFluidTypeCode = read.SimpleFluidTypeCode;
                // A file without these pages gives the same empty defaults as Initialize.
                this.flowCoefficient = read.FlowCoefficient ?? new FlowCoefficientSetupInfo() { ReynoldsNumberList = new List<double>(), CoefficientList = new List<double>() };
                this.gasExpansion = read.GasExpansion ?? new GasExpansionSetupInfo();
            }

            return result;
        }

        /// <summary>
        /// Takes a state read from a file with the expanded pages (a file of FcwCalculations
        /// holds the base pages only).
        /// </summary>
        protected override void RestoreState(FcwCalculationsState read)
        {
            base.RestoreState(read);
            // The file's primary element is used as is if expanded, converted if it is a base
            // page, or built from a new default page if it is null.
            this.State.PrimaryElement = read.PrimaryElement as ExpandPrimaryElement ?? ToExpand(read.PrimaryElement ?? new Datatypes.PrimaryElementSetupInformation());
            // A base mode selection goes through SetModeSelectionInfo, which wraps it and sets the
            // setup mode's fluid type code to the wrapper's default. An expanded one is left as
            // read.
            if (!(this.State.ModeSelection is ExpandModeSelection))
            {
                this.SetModeSelectionInfo(this.State.ModeSelection ?? new Datatypes.ModeSelectionInformation());
            }
        }

        private static ExpandPrimaryElement ToExpand(Datatypes.PrimaryElementSetupInformation element)
        {
            ExpandPrimaryElement expand = new ExpandPrimaryElement();
            // Copies each public property of the base type by reflection. Values are assigned as
            // they are, so reference-typed ones are shared with the source element.
            foreach (var property in typeof(Datatypes.PrimaryElementSetupInformation).GetProperties())
            {
                property.SetValue(expand, property.GetValue(element, null), null);
            }

            return expand;
        }

        private static void CopyExpandFields(ExpandPrimaryElement from, ExpandPrimaryElement to)
        {
            // These are the six fields only the expanded type has, the same six that
            // FcwExpandState stores.
            to.UI_PESensorTypeName = from.UI_PESensorTypeName;
            to.UI_DisCoeffOption = from.UI_DisCoeffOption;
            to.UI_GasExpFacOption = from.UI_GasExpFacOption;
            to.UI_PEThermalCoeff = from.UI_PEThermalCoeff;
            to.UI_PipeThermalCoeff = from.UI_PipeThermalCoeff;
            to.Xmtr_SimpleFluidTypeCode = from.Xmtr_SimpleFluidTypeCode;
        }
    }

    /// <summary>
    /// The expanded file: the base state, the flow coefficient and gas expansion pages and the
    /// expanded primary element fields.
    /// </summary>
    [DataContract]
    public class FcwExpandState
    {
        /// <summary>
        /// Holds the base pages as StateToSave returned them. OpenBinaryFile2 hands this to
        /// RestoreState.
        /// </summary>
        [DataMember]
        public FcwCalculationsState Base { get; set; }

        /// <summary>
        /// Can be null after reading, and OpenBinaryFile2 then falls back to an empty page.
        /// </summary>
        [DataMember]
        public FlowCoefficientSetupInfo FlowCoefficient { get; set; }

        [DataMember]
        public GasExpansionSetupInfo GasExpansion { get; set; }

        /// <summary>
        /// This and the five members below hold the expanded primary element fields.
        /// OpenBinaryFile2 writes them back onto the primary element after RestoreState.
        /// </summary>
        [DataMember]
        public string SensorTypeName { get; set; }

        [DataMember]
        public uint DisCoeffOption { get; set; }

        [DataMember]
        public uint GasExpFacOption { get; set; }

        [DataMember]
        public double PEThermalCoeff { get; set; }

        [DataMember]
        public double PipeThermalCoeff { get; set; }

        [DataMember]
        public int SimpleFluidTypeCode { get; set; }
    }
}
