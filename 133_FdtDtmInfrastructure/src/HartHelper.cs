/*
 * Decodes raw HART device data: GetFloatValue turns four bytes, stored most significant first,
 * into a float, and GetUnitString maps a numeric unit code to an English unit name. The two
 * methods share no state, can be called in any order and never alter their arguments.
 */
using System;

namespace Fdt.Dtm.Infrastructure
{
    /// <summary>
    /// Stateless static helpers: nothing is cached, so every call computes its result from its
    /// arguments alone.
    /// </summary>
    public static class HartHelper
    {
        /// <summary>
        /// Converts 4 successive bytes to a float
        /// </summary>
        /// <param name="data">raw data</param>
        /// <param name="startIndex">start to read on data</param>
        /// <returns>Converted float value</returns>
        public static float GetFloatValue(byte[] data, int startIndex)
        {
            // A null buffer is rejected before any index arithmetic, so the range check below
            // never reads Length from null.
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // Valid start positions run from 0 to data.Length - 4 inclusive, so all four bytes
            // exist. For a 6-byte buffer startIndex may be 0, 1 or 2; a value of 3 would need a
            // byte at index 6 and is rejected.
            if (startIndex < 0 || startIndex + 4 > data.Length)
            {
                throw new ArgumentOutOfRangeException("startIndex");
            }

            // The method works on a private four-byte copy because Array.Reverse below rewrites
            // the array in place. Reversing the caller's buffer directly would scramble any other
            // field still to be read from it.
            var dataCopy = new byte[4];
            Array.Copy(data, startIndex, dataCopy, 0, 4);
            // The bytes are treated as big-endian, most significant byte first. BitConverter reads
            // in the host's byte order, so on a little-endian machine the copy is flipped first.
            // On a big-endian host the bytes are already in order and are left alone.
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(dataCopy);
            }

            // Example: the bytes 3F 80 00 00 become 00 00 80 3F after reversal on a little-endian
            // host and decode as the IEEE 754 single 1.0f. Likewise, 41 20 00 00 decodes to 10.0f.
            return BitConverter.ToSingle(dataCopy, 0);
        }

