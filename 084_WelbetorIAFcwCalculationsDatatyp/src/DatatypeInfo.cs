namespace Welbetor.IA.Fcw.Calculations.Datatypes
{
	namespace Parameter
	{
		using System.Runtime.Serialization;

		/// <summary>
		/// Datatype info for the FCWClac dll
		/// </summary>
        [KnownType(typeof(FcwEnumInfo))]
		[DataContractAttribute]
        [KnownType(typeof(ParameterDataValueType))]
        public class DatatypeInfo
        {
            /// <summary>
            /// Typename of the datatype
            /// </summary>
			[DataMemberAttribute]
			public ParameterDataValueType Datatype { get; set; }

            /// <summary>
            /// Enumeration information object
            /// </summary>
			[DataMemberAttribute]
			public FcwEnumInfo Enumerator { get; set; }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="datatype">Datatype of the variabe</param>
            public DatatypeInfo(ParameterDataValueType datatype)
            {
                // Enumerator stays null after construction. Callers set it for enumeration types,
                // and consumers must expect null otherwise.
                Datatype = datatype;
            }
        }
    }
}
