/*
 * Carries one saved set of user and sensor parameters with the time the backup ran, plus the
 * sensor's serial number and type code; the Serializable and DataContract attributes let either
 * binary or data contract serialization write it.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Common
{
    [Serializable()]
    [DataContract]
    public class BackupParametersData
    {  
        /// <summary>
        /// Stores the given list references as they are, so later changes to the caller's lists
        /// show here; the two string properties stay null until set.
        /// </summary>
        public BackupParametersData(List<RcctConfigParametersInfo> userParameters, List<RcctConfigParametersInfo> sensorParaters, DateTime executionTime)
        {
            this.UserParameters = userParameters;
            this.SensorParameters = sensorParaters;
            this.BackupExecutionTime = executionTime;
        }

        [DataMember]
        public List<RcctConfigParametersInfo> UserParameters
        {
            get;
            private set;
        }

        [DataMember]
        public List<RcctConfigParametersInfo> SensorParameters
        {
            get;
            private set;
        }

        [DataMember]
        public DateTime BackupExecutionTime
        {
            get;
            private set;
        }

        [DataMember]
        public string SensorSerialNumber
        {
            get;
            set;
        }

        [DataMember]
        public string SensorTypeMsCode
        {
            get;
            set;
        }
    }
}
