using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    /// <summary>
    ///<para>Parameters are named items of data that are available inside a device.</para>
    ///<para>
    ///A structured parameter may consist of multiple parameters - each identified by a further parameter name. 
    ///An example of a parameter name for a simple parameter would be temperature for a measured value, 
    ///while a counter could be named interfaceCallStatistics.maxActiveChannels. 
    ///This name would identify a parameter which is part of a structured parameter called interfaceCallStatistics.
    ///</para>
    ///<para>
    ///Rules for parameter names:
    ///<list type="bullet">
    ///<item>
    ///<description>The characters ‘A’ to ‘Z’, ‘a’ to ‘z’, ‘_’, ‘0’ to ‘9’ are allowed. 
    ///The first character of the name shall be must be a letter or an underscore.
    /// </description> 
    /// </item>
    ///<item>
    ///<description>
    ///A period (‘.’) is used as element separator. When used, 
    ///the characters before the element separator are regarded as the name of the structured parameter 
    ///and the characters after the separator the name of the simple parameter.
    ///</description></item>
    ///</list>
    /// A device is free to support writing to a whole structured parameter, to a simple parameter or to just a part of a parameter.
    ///</para>
    ///<para>Usage of parameter names in the single communication protocols</para>
    ///<para> 
    ///HART
    ///<list type="bullet">
    ///<item>
    ///<description>For simple variables the corresponding HART variable name shall be used. </description> 
    ///</item> 
    ///<item>
    ///<description>
    ///For structured parameters (e.g. Bit enumeration variable) the parameter name shall include also the bit level value. 
    ///For example if the parameter name is WarningStatus and the bit level value is 1 (which maps to the isWarning in the device) 
    ///then the parameter name shall be set to WarninStatus.isWarning.       
    ///</description>
    ///</item>
    ///<item>
    ///<description>
    ///A DTM may not request response codes or transmit status as parameters. Parameters are defined as the process image that can be accessed 
    ///for example from a DTM’s User Interface. They are not part of the DTM’s internal communication with the device.
    ///</description>
    ///</item>
    ///</list>
    ///</para>
    ///Annex A: http://go.hartcomm.org/hcf_spec_tablecontent.html?tid=TCFF&tablenum=167
    ///
    ///<para>
    ///PROFIBUS
    ///<list type="bullet">
    ///<item> 
    ///<description>
    ///A parameter is mapped to a slot and index pair or, in case of a structured 
    ///parameter, an index and sub-index. The DTM specific parameter names shall be defined below the slot names defined in <see href="Annex B"/>
    ///</description>
    ///</item> 
    ///</list>
    ///Annex B:  ADD_LINK/PROFIBUS__Instrumentation__2018-07-05.xlsx
    ///</para>
    ///<para>
    ///Foundation Filedbus
    ///<list type="bullet">
    ///<item>
    ///<description>
    ///A parameter is mapped to a block/index pair or, in case of a structured parameter, an index and sub-index 
    ///(subparameter or record element). The DTM specific parameter names shall be defined below the block names 
    ///defined in “<see href="Annex C">”
    ///</description>
    ///</item>
    ///</list>
    ///Annex C:  ADD_LINK/FF_Name_table_V1_2.xlsx
    ///</para>
    /// </summary>
    [DataContract]
    [KnownType(typeof(Visibility))]
    public class Parameter
    {
        /// <summary>
        /// Fields are serialized directly, so ID and Block stay read-only yet round-trip.
        /// </summary>
        [DataMember]
        private string id;

        [DataMember]
        private string block;

        /// <summary>
        /// Optional on the wire; an older payload without it deserializes with the enum's default
        /// value, not Visible.
        /// </summary>
        [DataMember(IsRequired = false)]
        private Visibility visibility;


        public string ID
        {
            get
            {
                return this.id;
            }
        }

        public string Block
        {
            get
            {
                return block;
            }
        }

        public Visibility Visibility
        {
            get
            {
                return this.visibility;
    
            }

            set
            {
                this.visibility = value;
            }
        }

        /// <summary>
        /// The name is stored as given and is not checked against the naming rules above. Example:
        /// "temperature" and "interfaceCallStatistics.maxActiveChannels" are both accepted
        /// unchanged.
        /// </summary>
        public Parameter(string parameterID, string blockName = "")
        {
            if (parameterID == null)
            {
                throw new ArgumentNullException("parameterID");
            }

            // Rejects whitespace-only names such as "  "; the null case was already handled above
            // with a different exception.
            if (string.IsNullOrEmpty(parameterID) || parameterID.Trim().Length < 1)
            {
                throw new ArgumentException("parameter can't be empty or whitespace.", "parameterID");
            }

            id = parameterID;

            // The block name may be null when passed explicitly.
            block = blockName;

            //set default value.
            this.visibility = DataTypes.Visibility.Visible;


        }
    }
}
