/*
 * Parses a threshold XML file into a list of threshold tables, each holding the DATA_ID and
 * SUPPORTED_MODELS attributes of a THRESHOLD_DATA element plus the THRESHOLD_ELEMENT rows that
 * follow it, and then picks the table for a model. Read must run before ReturnThresholdTable,
 * which returns null until then.
 */
using System;
using System.Xml;
using System.Collections;

namespace DTMEjxTORSADEXModule.DG6ConfigParam
{
    #region    ThresholdTables
    public class clsThresholdReader
    {
        /// <summary>
        /// Null until Read runs; each Read replaces it with a fresh list in file order.
        /// </summary>
        private ArrayList arrThresholdTables;

        public clsThresholdReader()
        {
        }

        public void Read(string strPath)
        {
            arrThresholdTables = new ArrayList();
            // This starting object is never added to the list, so THRESHOLD_ELEMENT rows before
            // the first THRESHOLD_DATA cannot reach any stored table.
            clsThresholdData thresholdData = new clsThresholdData();
            XmlTextReader tr = null;

            try
            {
                tr = new XmlTextReader(strPath);
                // With no resolver, external DTDs or entities named by the file are not fetched.
                tr.XmlResolver = null;
                while (tr.Read())
                {
                    switch (tr.NodeType)
                    {
                        case XmlNodeType.Element:
                            if (tr.Name == "THRESHOLD_DATA")
                            {
                                string strThresholdId = tr.GetAttribute("DATA_ID");
                                string strSupportedModels = tr.GetAttribute("SUPPORTED_MODELS");
                                thresholdData = new clsThresholdData();
                                thresholdData.strName = strThresholdId;
                                thresholdData.strSupportedModel = strSupportedModels;
                                // Later rows are added through the same reference, so they land in
                                // the table already stored in the list.
                                arrThresholdTables.Add(thresholdData);
                            }
                            if (tr.Name == "THRESHOLD_ELEMENT")
                            {
                                string strId = tr.GetAttribute("ID");
                                string strHigh = tr.GetAttribute("HIGH");
                                string strMedium = tr.GetAttribute("MEDIUM");
                                string strLow = tr.GetAttribute("LOW");
                                // A missing DATA_ID gives null, not an empty string, so it passes
                                // this check.
                                if (thresholdData.strName != "")
                                {
                                    thresholdData.AddThresholdData(strId, strHigh, strMedium, strLow);
                                }
                            }
                            break;

                        case XmlNodeType.Attribute:
                            break;

                        case XmlNodeType.Text:
                            break;
                    }
                }
            }
            catch (XmlException ex)
            {
                // Only XML syntax errors are wrapped here; other exceptions, such as a missing
                // file, propagate unchanged.
                throw (new Exception("Error parsing config xml file " + ex.Message));
            }
            finally
            {
                if (tr != null)
                    tr.Close();
            }
        }

        /// <summary>
        /// Tables are tested in file order: the first one that accepts strModel wins; otherwise the
        /// first that accepts "default"; otherwise null.
        /// </summary>
        public clsThresholdData ReturnThresholdTable(string strModel)
        {
            if (arrThresholdTables == null)
                return null;

            clsThresholdData thrTable = null;
            foreach (clsThresholdData thrData in arrThresholdTables)
            {
                if (thrData.ValidateModel(strModel))
                {
                    thrTable = thrData;
                    return thrTable;
                }
            }
            if (thrTable == null)
            {
                foreach (clsThresholdData thrData in arrThresholdTables)
                {
                    if (thrData.ValidateModel("default"))
                    {
                        thrTable = thrData;
                        return thrTable;
                    }
                }
            }
            return thrTable;
        }
    }
    #endregion  ThresholdTables
}
