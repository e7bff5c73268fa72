using System;
using Fdt.Dtm.DataAccess;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
	#region public delegates

	/// <summary>
	/// Delegate signature for signalling data value changed
	/// </summary>
	public delegate void DataValueChanged(object sender, DataValueChangedEventArgs e);

	#endregion //public delegates

	#region public classes

	/// <summary>
	/// DataValueChangedEventArgs
	/// </summary>
	public partial class DataValueChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DataValueChangedEventArgs"/> class.
		/// </summary>
		public DataValueChangedEventArgs()
		{
		}

		/// <summary>
		/// Gets or sets the Id.
		/// </summary>
		/// <value>The Id.</value>
		public Guid Id
		{
			// A plain holder with no checks; every property may remain at its default, such as
			// Guid.Empty or null.
			get { return this.id; }
			set { this.id = value; }
		}

        /// <summary>
        /// Gets or sets the parameter.
        /// </summary>
        /// <value>The parameter.</value>
        public Parameter Parameter
        {
            get { return this.parameter; }
            set { this.parameter = value; }
        }

		/// <summary>
		/// Gets or sets the new value.
		/// </summary>
		/// <value>The new value.</value>
        public DataValue DataValue
		{
            // The new value and DataAccessErrorInfo may both be set, so handlers should check the
            // error before using the value.
            get { return this.dataValue; }
            set { this.dataValue = value; }
		}

		/// <summary>
		/// Summary of any error that occurred during a DataAccess request
		/// </summary>
		public DataAccessErrorInfo DataAccessErrorInfo
		{
			get { return this.dataAccessErrorInfo; }
			set { this.dataAccessErrorInfo = value; }
		}
		#region Private members

		/// <summary>
		/// Id.
		/// </summary>
		private Guid id;

		/// <summary>
		/// The parameter.
		/// </summary>
		private Parameter parameter;

		/// <summary>
		/// new value.
		/// </summary>
        private DataValue dataValue;

		/// <summary>
		/// The error info.
		/// </summary>
		private DataAccessErrorInfo dataAccessErrorInfo;
		#endregion //Private members
	}
	#endregion //public classes
}
