using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Common.DataTypes.Verification
{
    /// <summary>
    /// Define the model of basic report.
    /// 
    /// this compoent will be used to generate unit and value pair in data report and test report
    /// </summary>
    [Serializable]
    [DataContract]
    public class NewReportDataModel
    {
        /// <summary>
        /// The string of value.
        /// </summary>
        [DataMember]
        public string Value
        {
            // The private setters still let the data contract serializer restore the value.
            get;
            private set;
        }

        /// <summary>
        /// The string of unit.
        /// </summary>
        [DataMember]
        public string Unit
        {
            get;
            private set;
        }

        /// <summary>
        /// unit defaults to an empty string for values that have no unit.
        /// </summary>
        public NewReportDataModel(string value, string unit = "")
        {
            Value = value;
            Unit = unit;
        }
    }
}
