/*
 * Saves and loads a tank's parameters as a binary file, and supplies per-shape file extensions,
 * dialog filters and default names. Save writes a header string, an Int32 format version, the
 * Int32 length of the payload from UIParameters.ConvertToBytes, and then the payload. Load reads
 * the same fields in the same order, rejects a wrong header or version, and passes the payload to
 * UIParameters.ReadFromBytes. Both methods report failure by returning false with the exception
 * message in error instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Microsoft.Win32;

using DRSUI = Welbetor.IA.DRS.UI;
using DataTypes = Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.Datatypes.Data;
using Welbetor.IA.DRS.UI.Model;

namespace Welbetor.IA.DRS.UI.ViewModel
{
    class UIParameterFile
    {
        class TankFileProperty
        {
            public string Extension { get; set; }
            public string FileFilter { get; set; }
        }
        public static Dictionary<DataTypes.BodyShapes, string> BodySymbols = new Dictionary<DataTypes.BodyShapes, string>() 
        {
            {DataTypes.BodyShapes.Sphere, "drs_spheretank_data"},
            {DataTypes.BodyShapes.HorizontalCapsule, "drs_hcapsuletank_data"},
            {DataTypes.BodyShapes.HorizontalCylinder, "drs_hcylindertank_data"},
            {DataTypes.BodyShapes.VerticalCapsule, "drs_vcapsuletank_data"},
        };
        /// <summary>
        /// Lookups by shape use the indexer, so a shape outside these four keys throws
        /// KeyNotFoundException from GetDRSBinaryExtension, GetDRSBinaryFileFilter and the methods
        /// built on them.
        /// </summary>
        static Dictionary<DataTypes.BodyShapes, TankFileProperty> bodyFiles = new Dictionary<DataTypes.BodyShapes, TankFileProperty>() 
        {
            {DataTypes.BodyShapes.Sphere, new TankFileProperty{Extension = ".spheretank" , FileFilter = DRSUI.Resources.Strings.FileFilter_DRSBinary_Sphere}},
            {DataTypes.BodyShapes.HorizontalCapsule, new TankFileProperty{Extension = ".hcapsuletank", FileFilter = DRSUI.Resources.Strings.FileFilter_DRSBinary_HoriCapsule}},
            {DataTypes.BodyShapes.HorizontalCylinder, new TankFileProperty{Extension = ".hcylindertank", FileFilter = DRSUI.Resources.Strings.FileFilter_DRSBinary_HoriCylinder}},
            {DataTypes.BodyShapes.VerticalCapsule, new TankFileProperty{Extension = ".vcapsuletank", FileFilter = DRSUI.Resources.Strings.FileFilter_DRSBinary_VerticalCapsule}},
        };
        UIParameters UIParameters { get; set; }
        public UIParameterFile(UIParameters UIParameters)
        {
            this.UIParameters = UIParameters;
        }
        /// <summary>
        /// BinaryWriter.Write(string) prefixes this text with its length, and Load reads it back
        /// with ReadString before comparing it.
        /// </summary>
        string Header { get { return "[Binary File for DRS Tank Parameter]"; } }
        /// <summary>
        /// Load refuses any file whose stored version differs from this value.
        /// </summary>
        int FormatVersion { get { return 1; } }

        public bool Save(string fileName, out string error)
        {
            error = string.Empty;
            bool result = false;
            FileStream fs = null;
            BinaryWriter writer = null;
            try
            {
                // FileMode.Create replaces any existing file of that name.
                fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                writer = new BinaryWriter(fs);
                writer.Write(Header);
                writer.Write(FormatVersion);
                var param = UIParameters.ConvertToBytes();
                // Load passes this byte count to ReadBytes to take the payload back out.
                writer.Write(param.Count());
                writer.Write(param);
                result = true;
            }
            catch (Exception e)
            {
                error = e.Message;
                result = false;
            }
            finally
            {
                // Flushing before closing pushes any buffered bytes to the file on both the
                // success and failure paths.
                if (writer != null)
                {
                    writer.Flush();
                    writer.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
            }
            return result;
        }

        public bool Load(string fileName, out string error)
        {
            bool result = false;
            error = string.Empty;
            FileStream fs = null;
            string header;
            int version;
            BinaryReader reader = null;
            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                reader = new BinaryReader(fs);
                header = reader.ReadString();
                if (header != Header)
                {
                    throw new InvalidDataException(DRSUI.Resources.Strings.ErrorMsg_BinaryParameter_InvalidFileHeader);
                }

                version = reader.ReadInt32();
                if (version != FormatVersion)
                {
                    throw new InvalidDataException(DRSUI.Resources.Strings.ErrorMsg_BinaryParameter_InvalidVersion);
                }
                int paramLen = reader.ReadInt32();
                // ReadBytes returns fewer bytes than paramLen when the file ends early, and the
                // shorter array is still handed to ReadFromBytes.
                var tankParam = reader.ReadBytes(paramLen);
                // The overall result is ReadFromBytes's own success flag; a file with a wrong
                // header or version never reaches this call.
                result = UIParameters.ReadFromBytes(tankParam);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
            }
            return result;
        }

        public static string GetDRSBinaryExtension(DataTypes.BodyShapes bodyShapes)
        {
           return bodyFiles[bodyShapes].Extension;
        }

        public static string GetDRSBinaryFileFilter(DataTypes.BodyShapes bodyShapes)
        {
            return bodyFiles[bodyShapes].FileFilter;
        }

        public static string GetDefaultFileName(DataTypes.BodyShapes bodyShapes, string name)
        {
            // For example, name Tank1 with a Sphere body gives Tank1_, then the 14-digit local
            // time from year to second, then .spheretank.
            return string.Format("{0}_{1}{2}", name, DateTime.Now.ToString("yyyyMMddHHmmss"), GetDRSBinaryExtension(bodyShapes));
        }

        /// <summary>
        /// ShowDialog returns a nullable bool and only true counts as accepted. On cancel, fileName
        /// stays empty and the method returns false.
        /// </summary>
        public static bool SaveFileDialog(DataTypes.BodyShapes bodyShapes, string defaultName, out string fileName)
        {
            fileName = string.Empty;
            var openDialog = new SaveFileDialog
            {
                FileName = defaultName,
                Filter = GetDRSBinaryFileFilter(bodyShapes)
            };
            var showResult = openDialog.ShowDialog();
            if (showResult == true)
                fileName = openDialog.FileName;

            return showResult == true;
        }

        /// <summary>
        /// Works like SaveFileDialog, but offers no default file name.
        /// </summary>
        public static bool OpenFileDialog(DataTypes.BodyShapes bodyShapes, out string fileName)
        {
            fileName = string.Empty;
            var openDialog = new OpenFileDialog
            {
                Filter = GetDRSBinaryFileFilter(bodyShapes)
            };
            var showResult = openDialog.ShowDialog();
            if (showResult == true)
                fileName = openDialog.FileName;

            return showResult == true;
        }
    }
}
