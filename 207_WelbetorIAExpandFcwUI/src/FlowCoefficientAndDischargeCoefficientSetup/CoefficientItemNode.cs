/*
 * Represents one row of a coefficient table, holding a Reynolds number and a coefficient as text
 * and reporting their errors through IDataErrorInfo. Rows are linked to their neighbours through
 * Prev and Next, set by SetPrevious and SetNext, so a row's Reynolds number can be checked against
 * the row before it. Validation reports errors only while IsEnabled is true. Changing IsEnabled
 * raises change notices for both values so bound views query them again.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Resource.Properties;
using Welbetor.IA.Fcw.UI.Common.Attributes;
using Welbetor.IA.Fcw.UI.Common.Utility;

namespace Welbetor.IA.ExpandFcw.UI.FlowCoefficientAndDischargeCoefficientSetup
{
	public class CoefficientItemNode : ViewModelBase, IDataErrorInfo
	{
		#region Fields
		private int number;
		private string reynoldsNumber;
		private string coefficient;
		private bool isEnabled;

		/// <summary>
		/// Only picks the language of the error messages returned by validation.
		/// </summary>
		public int cultureId;
		#endregion

		#region Public Constructors
		public CoefficientItemNode( int numberpara, string reynolds, string coeffi, int cultureID )
		{
			Number = numberpara;
			ReynoldsNumber = reynolds;
			Coefficient = coeffi;
			this.isEnabled = false;
            this.cultureId = cultureID;
		}

		/// <summary>
		/// Leaves both values null and the row disabled; such a row gets no errors until it is
		/// enabled.
		/// </summary>
		public CoefficientItemNode( int numberpara, int cultureID )
		{
			Number = numberpara;
			this.cultureId = cultureID;
		}

		#endregion Public Constructors

		#region Properties
		public CoefficientItemNode Prev { get; set; }

		public CoefficientItemNode Next { get; set; }

		public int Number
		{
			get
			{
				return number;
			}

			set
			{
				number = value;
				OnPropertyChanged("Number");
			}
		}

		public bool IsEnabled
		{
			get
			{
				return this.isEnabled;
			}

			set
			{
				// Changing the flag re-raises both value notices so their validation is queried
				// again; an enabled row with empty text then shows an error and a disabled one
				// shows none.
				if( this.isEnabled != value )
				{
					this.isEnabled = value;
					OnPropertyChanged("IsEnabled");
					OnPropertyChanged("Coefficient");
					OnPropertyChanged("ReynoldsNumber");
				}
			}
		}

		[Validate("ReynoldsNumber")]
		public string ReynoldsNumber
		{
			get
			{
				return this.reynoldsNumber;
			}

			set
			{
				this.reynoldsNumber = value;
				OnPropertyChanged("ReynoldsNumber");
				// Re-assigning Next's value to itself raises its change notice, so the next row's
				// order check runs again against this new value; for example, changing this row
				// from 100 to 500 makes a next row holding 200 report an order error.
				if( this.Next != null )
				{
					Next.ReynoldsNumber = Next.ReynoldsNumber;
				}
			}
		}

		[Validate("Coefficient")]
		public string Coefficient
		{
			get
			{
				return this.coefficient;
			}

			set
			{
				this.coefficient = value;
				OnPropertyChanged("Coefficient");
			}
		}
		#endregion Properties

		#region IDataErrorInfo
		public string Error { get; private set; }

		public string this[string propertyName]
		{
			get { return PerformValidation(propertyName); }
		}
		#region Private
		/// <summary>Performs the validation.</summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns> The error </returns>
		private string PerformValidation(string propertyName)
		{
			// Error is shared across calls and ends up holding the result of the latest property
			// checked; any other property name returns null.
			Error = null;

			switch( propertyName )
			{
				case "ReynoldsNumber":
					if( IsEnabled )
					{
						if( string.IsNullOrEmpty( this.ReynoldsNumber ) )
						{
							Error = ResourceUtil.GetResource( typeof( Errors ), "ValueIsNull", this.cultureId ) as string;
						}
						else
						{
							float value = 0;
							if( !float.TryParse( this.ReynoldsNumber, NumberStyles.Float, CultureInfo.CurrentCulture, out value ) )
							{
								Error = ResourceUtil.GetResource( typeof( Errors ), "ReynoldError", this.cultureId ) as string;
							}
							else
							{
								double prevValue;
								// The previous row's text may include thousands separators, and
								// when it does not parse the order check is skipped; for example
								// Prev 100 and this row 50 gives the order error, while equal
								// values pass.
								if( this.Prev != null &&
									double.TryParse( this.Prev.ReynoldsNumber, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out prevValue ) &&
									Convert.ToDouble( this.ReynoldsNumber ) < prevValue )
								{
									Error = ResourceUtil.GetResource( typeof( Errors ), "OrderError", this.cultureId ) as string;
								}
							}
						}
					}

					break;
				case "Coefficient":

					//Flow CoE and Discharge Coe: The values in the Coefficient column are made light grey. 
					// Depending on the behavior of Since the butoon cannot be disabled (M8 firmware), the OnclickOK operation and relevant operations will bring no error message under such condition. 
					// This will result in coefficient valuse disappeared. Add a condition to check IsEnable at first.
					if( IsEnabled )
					{
						if( string.IsNullOrEmpty( this.Coefficient ) )
						{
							Error = ResourceUtil.GetResource( typeof( Errors ), "ValueIsNull", this.cultureId ) as string;
						}
						else
						{
							float value;
							if( !float.TryParse( this.Coefficient, NumberStyles.Float, CultureInfo.CurrentCulture, out value ) )
							{
								Error = ResourceUtil.GetResource( typeof( Errors ), "CoeError", this.cultureId ) as string;
							}
						}
					}

					break;
			}

			return Error;
		}
        #endregion Private
        public bool IsValid
        {
            get { return DataErrorInfoValidationUtil.Validate(this).IsValid; }
        }
        #endregion IDataErrorInfo
        #region Public Methods
        public void SetPrevious( CoefficientItemNode prev )
		{
			this.Prev = prev;
		}

		public void SetNext( CoefficientItemNode next )
		{
			this.Next = next;
		}
		#endregion
	}
}
