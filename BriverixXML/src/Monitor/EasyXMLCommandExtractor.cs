using System;
using System.Diagnostics;
using System.Collections;
using System.Xml;

using ELABELINFOLib;
using System.IO;
using Briverix.Easylabel.CSharpLibrary;

namespace Briverix.XML.Monitor
{
    /// <summary>
    /// Chooses the parser from the root element. formats stays empty when label.dtd is missing, the
    /// file cannot be read, or parsing fails.
    /// </summary>
    public class EasyXMLCommandExtractor
    {
        #region Class Variables/Methods/Properties
        public ArrayList formats = new ArrayList();
        public format formatdefaults = new format();
        #endregion

        #region Constructors
        public EasyXMLCommandExtractor(string XMLFileName, ELabelInfoClass axELabelInfoControl)
            : this(XMLFileName, null, axELabelInfoControl)
        {
        }

        public EasyXMLCommandExtractor(string XMLFileName, EventLog LogToUse, ELabelInfoClass axELabelInfoControl)
        {
            // Look for the template in the src dir if its not found then quit
            string dir = Path.GetDirectoryName(XMLFileName);

            const string dtdName = "label.dtd"; // DTD file name used by easylabel
            // label.dtd must sit in the same folder as the XML file.
            if (!File.Exists(dir + @"\" + dtdName))
            {
                if (LogToUse != null)
                    LogToUse.WriteEntry("Label.DTD does not exist in the monitored folder. Run the XML Configuration to restore this file.", EventLogEntryType.Error);
                return;
            }
            // Check if the XML file is SAP formatted, if not then assume that it is a ORACLE form
            int fileType = XmlFileIsSAP(XMLFileName, LogToUse);
            if (fileType == -1)
                return;
            if (fileType == 1)
            {
                SAPXMLParser sapParser = new SAPXMLParser(XMLFileName, LogToUse, axELabelInfoControl);
                // Results are taken only from a completed parse.
                if (sapParser.XMLFileParsed)
                {
                    formats = sapParser.Formats;
                    formatdefaults = sapParser.DefaultFormatData;
                }
            }
            else
            {
                OracleXMLParser oracleParser = new OracleXMLParser(XMLFileName, LogToUse);
                if (oracleParser.XMLFileParsed)
                {
                    formats = oracleParser.Formats;
                    formatdefaults = oracleParser.DefaultFormatData;
                }
            }
        }
        #endregion

        #region Utility Methods
        /// <summary>
        ///  Check if the XML file is SAP formatted, if not then assume that it is a ORACLE form
        /// </summary>
        private int XmlFileIsSAP(string XMLFileName, EventLog LogToUse)
        {
            XmlTextReader xmlTextReader = null;
            XmlValidatingReader vr = null;
            try
            {
                xmlTextReader = new XmlTextReader(XMLFileName);
                vr = new XmlValidatingReader(xmlTextReader);
                vr.ValidationType = ValidationType.None;
                // The root element decides the type; the declaration, white space and comments
                // before it are skipped.
                xmlTextReader.MoveToContent();
                switch (xmlTextReader.Name)
                {
                    // The match is case-sensitive.
                    case "smartxsf":
                        return 1;// SAP
                    default:
                        return 0;// ORACLE
                }
            }
            catch (Exception e)
            {
                if (LogToUse != null)
                    LogToUse.WriteEntry(XMLFileName + "\n" + e.Message, EventLogEntryType.Error);
                if (xmlTextReader != null)
                    xmlTextReader.Close();
                return -1;
            }
            finally
            {
                xmlTextReader.Close();
            }
        }
        #endregion
    }
}
