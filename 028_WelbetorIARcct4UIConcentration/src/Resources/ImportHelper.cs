using System;
using System.IO;
using System.Xml;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct4.UI.Concentration.Resources
{
    /// <summary>
    /// This Class provide function to convert Exported String from RCCT4 Rev3 and above.
    /// for Concentration Standard and Concentration Advanced.
    /// </summary>
    public class ImportHelper
    {
        private string revision = string.Empty;
        private readonly XmlDocument xmlDocument = new XmlDocument();

        /// <summary>
        /// XmlContent property return String content of Xml Document
        /// </summary>
        public string XmlContent
        {
            get { return this.xmlDocument.InnerXml; }
        }

        /// <summary>
        /// IsRcct4Revision return true if Exported File from RCCT4 Revision 3 and higher otherwise return false
        /// </summary>
        public bool IsRcct4Revision
        {
            get { return this.revision.Equals(Constants.RCCT4, StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>
        /// IsOldVersionExportedFile return true if Exported File is old version(Exported from RCCT4 Rev2 and lower)
        /// Exported File in Revision2 and lower don't have Version Exported Constants.
        /// </summary>
        public bool IsOldVersionExportedFile
        {
            // Any occurrence of the substring "Version" anywhere in the document counts, including
            // inside values or other element names.
            get { return !this.xmlDocument.InnerXml.Contains("Version"); }
        }

        /// <summary>
        ///  This method load xmlDocument from converted string from RCCT4
        /// </summary>
        /// <param name="softwareRevision">software revision in exported file. For identify new or old exported version</param>
        /// <param name="convertedString">Converted string from RCCT4</param>
        /// <exception cref="FileFormatException">Xml file format is invalid</exception>
        public void LoadXml(string softwareRevision, string convertedString)
        {
            // The revision is stored before parsing, so it stays updated even when the load fails.
            this.revision = softwareRevision;
            try
            {
                this.xmlDocument.LoadXml(convertedString);
            }
            catch (Exception)
            {
                // Any parse failure is reported as FileFormatException, and the original exception
                // is not attached.
                throw new FileFormatException("Converted string is invalid");
            }
        }

        /// <summary>
        /// Replace all of Custom value with NaN to actual value.
        /// 1. Temperature Range
        /// 2. Collection
        /// </summary>
        public void ReplaceStandardConcentrationXmlContent()
        {
            // The temperature range runs first, so a file without temperature settings throws
            // before any collection is modified.
            this.ReplaceTemperatureRange();
            this.ReplaceCollection("//ProductCollection");
            this.ReplaceCollection("//CarrierCollection");
        }


        /// <summary>
        /// Replace all of Custom value with NaN to actual value.
        /// 1. Temperature Range
        /// 2. Collection
        /// </summary>
        public void ReplaceAdvancedConcentrationXmlContent()
        {
            this.ReplaceTemperatureRange();
            this.ReplaceDataCollection();
        }

        /// <summary>
        /// Replace All of the NaN value store in DataOutsideOfMeasuringRange to NIL in XmlDocument.
        /// In Concentration Advanced:This NaN Value represent non existent data.
        /// </summary>
        private void ReplaceDataCollection()
        {
            var dataCollectionNodeList = this.xmlDocument.SelectNodes("//DataCollection");

            if (dataCollectionNodeList == null)
            {
                return;
            }
            foreach (XmlNode dataCollectionNode in dataCollectionNodeList)
            {
                foreach (XmlNode dataOutsideOfMeasuringRangeNode in dataCollectionNode.ChildNodes)
                {
                    // This is a plain text replacement, so only the exact form
                    // <XValue>NaN</XValue> matches. It relies on the xsi prefix being declared on
                    // an ancestor, because otherwise setting InnerXml throws.
                    dataOutsideOfMeasuringRangeNode.InnerXml = dataOutsideOfMeasuringRangeNode.InnerXml.Replace(
                        "<XValue>NaN</XValue>", "<XValue xsi:nil=\"true\"/>");
                    dataOutsideOfMeasuringRangeNode.InnerXml = dataOutsideOfMeasuringRangeNode.InnerXml.Replace(
                            "<YValue>NaN</YValue>", "<YValue xsi:nil=\"true\"/>");
                }
            }
        }

        /// <summary>
        /// Converting Xml by adding some necessary element which has been add in Measured value model and ConcentrationUnit
        /// Operation:
        /// 1. Add CoefficientB Xml node.
        /// 2. Replace CoefficientA node which has NaN to NIL=true node.
        /// 3. Convert Exported IsUserInput Value from Empty to True or False.
        /// </summary>
        /// <param name="xpath">Xpath of Measured value collection</param>
        private void ReplaceCollection(string xpath)
        {
            var collectionNode = this.xmlDocument.SelectSingleNode(xpath);
            // The CoefficientB check makes the conversion run only once per collection. Calling it
            // again adds no duplicate CoefficientB or IsUserInput nodes, and a missing collection
            // is skipped without error.
            if (collectionNode != null && !collectionNode.InnerXml.Contains("<CoefficientB"))
            {
                var coefficientbNode = this.xmlDocument.CreateNode("element", "CoefficientB", "");
                var attr = this.xmlDocument.CreateAttribute("xsi",
                                        "nil",
                                        "http://www.w3.org/2001/XMLSchema-instance");
                attr.Value = "true";
                if (coefficientbNode != null)
                {
                    coefficientbNode.Attributes.Append(attr);
                }
                // CoefficientB goes directly after the first child, which makes it the second
                // child of the collection.
                collectionNode.InsertAfter(coefficientbNode, collectionNode.FirstChild);
                // Reassigning InnerXml reparses the text and rebuilds every child of the
                // collection node, so node references taken earlier no longer point into the tree.
                // The xsi prefix must already be declared on an ancestor, otherwise this setter
                // throws an XmlException. The replacement matches only this exact text.
                collectionNode.InnerXml = collectionNode.InnerXml.Replace(
                        "<CoefficientA>NaN</CoefficientA>", "<CoefficientA xsi:nil=\"true\" />");

                var isUserInputNode = this.xmlDocument.CreateNode("element", "IsUserInput", "");
                // LastChild is read after the reparse above. If the last element has any content,
                // the value was exported with data, so IsUserInput becomes false. An empty last
                // element gives true.
                isUserInputNode.InnerText = (collectionNode.LastChild.HasChildNodes) ? "false" : "true";
                // Inserting before LastChild makes IsUserInput the second-to-last child, so the
                // original last element stays last.
                collectionNode.InsertBefore(isUserInputNode, collectionNode.LastChild);
            }
        }

        /// <summary>
        /// Replace temperature Range value to default value. 
        /// Conditions:
        /// 1. If Temperature Unit Key is kUnitDegC
        /// 2. If Temperature Unit Key is kUnitDegF
        /// 3. If Temperature Unit Key is kUnitDegK
        /// </summary>
        private void ReplaceTemperatureRange()
        {
            var temperatureUnitNode =
                this.xmlDocument.SelectSingleNode("//TemperatureSettings/CommonSettings/Unit/UnitKey");
            var temperatureRangeNode =
                this.xmlDocument.SelectSingleNode("//TemperatureSettings/TemperatureRange");

            // A missing unit or range aborts the whole conversion with FileFormatException.
            if (temperatureUnitNode == null || temperatureRangeNode == null)
            {
                throw new FileFormatException("UnitKey or TemperatureRange is null");
            }
            var minMaxValue = this.FindMinMaxValue(temperatureUnitNode);
            foreach (XmlNode node in temperatureRangeNode.ChildNodes)
            {
                // The comparison is exact and case-sensitive, and limits that are not NaN are kept
                // unchanged.
                if (node.InnerText.Equals("NaN"))
                {
                    if (node.Name.Equals("Minimum"))
                    {
                        node.InnerText = minMaxValue.Item1;
                    }
                    else if (node.Name.Equals("Maximum"))
                    {
                        node.InnerText = minMaxValue.Item2;
                    }
                }
            }
        }

        /// <summary>
        /// Return tuple of minimum and maximum value by comparing input unitKeyNode
        /// </summary>
        /// <param name="unitKeyNode">Xml node holding the temperature unit key</param>
        /// <returns>Return Tuple(minimum, maximum)</returns>
        private Tuple<string, string> FindMinMaxValue(XmlNode unitKeyNode)
        {
            var min = string.Empty;
            var max = string.Empty;
            // An unknown unit key leaves both values empty, so a NaN limit becomes an empty
            // element rather than staying NaN.
            switch (unitKeyNode.InnerXml)
            {
                case "kUnitDegC":
                    // The defaults in all three units cover the same span, from freezing to
                    // boiling water. For example, 0–100 °C equals 32–212 °F, which equals
                    // 273.15–373.15 K.
                    min = "0";
                    max = "100";
                    break;
                case "kUnitDegF":
                    min = "32";
                    max = "212";
                    break;
                case "kUnitDegK":
                    min = "273.15";
                    max = "373.15";
                    break;
            }
            return new Tuple<string, string>(min, max);
        }
    }
}
