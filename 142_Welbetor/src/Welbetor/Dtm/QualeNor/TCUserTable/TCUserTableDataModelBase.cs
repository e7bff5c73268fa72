/*
 * Gives the default setup of a point table editor: chart orientation, the choices for the valid
 * point count, column headers and unit lists. It also builds two Element defaults, each carrying
 * delegates that convert between units. X is temperature, communicated in degC and shown in degC,
 * degF, degR or K. Y is electromotive force, communicated in mV and shown in uV by default. The
 * constructor calls the virtual CreateDefaultElementX and CreateDefaultElementY, so a derived
 * override runs before the derived class's own constructor body.
 */
using System.Collections.Generic;
using Welbetor.Dtm.QualeNor.TCUserTable;

namespace Welbetor.Dtm.QualeNor.TCUserTable
{
    /// <summary>
	/// This is the base class of whole data model.
	/// </summary>
    public class TCUserTableDataModelBase
    {
        #region properties

           /// <summary>
	       /// The X(horizontal) and Y(vertical) axes of the chart are reversed or not.
	       /// </summary>
           private bool isChartReversed;

           /// <summary>
	       /// Name of M_NPOINTS
	       /// </summary>
           private string numOfPointsName;

           /// <summary>
	       /// Minimum value of list of VALID_POINTS
	       /// </summary>
           private int minPoints;

           /// <summary>
	       /// Maximum value of list of VALID_POINTS
	       /// </summary>
           private int maxPoints;

           /// <summary>
	       /// list of VALID_POINTS
	       /// </summary>
           private List<int> numOfPoints;

		   /// <summary>
	       /// The default element object of input X-axis.
	       /// </summary>
           private Element defaultElementX;

           /// <summary>
	       /// The default element object of input Y-axis.
	       /// </summary>
           private Element defaultElementY;

           /// <summary>
	       /// The string of X word for the display header of point table
	       /// </summary>
           private string columnHeaderX;

           /// <summary>
	       /// The string of Y word for the display header of point table
	       /// </summary>
           private string columnHeaderY;

           /// <summary>
	       /// The string of unit type for X
	       /// </summary>
           private string unitTypeNameX;

           /// <summary>
	       /// The string of unit type for Y
	       /// </summary>
           private string unitTypeNameY;

           /// <summary>
	       /// The list of display unit for X
	       /// </summary>
           List<string> unitListX;

           /// <summary>
	       /// The list of display unit for Y
	       /// </summary>
           List<string> unitListY;

        #endregion

        #region Constructors
        /// <summary>
        /// Constructors
        /// </summary>
        public TCUserTableDataModelBase()
        {
            // The chart starts with its axes reversed.
            IsChartReversed = true;
            NumOfPointsName = "Valid Points";
            MinPoints = 5;
            MaxPoints = 50;
            NumOfPoints = new List<int>();
            // Fills every integer from MinPoints to MaxPoints inclusive, so 5 to 50 gives 46
            // entries. The list is built once here, so setting MinPoints or MaxPoints later does
            // not rebuild it.
            for (int num = MinPoints; num <= MaxPoints; num++)
            {
                this.NumOfPoints.Add(num);
            }

            // These are virtual calls, so they run a derived override even though the derived
            // constructor body has not run yet.
            CreateDefaultElementX();
            CreateDefaultElementY();
            ColumnHeaderX = "Temperature";
            ColumnHeaderY = "Electromotive force";

            UnitTypeNameX = "Temperature Unit";
            UnitTypeNameY = "Electromotive force Unit";
            // These strings must match the case labels in ConvertByUnit and ConvertBackByUnit,
            // because any other unit falls to default and passes the value through unchanged.
            UnitListX = new List<string>() {"degC", "degF", "degR", "K"};
            UnitListY = new List<string>() {"uV", "mV"};
        }
        #endregion

        #region public methods

        /// <summary>
        /// The properties below only store and return their fields, with no change notification and
        /// no validation.
        /// </summary>
        public bool IsChartReversed
        {
            get
            {
                return isChartReversed;
            }
            set
            {
                isChartReversed = value;
            }
        }

        public string NumOfPointsName
        {
            get
            {
                return numOfPointsName;
            }
            set
            {
                numOfPointsName = value;
            }
        }

        public int MinPoints
        {
            get
            {
                return minPoints;
            }
            set
            {
                minPoints = value;
            }
        }

        public int MaxPoints
        {
            get
            {
                return maxPoints;
            }
            set
            {
                maxPoints = value;
            }
        }

        /// <summary>
        /// The setter replaces the list without checking it against MinPoints or MaxPoints.
        /// </summary>
        public List<int> NumOfPoints
        {
            get
            {
                return numOfPoints;
            }
            set
            {
                numOfPoints = value;
            }
        }

        public Element DefaultElementX
        {
            get
            {
                return defaultElementX;
            }
            set
            {
                defaultElementX = value;
            }
        }

        public Element DefaultElementY
        {
            get
            {
                return defaultElementY;
            }
            set
            {
                defaultElementY = value;
            }
        }

