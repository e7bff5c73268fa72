using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Calculations.Datatypes
{
    /// <summary>
    /// Holds the primary-element and pipe geometry. Each diameter and temperature is sent as an
    /// entered value, a unit code and a "Standard" copy, and all three should be kept consistent.
    /// Pipe temperature is named UI_PipeTemperature, but its standard copy is named
    /// UI_PEPipeTempStandard. Every member is required, including the material and name strings.
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class PrimaryElementSetupInformation
    {
        #region PrimaryElementSetup

        /// <summary>
        /// primary element type of selection made in the UI of the category of instrument (e.g Orifice Plate, Nozzle, V Cone etc.)
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 UI_PEType { get; set; }

        /// <summary>
        /// UI Input Value: The device code of the primary element
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 UI_PEPrimaryDeviceCode { get; set; }

        /// <summary>
        /// primary element type of selection made inside the particular primary element in the UI, made from the values found in primem
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 UI_PESubcode { get; set; }

        /// <summary>
        /// Primary Element Discharge Coefficient of selected primary element, take value from database (primem)
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_PEDisCoeff { get; set; }

        /// <summary>
        /// Primary Element Gas Expansion Factor of selected primary element, take value from database (primem)
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_PEGasExpFac { get; set; }

        /// <summary>
        /// UI Input Value: The diameter value of the primary element (can be read from primem)
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_PEDiameter { get; set; }

        /// <summary>
        /// UI Input Value: The diameter unit value of the primary element (can be read from primem)
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 UI_PEDiameterUnit { get; set; }

        /// <summary>
        /// UI Input Value: The temperature value of the primary element (can be read from primem)
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_PETemp { get; set; }

        /// <summary>
        /// UI Input Value: The temperature unit value of the primary element (can be read from primem)
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 UI_PETempUnit { get; set; }

        /// <summary>
        /// UI Input Value: The material of the primary element (can be read from primem)
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public String UI_PEMaterial { get; set; }

        /// <summary>
        /// UI Input Value: The value of the diameter of the pipe where the primary element is going to be placed.
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_PEPipeDiameter { get; set; }

        /// <summary>
        /// UI Input Value: The value of the unit of the diameter of the pipe where the primary element is going to be placed.
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 UI_PEPipeDiameterUnit { get; set; }

        /// <summary>
        /// EXTERNAL : Pipe temperature value of the pipe where the instrument is set up.
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_PipeTemperature { get; set; }

        /// <summary>
        /// EXTERNAL : Temperature unit value of the pipe where the instrument is set up.
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 UI_PipeTemperatureUnit { get; set; }

        /// <summary>
        /// EXTERNAL : Pipe material value of the pipe where the instrument is set up.
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public String UI_PipeMaterial { get; set; }

        /// <summary>
        /// UI_PEDiameter 参照オリフィス/ノズル等絞り機器口径 基準状態
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_PEDiameterStandard { get; set; }

        /// <summary>
        /// UI_PETemp 絞り機器温度値 基準状態
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_PETempStandard { get; set; }

        /// <summary>
        /// UI_PEPipeDiameter 参照配管口径 基準状態
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_PEPipeDiameterStandard { get; set; }

        /// <summary>
        /// UI_PipeTemperature 参照配管温度 基準状態
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_PEPipeTempStandard { get; set; }

        /// <summary>
        /// UI Input Value: The value of the sube type of the primary element (can be read from primem)
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public String UI_PESubCodeName { get; set; }

        /// <summary>
        /// UI Input Value: The value of the primary element (from primem)
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public String UI_PEName { get; set; }

        #endregion
    }
}
