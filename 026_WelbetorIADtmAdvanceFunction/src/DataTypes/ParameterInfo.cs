using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    [DataContract]
    [KnownType(typeof(Datatype))]
    [KnownType(typeof(SemanticInfo))]
    [KnownType(typeof(Parameter))]
    public class ParameterInfo
    {
        /// <summary>
        /// Holds the parameter object. A parameter object must be unique for one device.
        /// </summary>
        [DataMember(IsRequired = true)]
        private Parameter parameter;

        /// <summary>
        /// Neither constructor sets this, so it is false unless deserialization supplies it.
        /// </summary>
        [DataMember(IsRequired = true)]
        private bool isOnline = false;

        /// <summary>
        /// Defaults to false with the two-argument constructor and true with the four-argument one.
        /// </summary>
        [DataMember(IsRequired = true)]
        private bool canPersistData;


        [DataMember(IsRequired = true)]
        private Datatype datatype;

        /// <summary>
        /// Required on the wire, yet the two-argument constructor leaves it null, so such an
        /// instance fails deserialization checks.
        /// </summary>
        [DataMember(IsRequired = true)]
        private SemanticInfo semanticInfo;

        /// <summary>
        /// If value is true, the AdvanceFunctionDtm.Infrastructure may store the value and will return the 
        /// updated value when asked.
        /// </summary>
        public bool CanPersistData
        {
            get
            {
                return this.canPersistData;
            }
        }

        /// <summary>
        /// Indicates if the parameter can be accessed when the dtm is offline.
        /// If value of IsOnline is true, the data will be get and set via the communication channel, 
        /// otherwise yof the parameter can be accesse online, the dtm has to cache the value in Dtm side.
        /// </summary>
        public bool IsOnline
        {
            get
            {
                return this.isOnline;
            }
        }


        /// <summary>
        /// The parameter of the parameter info
        /// </summary>
        public Parameter Parameter
        {
            get
            {
                return parameter;
            }
        }

        /// <summary>
        /// The datatype of the parameter info.
        /// </summary>
        public Datatype DataType
        {
            get
            {
                return datatype;
            }
        }

        /// <summary>
        /// The semantic Info related to the parameter info ( protocol specified) in readonly mode
        /// </summary>
        public SemanticInfo SemanticInfo
        {
            get
            {
                return semanticInfo;
            }
        }


        /// <summary>
        /// Leaves semanticInfo null and canPersistData false.
        /// </summary>
        public ParameterInfo(Parameter parameter, Datatype datatype)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            this.parameter = parameter;

            this.datatype = datatype;
        }

        /// <summary>
        /// constructor the parameter info with val
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="datatype"></param>
        /// <param name="semanticInfo"></param>
        public ParameterInfo(Parameter parameter, Datatype datatype, SemanticInfo semanticInfo, bool canPersistData = true)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            if (semanticInfo == null) {
                // The reported argument name does not match the parameter name, so do not rely on
                // ParamName.
                throw new ArgumentNullException("semantincInfo");
            }

            this.parameter = parameter;

            this.datatype = datatype;

            this.semanticInfo = semanticInfo;

            this.canPersistData = canPersistData;
        }
    }
}
