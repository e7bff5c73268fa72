/*
 * Static helpers for the concentration screens. They turn model objects into XML bytes and back,
 * and store those bytes in a file as plain UTF-8 text or as Base64. They also convert temperature
 * text between display units, build coefficient unit labels, and pick localized unit warning
 * messages from a download response. Saving goes SerializeModel then WriteStreamToFile; loading
 * reads the file with ReadFileToStream, and DeserializeToModel takes the XML as a string. Failures
 * inside the guarded sections are rethrown as the project's own exception types, carrying only the
 * original message.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct4.UI.Concentration.Properties;

namespace Welbetor.IA.Rcct4.UI.Concentration.Resources
{
    using Resources = Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources;

    public static class ConcentrationHelper
    {
        /// <summary>
        /// Chooses how WriteStreamToFile stores the bytes: Normal writes them as UTF-8 text, Binary
        /// writes their Base64 form. ReadFileToStream tells the two apart without being told which
        /// one was used.
        /// </summary>
        public enum FileFormat
        {
            Normal,
            Binary,
        }

        /// <summary>
        /// Reads the whole file as UTF-8 text and first tries to decode it as Base64, as written in
        /// Binary format. If that fails, the text itself is returned as UTF-8 bytes, as written in
        /// Normal format. A plain-text file whose content happens to be valid Base64 is decoded as
        /// Base64.
        /// </summary>
        public static byte[] ReadFileToStream(string fileName)
        {
            byte[] result = null;
            // The reader is opened before the try, so a missing or unreadable path surfaces as the
            // framework's own exception, not as ReadFileException.
            using (StreamReader sw = new StreamReader(fileName, Encoding.UTF8))
            {
                try
                {
                    string convertedString = sw.ReadToEnd();
                    try
                    {
                        result = Convert.FromBase64String(convertedString);
                    }
                    catch (FormatException formatExceptionMessage) // file do not decripted and encode from bas64 format , it's normal file in txt format, in this case we need get bytes from loaded string with UTF8 representation
                    {
                        // The text is not Base64, so the file is taken as plain text, such as XML
                        // saved in Normal format.
                        result = Encoding.UTF8.GetBytes(convertedString);
                        string e = formatExceptionMessage.Message;
                    }
                }
                catch (Exception ex)
                {
                    throw new ReadFileException(ex.Message);
                }
            }

            return result;
        }

        /// <summary>
        /// Parses the XML text into a new instance of modelType, returned as object for the caller
        /// to cast. The text is first encoded as UTF-8 into memory so the reader can consume it as
        /// a stream.
        /// </summary>
        public static object DeserializeToModel(Type modelType, string convertedString)
        {
            object result = null;
            // The reader has no XmlResolver, so external DTDs or entities the document refers to
            // are not fetched. Normalization off leaves attribute values as written.
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(convertedString)))
            using (var reader = new XmlTextReader(stream) { Normalization = false, XmlResolver = null })
            {
                try
                {
                    // Any failure, including a root element that does not match modelType, becomes
                    // a DeserializationException.
                    XmlSerializer mySerializer = new XmlSerializer(modelType);
                    // To read the file, call the Deserialize method.
                    result = mySerializer.Deserialize(reader);
                }
                catch (Exception ex)
                {
                    throw new DeserializationException(ex.Message);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns an empty string for null or empty input. Otherwise every degree sign becomes the
        /// text *deg, e.g. 25°C becomes 25*degC.
        /// </summary>
        public static string ReplaceInvalidXMLCharacter(string xmlString)
        {
            if (string.IsNullOrEmpty(xmlString))
            {
                return string.Empty;
            }
            return xmlString.Replace("°", "*deg");
        }

        /// <summary>
        /// Returns null for a null model. The serializer is built from the runtime type, so a
        /// derived instance is written with its own members.
        /// </summary>
        public static byte[] SerializeModel(object model)
        {
            byte[] bytes = null;
            if (model == null)
            {
                return bytes;
            }

            // new UTF8Encoding() emits no byte order mark, so the returned bytes start directly
            // with the XML declaration.
            using (var lMemoryStream = new MemoryStream())
            using (XmlWriter lXmlWriter = XmlWriter.Create(lMemoryStream, new XmlWriterSettings() { Encoding = new UTF8Encoding() }))
            {
                try
                {
                    XmlSerializer mySerializer = new XmlSerializer(model.GetType());
                    mySerializer.Serialize(lXmlWriter, model);
                }
                catch (Exception ex)
                {
                    throw new SerializationException(ex.Message);
                }

                bytes = lMemoryStream.ToArray();
            }

            return bytes;
        }

        /// <summary>
        /// Overwrites fileName with the bytes in the chosen form; a FileFormat value outside the
        /// two cases writes an empty file. Conversion happens before the try, so a null array fails
        /// before the file is opened.
        /// </summary>
        public static void WriteStreamToFile(byte[] model, string fileName, FileFormat fileFormat)
        {
            string convertedString = string.Empty;
            switch (fileFormat)
            {
                case FileFormat.Normal:
                    convertedString = Encoding.UTF8.GetString(model);
                    break;

                case FileFormat.Binary:
                    convertedString = Convert.ToBase64String(model);
                    break;
            }

            // Encoding.UTF8 writes a byte order mark; the UTF-8 reader in ReadFileToStream skips
            // it when reading back.
            using (StreamWriter sw = new StreamWriter(fileName, false, Encoding.UTF8))
            {
                try
                {
                    sw.Write(convertedString);
                }
                catch (Exception ex)
                {
                    throw new WriteStreamException(ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns the label unchanged when it does not parse as a decimal in the current culture,
        /// so only numeric text is converted. For example, in a culture with a comma separator
        /// "1,5" parses as 1.5 and is converted, while "---" passes through as is.
        /// NumberStyles.Float allows a sign, decimal point, exponent and surrounding spaces, but
        /// not thousands separators.
        /// </summary>
        public static string ConvertTemperatureValue(string label, EnumUnit fromUnit, EnumUnit toUnit)
        {
            string result = label;

            decimal dLabel;

            if (!decimal.TryParse(label, NumberStyles.Float, CultureInfo.CurrentCulture, out dLabel))
            {
                return result;
            }

            result = ConversionUtility.ToDecimalString(ConversionUtility.ToAnotherDisplayUnit(dLabel, fromUnit, toUnit));

            return result;
        }

        /// <summary>
        /// An exact match of revision against Constants.RCCT3 picks the RCCT3 labels; any other
        /// revision text gets the RCCT4 labels.
        /// </summary>
        public static string GetCoefficientUnits(EnumUnit tempUnit, CoefficientLevel coeffLevel, string revision)
        {
            if (string.Compare(Constants.RCCT3, revision) == 0)
            {
                return GetCoefficientUnitsForRcct3(tempUnit, coeffLevel);
            }

            return GetCoefficientUnitsForRcct4(tempUnit, coeffLevel);
        }

        /// <summary>
        /// Gives the reciprocal of the temperature unit, squared for every level other than Linear.
        /// A unit outside the three temperature units yields an empty string.
        /// </summary>
        private static string GetCoefficientUnitsForRcct4(EnumUnit tempUnit, CoefficientLevel coeffLevel)
        {
            string result = string.Empty;
            switch (tempUnit)
            {
                case EnumUnit.kUnitDegC:
                    if (coeffLevel == CoefficientLevel.Linear)
                    {
                        result = "1/degC";
                    }
                    else
                    {
                        result = "1/degC²";
                    }

                    break;
                case EnumUnit.kUnitDegF:
                    if (coeffLevel == CoefficientLevel.Linear)
                    {
                        result = "1/degF";
                    }
                    else
                    {
                        result = "1/degF²";
                    }

                    break;
                case EnumUnit.kUnitDegK:
                    if (coeffLevel == CoefficientLevel.Linear)
                    {
                        result = "1/K";
                    }
                    else
                    {
                        result = "1/K²";
                    }

                    break;
            }

            return result;
        }

        /// <summary>
        /// Chooses the unit the same way as the RCCT4 form, but the label carries a superscript
        /// power-of-ten prefix. For example, kUnitDegK with a non-linear level fills format2, so
        /// the text ends in 1/K².
        /// </summary>
        private static string GetCoefficientUnitsForRcct3(EnumUnit tempUnit, CoefficientLevel coeffLevel)
        {
             string result = string.Empty;

            string format = "E\x207b³ * 1/{0}";
            string format2 = "E\x207b⁵ * 1/{0}²";

            switch (tempUnit)
            {
                case EnumUnit.kUnitDegC:
                    if (coeffLevel == CoefficientLevel.Linear)
                    {
                        result = string.Format(format, "degC");
                    }
                    else
                    {
                        result = string.Format(format2, "degC");
                    }

                    break;
                case EnumUnit.kUnitDegF:
                    if (coeffLevel == CoefficientLevel.Linear)
                    {
                        result = string.Format(format, "degF");
                    }
                    else
                    {
                        result = string.Format(format2, "degF");
                    }

                    break;
                case EnumUnit.kUnitDegK:
                    if (coeffLevel == CoefficientLevel.Linear)
                    {
                        result = string.Format(format, "K");
                    }
                    else
                    {
                        result = string.Format(format2, "K");
                    }

                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns an empty string for a null response or when neither flag is set. When both flags
        /// are set, the combined message wins over the single ones.
        /// </summary>
        public static string ConstructUnitConflictMessage(DownloadResponse dlResponse)
        {
            var message = string.Empty;
            if (dlResponse == null)
            {
                return message;
            }

            if (dlResponse.IsDensityUnitConflict && dlResponse.IsTemperatureUnitConflict)
            {
                message = Resources.BothUnitConflict;
            }
            else if (dlResponse.IsDensityUnitConflict)
            {
                message = Resources.DensityUnitConflict;
            }
            else if (dlResponse.IsTemperatureUnitConflict)
            {
                message = Resources.TemperatureUnitConflict;
            }

            return message;
        }

        /// <summary>
        /// Checks all three flags together first, then each pair, then each single flag, so the
        /// most complete message is chosen. For example, temperature and concentration flagged
        /// gives TwoUnitsAreNonSI with {0} as Temperature and {1} as Concentration. Placeholders
        /// are filled with Replace, not string.Format, so any other braces in the localized text
        /// stay as they are.
        /// </summary>
        public static string ConstrucSItUnitViolationMessage(DownloadResponse dlResponse)
        {
            var message = string.Empty;
            if (dlResponse == null)
            {
                return message;
            }

            if (dlResponse.IsDensitySIUnitViolation && dlResponse.IsTemperatureSIUnitViolation && dlResponse.IsConcentrationSIUnitViolation)
            {
                message = Resources.AllUnitsAreNonSI.Replace("{0}", Resources.Temperature).Replace("{1}", Resources.Density).Replace("{2}", Resources.Concentration);
            }
            else if (dlResponse.IsDensitySIUnitViolation && dlResponse.IsTemperatureSIUnitViolation)
            {
                message = Resources.TwoUnitsAreNonSI.Replace("{0}", Resources.Temperature).Replace("{1}", Resources.Density);
            }
            else if (dlResponse.IsTemperatureSIUnitViolation && dlResponse.IsConcentrationSIUnitViolation)
            {
                message = Resources.TwoUnitsAreNonSI.Replace("{0}", Resources.Temperature).Replace("{1}", Resources.Concentration);
            }
            else if (dlResponse.IsDensitySIUnitViolation && dlResponse.IsConcentrationSIUnitViolation)
            {
                message = Resources.TwoUnitsAreNonSI.Replace("{0}", Resources.Density).Replace("{1}", Resources.Concentration);
            }
            else if (dlResponse.IsTemperatureSIUnitViolation)
            {
                message = Resources.OneUnitIsNonSI.Replace("{0}", Resources.Temperature);
            }
            else if (dlResponse.IsDensitySIUnitViolation)
            {
                message = Resources.OneUnitIsNonSI.Replace("{0}", Resources.Density);
            }
            else if (dlResponse.IsConcentrationSIUnitViolation)
            {
                message = Resources.OneUnitIsNonSI.Replace("{0}", Resources.Concentration);
            }

            return message;
        }
    }
}
