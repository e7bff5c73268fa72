/*
 * Loads a device-specific assembly by reflection and reads named properties from a data model
 * object created from it. Load builds the path from the executing assembly's folder, a fixed HART
 * subfolder, the device type as four hex digits and the revision, then instantiates the model
 * type. LoadStaticData depends on Load having set that model.
 */
using System;
using System.Reflection;
using System.IO;
namespace Welbetor.Dtm.QualeNor
{
    public class QualeNorAssemblyLoader
    {
        /// <summary>
        /// Suffix appended to the assembly file name to form the data model type name.
        /// </summary>
        private string _dataModelName;
        private Assembly _asm;
        private Object _dataModel;

        public Assembly Asm
        {
            get
            {
                return _asm;
            }
            private set
            {
                _asm = value;
            }
        }

        public Object DataModel
        {
            get
            {
                return _dataModel;
            }
            private set
            {
                _dataModel = value;
            }
        }

        public QualeNorAssemblyLoader(string dataModelName)
        {
            _dataModelName = dataModelName;
        }

        public void Load(string model, string deviceType, string deviceRev)
        {
            string devicePath = @"Config\HART\000037";
            // Parsed as hexadecimal, so "1A" becomes 26; a non-hex string throws FormatException.
            UInt32 idDevtype = Convert.ToUInt32(deviceType, 16);
            string fullPath = Assembly.GetExecutingAssembly().Location;
            string dllName = Assembly.GetExecutingAssembly().ManifestModule.Name;
            // Removing the module file name from the full path leaves the assembly's folder with
            // its trailing separator, onto which the relative device path is appended.
            string locationPath = fullPath.Replace(dllName, "");
            // Device type "1A" and revision "03" give "Welbetor.Dtm.QualeNor._001a03".
            string fileName = String.Format("Welbetor.Dtm.QualeNor._" + "{0:x4}" + deviceRev, idDevtype);
            string fullUiPath = locationPath.Trim() + devicePath + @"\" + string.Format("{0:x4}", idDevtype) + @"\" + fileName + ".dll";
            try
            {
                _asm = System.Reflection.Assembly.LoadFrom(fullUiPath);
            }
            catch (FileNotFoundException)
            {

            }

            Module module = _asm.GetModule(fileName + ".dll");
            // The type name is the file name followed by the constructor's data model name, and
            // the type needs a public parameterless constructor for CreateInstance.
            Type type = module.GetType(fileName + _dataModelName);
            _dataModel = Activator.CreateInstance(type);

        }

        public Object LoadStaticData(string property)
        {
            Object obj;
            try
            {
                // Any failure, including a null data model or an unknown property name, returns a
                // new plain object instead of throwing, so a caller's later cast of the result is
                // what fails.
                Type type = _dataModel.GetType();
                PropertyInfo propertyInfo = type.GetProperty(property);
                obj = propertyInfo.GetValue(_dataModel, null);
            }
            catch
            {
                return new object();
            }

            return obj;
        }
    }
}
