using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Welbetor.RCCT.Common;

namespace Welbetor.RCCT.UI.Concentration_004204.Resources {
	/// <summary>
	/// Static helpers for settings files, temperature labels, coefficient unit text and download
	/// warnings; holds no state between calls.
	/// </summary>
	public static class ConcentrationHelper {
		/// <summary>Enum of file format.</summary>
		public enum FileFormat {
			/// <summary>Normal file format.</summary>
			Normal,
			/// <summary>Binary file format.</summary>
			Binary
		}

		/// <summary>Reads the file to stream.</summary>
		/// <param name="fileName">Name of the file.</param>
		/// <returns></returns>
		public static byte[] ReadFileToStream(string fileName) {
			byte[] readresult = null;
			using (StreamReader reader = new StreamReader(fileName, Encoding.UTF8)) {
				try {
					string readbuff = reader.ReadToEnd();
					try {
						// A file that is not valid Base64 is taken as plain UTF-8 text, so both
						// Binary and Normal files written by WriteStreamToFile read back the same
						// way.
						readresult = Convert.FromBase64String(readbuff);
					} catch ( Exception ) {
						readresult = Encoding.UTF8.GetBytes(readbuff);
					}
				} catch ( Exception ex ) {
					// Any read or decode failure surfaces as ReadFileException carrying only the
					// message; the original exception type and stack are dropped.
					throw new ReadFileException(ex.Message);
				}
			}
			return readresult;
		}

		/// <summary>Deserializes to model.</summary>
		/// <param name="modelType">Type of the model.</param>
		/// <param name="convertedString">The converted string.</param>
		/// <returns></returns>
		public static object DeserializeToModel(Type modelType, string convertedString) {
			object deserialize = null;
			// Bytes are UTF-8, the encoding SerializeModel writes; ReplaceInvalidXMLCharacter
			// swaps the degree sign out before this step.
			using (MemoryStream readmemory = new MemoryStream(Encoding.UTF8.GetBytes(convertedString))) {
				// A null XmlResolver keeps the reader from resolving external entities or DTDs
				// referenced by the file.
				using (XmlTextReader xmlReader = new XmlTextReader(readmemory) { Normalization = false, XmlResolver = null }) {
					try {
						XmlSerializer deSerializer = new XmlSerializer(modelType);
						deserialize = ( object )deSerializer.Deserialize(xmlReader);
					} catch ( Exception ex ) {
						throw new DeserializationException(ex.Message);
					}
				}
			}
			return deserialize;
		}

		/// <summary>Replaces the invalid XML character.</summary>
		/// <param name="xmlString">The XML string.</param>
		public static string ReplaceInvalidXMLCharacter(string xmlString) {
			// Every degree sign becomes "*deg", for example "°C" becomes "*degC"; nothing here
			// turns it back.
			return xmlString.Replace("°", "*deg");
		}

		/// <summary>Serializes the model.</summary>
		/// <param name="model">The model.</param>
		/// <returns></returns>
		public static byte[] SerializeModel(object model) {
			byte[] writestream = null;
			using (MemoryStream writememory = new MemoryStream()) {
				using (XmlWriter xmlWriter = XmlWriter.Create(writememory, new XmlWriterSettings() { Encoding = new UTF8Encoding() })) {
					try {
						XmlSerializer serializer = new XmlSerializer(model.GetType());
						serializer.Serialize(xmlWriter, model);
						// The buffer is copied inside the writer's using block; the writer may not
						// have flushed everything to the stream yet at this point.
						writestream = writememory.ToArray();
					} catch ( Exception ex ) {
						throw new SerializationException(ex.Message);
					}
				}
			}
			return writestream;
		}

		/// <summary>Writes the stream to file.</summary>
		/// <param name="model">The model.</param>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="fileFormat">The file format.</param>
		public static void WriteStreamToFile(byte[] model, string fileName, FileFormat fileFormat) {
			string writebuff = string.Empty;
			// Any other enum value leaves writebuff empty, and the file is still created and
			// truncated to zero length.
			switch ( fileFormat ) {
				case ConcentrationHelper.FileFormat.Binary:
					writebuff = Convert.ToBase64String(model);
					break;
				case ConcentrationHelper.FileFormat.Normal:
					writebuff = Encoding.UTF8.GetString(model);
					break;
			}
			// The false argument overwrites an existing file instead of appending.
			using (StreamWriter writer = new StreamWriter(fileName, false, Encoding.UTF8)) {
				try {
					writer.Write(writebuff);
				} catch ( Exception ex ) {
					throw new WriteStreamException(ex.Message);
				}
			}
		}

