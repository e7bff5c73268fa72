using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Calculations.Datatypes
{
	namespace Parameter
	{
		using System.Runtime.Serialization;

		/// <summary>
		/// Abstract class which represents a common interface to all ParameterValues.
		/// </summary>
        [KnownType(typeof(ParameterDataValueType))]
		[DataContractAttribute]
        public abstract class ParameterDataValue
        {
            /// <summary>
            /// Returns the value which is represented by this object.
            /// Implementation is done by the concrete ParameterValue implementation.
            /// </summary>
            /// <returns></returns>
            protected abstract object GetValue();

            /// <summary>
            /// Sets a new value for this object.
            /// Implementation is done by the concrete ParameterValue implementation.
            /// </summary>
            /// <param name="value"></param>
            protected abstract void SetValue(object value);

            /// <summary>
            /// Returns/Sets the value.
            /// Implementation is done by the concrete ParameterValue implementation.
            /// </summary>
			[DataMemberAttribute]
			public object Value
            {
                // Untyped access goes through the subclass, so callers that hold only the base
                // type still reach the typed value.
                get
                {
                    // Returns the typed Value boxed. For value types, each call yields a new box.
                    return GetValue();
                }
                set
                {
                    // The subclass casts the object to its own T, so a mismatched runtime type
                    // throws InvalidCastException.
                    SetValue(value);
                }
            }

            /// <summary>
            /// Needed by the FCW dll to know the datatype when data should be assigned.
            /// </summary>
			[DataMember]
			public ParameterDataValueType ValueType { get; internal set; }

            /// <summary>
            /// Basic constructor
            /// </summary>
            /// <param name="type"></param>
            public ParameterDataValue(ParameterDataValueType type)
            {
                // ValueType has an internal setter, so outside this assembly only constructors and
                // the serializer can set it. It must match the subclass's T for the library to
                // assign data correctly.
                ValueType = type;
            }
        }

        /// <summary>
        /// Abstract generic typed ParameterDataValue class which represents a common interface to
        /// all typed ParameterValues.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        [KnownType(typeof(IntValue))]
        [KnownType(typeof(FloatValue))]
        [KnownType(typeof(ByteArrayValue))]
        [KnownType(typeof(DoubleValue))]
        [KnownType(typeof(ParameterDataValue))]
		[DataContractAttribute]
        [KnownType(typeof(ParameterDataValueType))]
        public abstract class ParameterDataValue<T> : ParameterDataValue
        {
            /// <summary>
            /// Provides the accessor for the data property.
            /// </summary>
			[DataMemberAttribute(IsRequired=true)]
			public new T Value { get; set; }

            /// <summary>
            /// Basic constructor.
            /// </summary>
            /// <param name="type"></param>
            public ParameterDataValue(ParameterDataValueType type)
                : base(type) { }

            /// <summary>
            /// Basic constructor.
            /// </summary>
            /// <param name="value"></param>
            /// <param name="type"></param>
            public ParameterDataValue(T value, ParameterDataValueType type)
                : base(type)
            {
                // Sets the typed Value hidden with new, which is the same storage GetValue reads.
                Value = value;
            }

            #region ParameterData Overloads

            /// <summary>
            /// Returns the value which is represented by this object.
            /// Implementation for an abstract GetValue method.
            /// </summary>
            /// <returns></returns>
            protected override object GetValue()
            {
                // Reads the typed property, not the base object property, which avoids recursing
                // through GetValue.
                return Value;
            }

            /// <summary>
            /// Sets a new value for this object.
            /// Implementation for an abstract SetValue method.
            /// </summary>
            /// <param name="value"></param>
            protected override void SetValue(object value)
            {
                // A null for a reference T succeeds and stores null. A null for a value-type T
                // throws NullReferenceException, which this catch does not wrap.
                try
                {
                    // Unboxing needs the exact type. A boxed int assigned where T is long or
                    // double fails even though the numbers would convert.
                    Value = (T)value;
                }
                catch (InvalidCastException ex)
                {
                    // Keeps the original cast failure as the inner exception.
                    throw new InvalidCastException("Setting of property Value failed.", ex);
                }
            }
            #endregion
        }
	}
}