        /// <summary>
        /// Get physical value unit from unit index : see HART CoomandSpecification for reference.
        /// </summary>
        /// <param name="unitIndex"></param>
        /// <returns>Unit string</returns>
        public static string GetUnitString(int unitIndex)
        {
            // Lookup is a plain switch on the integer code. The returned names are fixed English
            // text, and the numbering has gaps, so neighbouring codes are not guaranteed to be
            // related units.
            switch (unitIndex) 
            { 
                // Codes 1 to 14 are pressure units. The water and mercury column units carry their
                // reference temperature in the text.
                case 1:
                    return "inches of water at 68 degrees F";

                case 2:
                    return "inches of mercury at 0 degrees C";

                case 3:
                    return "feet of water at 68 degrees F";

                case 4:
                    return "millimeters of water at 68 degrees F";

                case 5:
                    return "millimeters of mercury at 0 degrees C";

                case 6:
                    return "pounds per square inch";

                case 7:
                    return "bars";

                case 8:
                    return "millibars";

                case 9:
                    return "grams per square centimeter";

                case 10:
                    return "kilograms per square centimeter";

                case 11:
                    return "pascals";

                case 12:
                    return "kilopascals";

                case 13:
                    return "torr";

                case 14:
                    return "atmospheres";

                // The same flow quantity appears under several time bases scattered through the
                // table. For example, gallons per minute is 16, per second is 22, per hour is 136
                // and per day is 235.
                case 15:
                    return "cubic feet per minute";

                case 16:
                    return "gallons per minute";

                case 17:
                    return "liters per minute";

                case 18:
                    return "imperial gallons per minute";

                case 19:
                    return "cubic meter per hour";

                case 20:
                    return "feet per second";

                case 21:
                    return "meters per second";

                case 22:
                    return "gallons per second";

                case 23:
                    return "million gallons per day";

                case 24:
                    return "liters per second";

                case 25:
                    return "million liters per day";

                case 26:
                    return "cubic feet per second";

                case 27:
                    return "cubic feet per day";

                case 28:
                    return "cubic meters per second";

                case 29:
                    return "cubic meters per day";

                case 30:
                    return "imperial gallons per hour";

                case 31:
                    return "imperial gallons per day";

                // Codes 32 to 35 are temperature units. These names start with a capital letter,
                // while most others are lower case, so callers comparing strings should not assume
                // one case.
                case 32:
                    return "Degrees Celsius";

                case 33:
                    return "Degrees Fahrenheit";

                case 34:
                    return "Degrees Rankine";

                case 35:
                    return "Kelvin";

                case 36:
                    return "millivolts";

                case 37:
                    return "ohms";

                case 38:
                    return "hertz";

                case 39:
                    return "milliamperes";

                // Codes 40 to 43 are volumes and 44 to 49 are lengths, both without a time base,
                // unlike the flow rates above.
                case 40:
                    return "gallons";

                case 41:
                    return "liters";

                case 42:
                    return "imperial gallons";

                case 43:
                    return "cubic meters";

                case 44:
                    return "feet";

                case 45:
                    return "meters";

                case 46:
                    return "barrels";

                case 47:
                    return "inches";

                case 48:
                    return "centimeters";

                case 49:
                    return "millimeters";

                // Codes 50 to 53 are plain time spans, from minutes up to days.
                case 50:
                    return "minutes";

                case 51:
                    return "seconds";

                case 52:
                    return "hours";

                case 53:
                    return "days";

                case 54:
                    return "centistokes";

                case 55:
                    return "centipoise";

                case 56:
                    return "microsiemens";

                case 57:
                    return "percent";

                case 58:
                    return "volts";

                case 59:
                    return "pH";

                case 60:
                    return "grams";

                case 61:
                    return "kilograms";

                case 62:
                    return "metric tons";

                case 63:
                    return "pounds";

                case 64:
                    return "short tons";

                case 65:
                    return "long tons";

                case 66:
                    return "milli siemens per centimeter";

                case 67:
                    return "micro siemens per centimeter";

                case 68:
                    return "newton";

                case 69:
                    return "newton meter";

                case 70:
                    return "grams per second";

                case 71:
                    return "grams per minute";

                case 72:
                    return "grams per hour";

                case 73:
                    return "kilograms per second";

                case 74:
                    return "kilograms per minute";

                case 75:
                    return "kilograms per hour";

                case 76:
                    return "kilograms per day";

                case 77:
                    return "metric tons per minute";

                case 78:
                    return "metric tons per hour";

                case 79:
                    return "metric tons per day";

                case 80:
                    return "pounds per second";

                case 81:
                    return "pounds per minute";

                case 82:
                    return "pounds per hour";

                case 83:
                    return "pounds per day";

                case 84:
                    return "short tons per minute";

                case 85:
                    return "short tons per hour";

                case 86:
                    return "short tons per day";

                case 87:
                    return "long tons per hour";

                case 88:
                    return "long tons per day";

                case 89:
                    return "deka therm";

                case 90:
                    return "specific gravity units";

                case 91:
                    return "grams per cubic centimeter";

                case 92:
                    return "kilograms per cubic meter";

                case 93:
                    return "pounds per gallon";

                case 94:
                    return "pounds per cubic foot";

                case 95:
                    return "grams per milliliter";

                case 96:
                    return "kilograms per liter";

                case 97:
                    return "grams per liter";

                case 98:
                    return "pounds per cubic inch";

                case 99:
                    return "short tons per cubic yard";

                case 100:
                    return "degrees twaddell";

                case 101:
                    return "degrees brix";

                case 102:
                    return "degrees baume heavy";

                case 103:
                    return "degrees baume light";

                case 104:
                    return "degrees API";

                case 105:
                    return "percent solids per weight";

                case 106:
                    return "percent solids per volume";

                case 107:
                    return "degrees balling";

                case 108:
                    return "proof per volume";

                case 109:
                    return "proof per mass";

                case 110:
                    return "bushels";

                case 111:
                    return "cubic yards";

                case 112:
                    return "cubic feet";

                case 113:
                    return "cubic inches";

                case 114:
                    return "inches per second";

                case 115:
                    return "inches per minute";

                case 116:
                    return "feet per minute";

                case 117:
                    return "degrees per second";

                case 118:
                    return "revolutions per second";

                case 119:
                    return "revolutions per minute";

                case 120:
                    return "meters per hour";

                case 121:
                    return "normal cubic meter per hour";

                case 122:
                    return "normal liter per hour";

                case 123:
                    return "standard cubic feet per minute";

                case 124:
                    return "bbl liq";

                case 125:
                    return "ounce";

                case 126:
                    return "foot pound force";

                case 127:
                    return "kilo watt";

                case 128:
                    return "kilo watt hour";

                case 129:
                    return "horsepower";

                case 130:
                    return "cubic feet per hour";

                case 131:
                    return "cubic meters per minute";

                case 132:
                    return "barrels per second";

                case 133:
                    return "barrels per minute";

                case 134:
                    return "barrels per hour";

                case 135:
                    return "barrels per day";

                case 136:
                    return "gallons per hour";

                case 137:
                    return "imperial gallons per second";

                case 138:
                    return "liters per hour";

                case 139:
                    return "parts per million";

                case 140:
                    return "mega calorie per hour";

                case 141:
                    return "mega joule per hour";

                case 142:
                    return "british thermal unit per hour";

                case 143:
                    return "degrees";

                case 144:
                    return "radian";

                // Code 145 repeats the inches-of-water text of code 1 with a different reference
                // temperature, and code 238 adds a third variant. The temperature in the string is
                // the only thing that tells them apart, so callers should not strip it.
                case 145:
                    return "inches of water at 60 degrees F";

                case 146:
                    return "micrograms per liter";

                case 147:
                    return "micrograms per cubic meter";

                case 148:
                    return "percent consistency";

                case 149:
                    return "volume percent";

                case 150:
                    return "percent steam quality";

                case 151:
                    return "feet in sixteenths1";

                case 152:
                    return "cubic feet per pound";

                case 153:
                    return "picofarads";
                    
                case 154:
                    return "mililiters per liter";

                case 155:
                    return "microliters per liter";

                // The list jumps from 155 to 160, so codes 156 to 159 fall through to the default
                // branch and yield an empty string.
                case 160:
                    return "percent plato";

                case 161:
                    return "percent lower explosion level";

                case 162:
                    return "mega calorie";

                case 163:
                    return "kohms";

                case 164:
                    return "mega joule";

                case 165:
                    return "british thermal unit";

                case 166:
                    return "normal cubic meter";

                case 167:
                    return "normal liter";

                case 168:
                    return "standard cubic feet";

                case 169:
                    return "parts per billion";

                // After 169 the next listed code is 235, so every code from 170 to 234 also
                // reaches the default branch.
                case 235:
                    return "gallons per day";

                case 236:
                    return "hectoliters";

                case 237:
                    return "megapascals";

                case 238:
                    return "inches of water at 4 degrees C";

                case 239:
                    return "millimeters of water at 4 degrees C";

                // Any code without a case returns string.Empty rather than throwing. This includes
                // zero, negative numbers, the gaps above and any value over 239. Callers must
                // check for an empty result if they need to tell an unknown code from a known one.
                default:
                    /* Should never be used. */
                    return string.Empty;
            }
        }
    }
}