		/// <summary>Convert the Temperature</summary>
		/// <param name="label">The label.</param>
		/// <param name="fromUnit">From unit.</param>
		/// <param name="toUnit">To unit.</param>
		public static string ConvertTemperatureValue(string label, EnumUnit fromUnit, EnumUnit toUnit) {
			string convValue = label;
			float lblFlt = 0.0f;
			// Text that does not parse as a number, such as a blank cell, comes back unchanged.
			// Parsing uses the current culture, so the decimal separator follows the machine
			// settings.
			if ( float.TryParse(label, out lblFlt) ) {
				// The format keeps at most five decimals with no trailing zeros, so 100.000001
				// shows as "100" and 37.5 as "37.5".
				convValue = ConversionUtility.ToAnotherDisplayUnit(lblFlt, fromUnit, toUnit).ToString("0.#####");
			}
			return convValue;
		}

		/// <summary>Gets the coefficient units.</summary>
		/// <param name="tempUnit">The temp unit.</param>
		/// <param name="coeffLevel">The coeff level.</param>
		/// <returns></returns>
		public static string GetCoefficientUnits(EnumUnit tempUnit, CoefficientLevel coeffLevel) {
			string coefficientUnit = string.Empty;
			// Any temperature unit other than degC, degF or K yields an empty string. Linear takes the
			// E-3 first-order label; every other level takes the E-5 squared label.
			switch ( tempUnit ) {
				case EnumUnit.kUnitDegC:
					if ( coeffLevel == CoefficientLevel.Linear ) {
						coefficientUnit = "E-3*1/degC";
					} else {
						coefficientUnit = "E-5*1/degC²";
					}
					break;
				case EnumUnit.kUnitDegF:
					if ( coeffLevel == CoefficientLevel.Linear ) {
						coefficientUnit = "E-3*1/degF";
					} else {
						coefficientUnit = "E-5*1/degF²";
					}
					break;
				case EnumUnit.kUnitDegK:
					if ( coeffLevel == CoefficientLevel.Linear ) {
						coefficientUnit = "E-3*1/K";
					} else {
						coefficientUnit = "E-5*1/K²";
					}
					break;
			}

			return coefficientUnit;
		}

		/// <summary>Constructs the unit conflict message.</summary>
		/// <param name="dlResponse">The dl response.</param>
		/// <returns></returns>
		public static string ConstructUnitConflictMessage(DownloadResponse dlResponse) {
			string message = string.Empty;
			// The combined case must be tested first; otherwise either single-conflict branch
			// would hide the other. No conflict returns an empty string.
			if ( dlResponse.IsDensityUnitConflict && dlResponse.IsTemperatureUnitConflict ) {
				message = Properties.Resources.BothUnitConflict;
			} else if ( dlResponse.IsDensityUnitConflict ) {
				message = Properties.Resources.DensityUnitConflict;
			} else if ( dlResponse.IsTemperatureUnitConflict ) {
				message = Properties.Resources.TemperatureUnitConflict;
			}
			return message;
		}

		/// <summary>Constructs the Nnn SI unit violation message.</summary>
		/// <param name="dlResponse">The dl response.</param>
		/// <returns></returns>
		public static string ConstrucSItUnitViolationMessage(DownloadResponse dlResponse) {
			string message = string.Empty;
			// Branches run from most to fewest violations so a broader message is never cut short
			// by a narrower one. Placeholders are filled in a fixed order: temperature, then
			// density, then concentration.
			if ( dlResponse.IsDensitySIUnitViolation && dlResponse.IsTemperatureSIUnitViolation && dlResponse.IsConcentrationSIUnitViolation ) {
				message = Properties.Resources.AllUnitsAreNonSI.Replace("{0}", Properties.Resources.Temperature).Replace("{1}", Properties.Resources.Density).Replace("{2}", Properties.Resources.Concentration);
			} else if ( dlResponse.IsDensitySIUnitViolation && dlResponse.IsTemperatureSIUnitViolation ) {
				message = Properties.Resources.TwoUnitsAreNonSI.Replace("{0}", Properties.Resources.Temperature).Replace("{1}", Properties.Resources.Density);
			} else if ( dlResponse.IsTemperatureSIUnitViolation && dlResponse.IsConcentrationSIUnitViolation ) {
				message = Properties.Resources.TwoUnitsAreNonSI.Replace("{0}", Properties.Resources.Temperature).Replace("{1}", Properties.Resources.Concentration);
			} else if ( dlResponse.IsDensitySIUnitViolation && dlResponse.IsConcentrationSIUnitViolation ) {
				message = Properties.Resources.TwoUnitsAreNonSI.Replace("{0}", Properties.Resources.Density).Replace("{1}", Properties.Resources.Concentration);
			} else if ( dlResponse.IsTemperatureSIUnitViolation ) {
				message = Properties.Resources.OneUnitIsNonSI.Replace("{0}", Properties.Resources.Temperature);
			} else if ( dlResponse.IsDensitySIUnitViolation ) {
				message = Properties.Resources.OneUnitIsNonSI.Replace("{0}", Properties.Resources.Density);
			} else if ( dlResponse.IsConcentrationSIUnitViolation ) {
				message = Properties.Resources.OneUnitIsNonSI.Replace("{0}", Properties.Resources.Concentration);
			}
			return message;
		}
	}
}
