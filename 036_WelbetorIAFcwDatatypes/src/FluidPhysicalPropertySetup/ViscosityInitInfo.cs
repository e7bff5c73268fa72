/*
 * Holds the viscosity setup sent across a data contract: two short-valued gas and liquid
 * temperature settings, and one standard ViscosityItemCollection. The collection has no property
 * setter and can only be replaced through SetViscosityItemCollection. Both short values start at
 * zero.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.Units;


namespace Welbetor.IA.Fcw.Datatypes.FluidPhysicalPropertySetup
{
    [KnownType(typeof(ViscosityItemCollection))]
    [DataContract]
    public class ViscosityInitInfo
    {
        [DataMember]
        short gasTempDiv;
        [DataMember]
        short liquidTempDiv;
        [DataMember]
        ViscosityItemCollection standardViscosityItemCollection;

        public short LiquidTempDiv
        {
            get => liquidTempDiv;
            set => liquidTempDiv = value;
        }

        public short GasTempDiv
        {
            get => gasTempDiv;
            set => gasTempDiv = value;
        }

        /// <summary>
        /// Read-only view of the standard collection. It stays null after the parameterless
        /// constructor until SetViscosityItemCollection is called or deserialization fills it, so
        /// callers must check for null.
        /// </summary>
        public ViscosityItemCollection StandardViscosityItemCollection
        {
            get => standardViscosityItemCollection; 
        }

        public ViscosityInitInfo()
        {

        }

       /// <summary>
       /// Stores the caller's reference, so later changes to that collection show up here. Passing
       /// null clears the current collection.
       /// </summary>
       public void SetViscosityItemCollection(ViscosityItemCollection viscosityItemCollection)
        {
            standardViscosityItemCollection = viscosityItemCollection;
        }
    }
}
