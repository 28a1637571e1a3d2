/*
 * Reads an SAP smartxsf label file into a list of label format records, using the ELabelInfo
 * control to learn which fields the named label format has. Elements without attributes carry job
 * data: form name, copy count, output device and cover title. Elements with attributes are
 * matched, by attribute value, against the form's field names, and each match adds a name and
 * value pair to the current record. When a field the current record already holds appears again,
 * that record is stored and a new one starts with the same job data.
 */
using ELABELINFOLib;
using System;
using System.Collections;
using System.Diagnostics;
using System.Xml.XPath;

namespace Briverix.XML.Monitor
{
	public class SAPXMLParser : XMLParserBase
	{
		#region Class variables/properties/methods
        private ELabelInfoClass ELabelInfo1;

		#region Constructors
		public SAPXMLParser(string XMLFileName, ELabelInfoClass axELabelInfoControl) : this(XMLFileName, null, axELabelInfoControl)
		{
		}

		public SAPXMLParser(string XMLFileName, EventLog LogToUse, ELabelInfoClass axELabelInfoControl) : base(XMLFileName, LogToUse)
		{
            // The control must be set before extraction, since GetJobData sets its FormatName and
            // reads its fields.
            ELabelInfo1 = axELabelInfoControl;
			ExtractEasylabelCommands();
		}
		#endregion
		#endregion

		#region Utility Methods
        protected override void ExtractEasylabelCommands()
        {
            // Any exception while reading is logged instead of thrown, and records already added
            // to formats stay there.
            try
            {
                // Parse data
                ReadXMLFile();
            }
            catch (Exception e)
            {
                WriteErrorMessageToLog("Invalid SAP XML File: " + xmlFileName + "\n" + e.Message);
            }
            finally
            {
                xmlTextReader.Close();
            }
        }
        #endregion

		#region Read SAP XML
		private void ReadXMLFile()
		{
            // whenPrintedNames is sorted with AttributeNameComparer. whenPrintedFieldsFound holds
            // one flag per field, addressed by the index BinarySearch returns.
            ArrayList whenPrintedNames = new ArrayList();
            ArrayList whenPrintedFieldsFound = new ArrayList();
            whenPrintedFieldsStruct whenPrintedField = new whenPrintedFieldsStruct();
            format theFormat = new format();

            // Init format info
            CreateFormat(ref theFormat);

            AttributeNameComparer myComparer = new AttributeNameComparer();
            // skip the smartXSF element            
            xmlTextReader.Read();
            while (xmlTextReader.Read())
            {
                int count = 0;
                xmlTextReader.MoveToElement();
                if (!xmlTextReader.HasAttributes)
                    GetJobData(ref theFormat, ref whenPrintedNames, ref whenPrintedFieldsFound, ref myComparer);
                else
                {
                    xmlTextReader.MoveToAttribute(0);
                    count = xmlTextReader.AttributeCount;
                    // Attribute elements read before a form element has loaded the field names are
                    // skipped.
                    if (whenPrintedNames.Count > 0)
                    {
                        while (count > 0)
                        {
                            // i counts up as count falls: with three attributes, count goes 3, 2,
                            // 1 and i goes 0, 1, 2.
                            int i = xmlTextReader.AttributeCount - count;
                            xmlTextReader.MoveToAttribute(i);
                            count--;
                            // The attribute's value, not its name, is looked up among the field
                            // names.
                            string attributeValue = xmlTextReader.GetAttribute(i);
                            int loc;
                            // BinarySearch depends on the list having been sorted with this same
                            // comparer.
                            if ((loc = whenPrintedNames.BinarySearch(attributeValue, myComparer)) >= 0)
                            {
                                // A field already flagged starts a new label record: for fields A
                                // and B, elements A, B, A give one record with A and B, then a
                                // second that begins with A.
                                if ((bool)whenPrintedFieldsFound[loc])
                                {
                                    // New Format
                                    // Store old format
                                    formats.Add(theFormat);
                                    // The new record keeps the form name, copy count, printer and
                                    // description, so every record from one form shares the same
                                    // job data.
                                    CreateFormat(ref theFormat, theFormat.formatName, theFormat.formatCount, theFormat.printerName, theFormat.jobDescription);
                                    for (int k = 0; k < whenPrintedFieldsFound.Count; k++)
                                    {
                                        whenPrintedFieldsFound[k] = false;
                                    }
                                }
                                // Mark that this when printed field exists
                                whenPrintedFieldsFound[loc] = true;
                                // Store field data
                                EasylabelVariableNames theRenamer = new EasylabelVariableNames();
                                whenPrintedField.whenPrintedFieldName = theRenamer.RemapVariableName(whenPrintedNames[loc].ToString());
                                whenPrintedField.whenPrintedFieldValue = xmlTextReader.ReadString();
                                // Add to formats when printed field list
                                theFormat.theWhenPrintedFields.Add(whenPrintedField);
                                // ReadString has left the element, so its other attributes can
                                // no longer be read.
                                break;
                            }
                        }
                    }
                }
            }
            // Store old format
            formats.Add(theFormat);
        }

        /// <summary>
        /// The lists are passed by ref because a form element replaces them, and ReadXMLFile must
        /// go on using the new ones.
        /// </summary>
        private void GetJobData(ref format theFormat, ref ArrayList whenPrintedNames, ref ArrayList whenPrintedFieldsFound, ref AttributeNameComparer myComparer)
        {
            switch (xmlTextReader.Name)
            {
                case "form":
                    theFormat.formatName = xmlTextReader.ReadString();
                    ELabelInfo1.FormatName = theFormat.formatName;
                    // Reset some variables
                    whenPrintedNames = new ArrayList(ELabelInfo1.FieldCount);
                    // There is one flag per field, unnamed ones included, so the flag list is
                    // never shorter than the name list and any index BinarySearch returns is in
                    // range.
                    whenPrintedFieldsFound = new ArrayList(ELabelInfo1.FieldCount);
                    for (int i = 0; i < ELabelInfo1.FieldCount; i++)
                    {
                        // Field indexes on the control start at 1.
                        if (ELabelInfo1.get_Field(i + 1).Name != "")
                            whenPrintedNames.Add(ELabelInfo1.get_Field(i + 1).Name);
                        whenPrintedFieldsFound.Add(false);
                    }
                    whenPrintedNames.Sort(myComparer);
                    break;
                case "tdcopies":
                    // A non-numeric copy count or one above 65535 throws here, which ends reading.
                    theFormat.formatCount = Convert.ToUInt16(xmlTextReader.ReadString());
                    break;
                case "output-device":
                    theFormat.printerName = xmlTextReader.ReadString();
                    break;
                case "tdcovtitle":
                    theFormat.jobDescription = xmlTextReader.ReadString();
                    break;
            }
        }
        #endregion
	}

    public class AttributeNameComparer : IComparer
    {

        #region IComparer Members

        /// <summary>
        /// Both names are normalised before comparing, so 'lot-no' and 'lot.no' both become
        /// 'lot_no' and compare equal.
        /// </summary>
        public int Compare(object x, object y)
        {
            // Change all variables with '-' or '.' to '_' characters check label.dtd on why??!??
            string a = (string)x;
            string b = (string)y;
            a = a.Replace('-', '_');
            b = b.Replace('-', '_');
            a = a.Replace('.', '_');
            b = b.Replace('.', '_');
            EasylabelVariableNames theRenamer = new EasylabelVariableNames();
            a = theRenamer.RemapVariableName(a);
            b = theRenamer.RemapVariableName(b);
            return a.CompareTo(b);
        }

        #endregion
    }
}