        public string ColumnHeaderX
        {
            get
            {
                return columnHeaderX;
            }
            set
            {
                columnHeaderX = value;
            }
        }

        public string ColumnHeaderY
        {
            get
            {
                return columnHeaderY;
            }
            set
            {
                columnHeaderY = value;
            }
        }

        public string UnitTypeNameX
        {
            get
            {
                return unitTypeNameX;
            }
            set
            {
                unitTypeNameX = value;
            }
        }

        public string UnitTypeNameY
        {
            get
            {
                return unitTypeNameY;
            }
            set
            {
                unitTypeNameY = value;
            }
        }

        public List<string> UnitListX
        {
            get
            {
                return unitListX;
            }
            set
            {
                unitListX = value;
            }
        }

        public List<string> UnitListY
        {
            get
            {
                return unitListY;
            }
            set
            {
                unitListY = value;
            }
        }
        #endregion

        #region protected methods
        /// <summary>
        /// Empty by default, and the constructor does not call it.
        /// </summary>
        protected virtual void CreateVariableList()
        {
        }

        /// <summary>
        /// This method create temperature unit, temperature unit conversion, temperature unit reverse conversion, max value, min value, current value to create InputTextBoxLabelViewModel
        /// </summary>
        protected virtual void CreateDefaultElementX()
        {
            DefaultElementX = new Element();
            DefaultElementX.Current = double.NaN;
            DefaultElementX.MaxValue = 10000;
            DefaultElementX.MinValue = -273;
            DefaultElementX.AxisType = AxisType.X;
            DefaultElementX.DisplayFormat = "6.0f";
            DefaultElementX.DisplayUnit = "degC";
            DefaultElementX.CommunicationUnit = "degC";
            DefaultElementX.EditFormat = "6.3f";

            // Converts a degC value into the given unit. For 100 degC, degF gives 1.8*100+32=212,
            // degR gives 1.8*373.15=671.67 and K gives 373.15.
            DefaultElementX.ConvertByUnit = (string unit, double input) =>
            {
                // Every branch, including default, overwrites this NaN before it is returned.
                double _return = double.NaN;
                switch (unit)
                {
                    case "degC":
                        _return = input;
                        break;
                    case "degF":
                        _return = 1.8 * input + 32;
                        break;
                    case "degR":
                        _return = 1.8 * (input + 273.15);
                        break;
                    case "K":
                        _return = input + 273.15;
                        break;
                    default:
                        _return = input;
                        break;
                }
                return _return;
            };

            // Converts back from the given unit to degC, the inverse of ConvertByUnit. 212 degF
            // gives 5/9*180=100, and 671.67 degR gives 373.15-273.15=100.
            DefaultElementX.ConvertBackByUnit = (string unit, double input) =>
            {
                double _return = double.NaN;
                switch (unit)
                {
                    case "degC":
                        _return = input;
                        break;
                    case "degF":
                        _return = 5.0 / 9.0 * (input - 32);
                        break;
                    case "degR":
                        _return = 5.0 / 9.0 * input - 273.15;
                        break;
                    case "K":
                        _return = input - 273.15;
                        break;
                    default:
                        _return = input;
                        break;
                }
                return _return;
            };
        }

		/// <summary>
        /// This method create electromotive unit, electromotive unit conversion, electromotive unit reverse conversion, max value, min value, current value to create InputTextBoxLabelViewModel
        /// </summary>
        protected virtual void CreateDefaultElementY()
        {
            // Values are shown in uV but communicated in mV, so the conversion delegates below
            // bridge the two units.
            DefaultElementY = new Element();
            DefaultElementY.Current = double.NaN;
            DefaultElementY.MaxValue = 120;
            DefaultElementY.MinValue = -10;
            DefaultElementY.AxisType = AxisType.Y;
            DefaultElementY.DisplayFormat = "6.0f";
            DefaultElementY.DisplayUnit = "uV";
            DefaultElementY.CommunicationUnit = "mV";
            DefaultElementY.EditFormat = "6.3f";

            // Converts an mV value into the given unit, so 1.5 mV gives 1500 uV. Any other unit is
            // passed through unchanged.
            DefaultElementY.ConvertByUnit = (string unit, double input) =>
            {
                double _return = double.NaN;
                switch (unit)
                {
                    case "mV":
                        _return = input;
                        break;
                    case "uV":
                        _return = input * 1000;
                        break;
                    default:
                        _return = input;
                        break;
                }
                return _return;
            };

            // Converts back to mV, so 1500 uV times 0.001 gives 1.5 mV, matching ConvertByUnit.
            DefaultElementY.ConvertBackByUnit = (string unit, double input) =>
            {
                double _return = double.NaN;
                switch (unit)
                {
                    case "mV":
                        _return = input;
                        break;
                    case "uV":
                        _return = input * 0.001;
                        break;
                    default:
                        _return = input;
                        break;
                }

                return _return;
            };
        }
        #endregion

    }

}
