using System;
using System.Text;

using BelneDor;


namespace GalvoVex
{
    /// <summary>
    /// Provides string formating for display and for upload export in RHT3 S540 module.
    /// Fixes appropriate lenght and zero padding for HEX and FLOAT values,
    /// localization formatting and additional information for Enum and Status values.
    /// </summary>
    public class OutputFormater
    {
        //##################################################################
        #region Private members

        /// <summary>
        /// Stored parameter list.
        /// </summary>
        private ParList m_parList;

        #endregion

        //##################################################################
        #region Constructor

        /// <summary>
        /// OutputFormater class constructor.
        /// </summary>
        public OutputFormater()
        {

        }

        #endregion

        //##################################################################
        #region Public properties

        /// <summary>
        /// Configuration parameter list.
        /// </summary>
        public ParList ParameterList
        {
            get
            {
                return m_parList;
            }
            set
            {
                // A null assignment is ignored, so once a list has been set it can only be
                // replaced by another list and never cleared.
                if (value != null)
                {
                    m_parList = value;
                }
            }
        }

        #endregion

        //##################################################################
        #region Public methods

        /// <summary>
        /// Formats a parameter name and value to a string in the form "Parameter Name" + delimiter [TAB]
        /// + "value" + [End of Line], with the content formatted according to the parameter type and
        /// unit.
        /// </summary>
        /// <param name="parName">Parameter name with the information required to format the string.</param>
        /// <param name="string2Display">A string identifying the parameter.</param>
        /// <returns>A string holding the parameter value and name, formatted for display in log or upload export.</returns>
        public string UpdateHEXorFLOATUploadString(string parName, string string2Display)
        {
            // All four formatters depend on the list, so each one fails here if ParameterList was
            // never set.
            if (m_parList == null)
            {
                throw new ArgumentNullException("Parameter list is null.");
            }

            ParInfo tInfo = m_parList.GetItemByID(parName);

            if (tInfo == null)
            {
                throw new ArgumentException("Parameter " + parName + " not found!");
            }

            String stringResult = "";

            // The two 32-bit alarm words are printed as a single 16-digit hex value, alarm_1
            // first. alarm_2 is looked up without a null check, so it has to be in the list
            // whenever alarm_1 is.
            if (parName == "alarm_1")
            {
                ParInfo tInfo2 = m_parList.GetItemByID("alarm_2");

                // For example, alarm_1 = 0x1 and alarm_2 = 0x20 print as "0000000100000020". The
                // name is left-aligned and padded to 35 characters before the tab.
                stringResult = String.Format("{0,-35:s}\t, {1:X8}{2:X8}\n",
                                            string2Display, tInfo.Value, tInfo2.Value);

            }
            else if (parName == "software_revision_2")
            {
                // software_revision_2 is a FLOAT, which the type switch below has no case for, so
                // it is handled here by name and shown with two decimals.
                stringResult = String.Format("{0,-35:s}\t, {1:0.00}\n",
                                          string2Display, tInfo.Value);
            }
            else
            {
                // Any other type, FLOAT included, has no case in this switch, so the method
                // returns an empty string for it.
                switch (tInfo.Type)
                {
                    // Each cast has to match the boxed type of Value exactly. Unboxing to any
                    // other type throws InvalidCastException.
                    case TValueType.BYTE:
                        stringResult = String.Format("{0,-35:s}\t, {1:X2}\n", string2Display, (byte)tInfo.Value);
                        break;

                    case TValueType.WORD:
                        stringResult = String.Format("{0,-35:s}\t, {1:X4}\n", string2Display, (ushort)tInfo.Value);
                        break;

                    case TValueType.LONG:
                        stringResult = String.Format("{0,-35:s}\t, {1:X8}\n", string2Display, (uint)tInfo.Value);
                        break;

                    // A signed INT is printed as four hex digits of its two's-complement form, so
                    // -1 appears as FFFF.
                    case TValueType.INT:
                        stringResult = String.Format("{0,-35:s}\t, {1:X4}\n", string2Display, (short)tInfo.Value);
                        break;

                    case TValueType.INTEGER:
                        // Likewise, a negative INTEGER prints as eight hex digits, so -1 appears
                        // as FFFFFFFF.
                        stringResult = String.Format("{0,-35:s}\t, {1:X8}\n", string2Display, (int)tInfo.Value);
                        break;
                }
            }
            return stringResult;
        }

        /// <summary>
        /// Formats a parameter name and value to a string in the form "Parameter Name" + delimiter [TAB]
        /// + "value" + [End of Line], with the content formatted according to the parameter type and
        /// unit. Parammeter has the type BSTRING.
        /// </summary>
        /// <param name="parName">Parameter name with the information required to format the string.</param>
        /// <param name="string2Display">A string identifying the parameter.</param>
        /// <returns>A string holding the parameter value and name, formatted for display in log or upload export.</returns>
        public string UpdateBSTRDataString(string parName, string string2Display)
        {
            if (m_parList == null)
            {
                throw new ArgumentNullException("Parameter list is null.");
            }

            ParInfo tInfo = m_parList.GetItemByID(parName);

            if (tInfo == null)
            {
                throw new ArgumentException("Parameter " + parName + " not found!");
            }

            string stringResult = "";

            // Only string-typed parameters get a value column. Any other type is returned as the
            // bare label on its own line.
            if (tInfo.Type == TValueType.BSTRING ||
                tInfo.Type == TValueType.PACKED_ASCII)
            {
                stringResult = String.Format("{0,-35:s}\t, {1:s}", string2Display, tInfo.Value);
            }
            else
            {
                // Returning the bare label keeps the row in the output even when the type does not
                // fit.
                stringResult = string2Display;
            }

            // This method ends lines with Environment.NewLine, while the other formatters use "\n"
            // on a formatted row, so line endings can differ within one export.
            return stringResult + Environment.NewLine;
        }

