/*
 * Names of the XML elements and attributes in the simulator data file: a root with a title, a
 * file-info block, parameter lists, dataset parameters and device information. SimulatorParameter
 * reads and writes each Parameter element using these names, so changing a value here changes the
 * file format and stops existing files from loading those fields.
 */
namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Simulator
{
    using System;

    internal class SimulatorDefine
    {
        public const string Element_Root = "root";

        public const string Attr_Title = "Title";
        public const string Attr_TitleContent = "AXG Simulate data";

        public const string Element_FileInfo = "FileInfo";
        public const string Attr_Date = "Date";
        public const string Attr_Comment = "Comment";
        public const string Attr_Maker = "Maker";

        public const string Element_Parameters = "Parameters";
        public const string Element_Parameter = "Parameter";
        public const string Attr_Name = "Name";
        public const string Attr_ValueType = "ValueType";
        /// <summary>
        /// The string value, not the constant's name, is what appears in the XML; loading and
        /// saving both use this constant, so they always agree with each other.
        /// </summary>
        public const string Attr_DataByteLentgh = "DataByteLenth";
        public const string Attr_Value = "Value";
        public const string Attr_ReadExceptionHit = "ReadExceptionHit";
        public const string Attr_CommunicationError = "CommunicationError";
        public const string Attr_WriteExceptionHit = "WriteExceptionHit";

        public const string Element_DatasetParameters = "DatasetParameters";
        public const string Attr_DatasetIsValid = "IsValid";
        public const string Attr_OriginalValue = "OriginalValue";
        public const string Attr_OriginalValueType = "OriginalValueType";

        public const string Element_DeviceInfo = "DeviceInfo";
        public const string Attr_OnlineState = "OnlineState";
    }
}
