/*
 * Pairs a variable name with a typed value and lets DataContractSerializer resolve the value's
 * runtime subclass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Calculations.Datatypes
{
	namespace Parameter
	{
        [KnownType("GetKnownTypes")]
		[DataContractAttribute]
        public class Parameter
        {
			[DataMemberAttribute(IsRequired = true)] 
			public String VarName { get; private set; }

			[DataMemberAttribute(IsRequired = true)] 
			public ParameterDataValue Value { get; private set; }

			/// <summary>
			/// Called by the serializer when it builds the contract. It returns each concrete
			/// ParameterDataValue subclass in that assembly, including those derived through
			/// ParameterDataValue&lt;T&gt;, so new value classes need no KnownType entry.
			/// </summary>
			private static IEnumerable<Type> GetKnownTypes()
			{
				return typeof(ParameterDataValue).Assembly.GetTypes()
					.Where(t => t.IsSubclassOf(typeof(ParameterDataValue)) && !t.IsAbstract);
			}

            /// <summary>
            /// Basic constructor.
            /// </summary>
            /// <param name="varName"></param>
            /// <param name="value"></param>
			public Parameter(string varName, ParameterDataValue value)
            {
                VarName = varName;
                Value = value;
            }
        }
    }
}