        /// <summary>
        /// Formats a parameter name and value to a string in the form "Parameter Name" + delimiter [TAB]
        /// + "value" + [End of Line], with the content formatted according to the parameter type and
        /// unit. Parammeter is of type Date.
        /// </summary>
        /// <param name="parName">Parameter name with the information required to format the string.</param>
        /// <param name="string2Display">A string identifying the parameter.</param>
        /// <returns>A string holding the parameter value and name, formatted for display in log or upload export.</returns>
        public string UpdateDATEDataString(string parName, string string2Display)
        {
            if (m_parList == null)
            {
                throw new ArgumentNullException("Parameter list is null.");
            }

            ParInfo tInfo = m_parList.GetItemByID(parName);

            if (tInfo == null)
            {
                throw new ArgumentException("Parameter " + parName + " not found!");
            }

            string stringBuffer = "";
            string stringResult = "";

            // The date is passed as a uint, so Value must be boxed as a uint for this cast to
            // work.
            if (tInfo.Type == TValueType.DATE)
            {
                DTMDataConverter.DateDisplayValue((uint)tInfo.Value, ref stringBuffer);
                stringResult = String.Format("{0,-35:s}\t, {1:s}\n", string2Display, stringBuffer);
            }
            else
            {
                stringResult = string2Display + Environment.NewLine;
            }

            return stringResult;
        }

        /// <summary>
        /// Formats a parameter name and value to a string in the form "Parameter Name" + delimiter [TAB]
        /// + "value" + [End of Line], with the content formatted according to the parameter type and
        /// unit, in DEC base.
        /// </summary>
        /// <param name="parName">Parameter name with the information required to format the string.</param>
        /// <param name="string2Display">A string identifying the parameter.</param>
        /// <returns>A string holding the parameter value and name, formatted for display in log or upload export.</returns>
        public string UpdateHEXorFLOATDecodeString(string parName, string string2Display)
        {
            if (m_parList == null)
            {
                throw new ArgumentNullException("Parameter list is null.");
            }

            ParInfo tInfo = m_parList.GetItemByID(parName);

            if (tInfo == null)
            {
                throw new ArgumentException("Parameter " + parName + " not found!");
            }

            String stringResult = "";

            uint tempVal;
            byte[] tempBuffer = new byte[4];
            float tempFloat = 0;

            // The dispatch goes by name first, because the min/max and error-frequency values are
            // stored as LONG but hold float bit patterns.
            switch (parName)
            {
                case "software_revision_2":
                    stringResult = String.Format("{0,-35:s}\t, {1:0.00}\n",
                                                     string2Display, tInfo.Value);
                    break;

                case "DP Max Range":
                case "SP Max Range":
                case "DPcomp Max":
                case "DPcomp Min":
                case "SPcomp Max":
                case "SPcomp Min":
                case "CapTemp Max":
                case "CapTemp Min":
                case "AmpTemp Max":
                case "AmpTemp Min":
                case "FlowRate Max":
                case "FlowRate Min":
                case "ExtTemp Max":
                case "ExtTemp Min":
                case "ExtTemp Reg Max":
                case "ExtTemp Reg Min":
                case "Fc@Error":
                case "Fr@Error":
                case "Fts@Error":
                case "Fta@Error":
                    // The raw 32-bit word is reinterpreted as an IEEE single, not converted
                    // numerically. For example, 0x3F800000 displays as 1.
                    tempVal = (uint)tInfo.Value;
                    tempBuffer = BitConverter.GetBytes(tempVal);
                    tempFloat = BitConverter.ToSingle(tempBuffer, 0);

                    stringResult = String.Format("{0,-35:s}\t, {1:s}\n", string2Display, DTMDataConverter.Float2String(tempFloat));

                    break;
                // Unlike the hex variant, the default branch prints plain decimal. Signed types
                // keep their sign here, so -1 shows as -1.
                default:
                    if (tInfo.Type == TValueType.BYTE)
                    {
                        stringResult = String.Format("{0,-35:s}\t, {1:d}\n", string2Display, (byte)tInfo.Value);
                    }
                    else if (tInfo.Type == TValueType.WORD)
                    {
                        stringResult = String.Format("{0,-35:s}\t, {1:d}\n", string2Display, (ushort)tInfo.Value);
                    }
                    else if (tInfo.Type == TValueType.LONG)
                    {
                        stringResult = String.Format("{0,-35:s}\t, {1:d}\n", string2Display, (uint)tInfo.Value);
                    }
                    else if (tInfo.Type == TValueType.INT)
                    {
                        stringResult = String.Format("{0,-35:s}\t, {1:d}\n", string2Display, (short)tInfo.Value);
                    }
                    else if (tInfo.Type == TValueType.INTEGER)
                    {
                        stringResult = String.Format("{0,-35:s}\t, {1:d}\n", string2Display, (int)tInfo.Value);
                    }
                    break;
            }//switch-case.

            return stringResult;
        }

        #endregion
    }
}
