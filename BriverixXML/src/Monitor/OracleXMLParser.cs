/*
 * Parses an EASYLABEL/Oracle XML print file into format records, and does all of the work in the
 * constructor. The constructor wraps the base class's text reader in a validating reader and then
 * reads the file node by node. Each label element becomes one format, which is collected in the
 * formats list. The attributes of the labels element go into defaultformatdata instead. Validation
 * problems and thrown errors are both logged through the base class, which also clears
 * XMLFileParsed. When construction returns, the results are already final.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Diagnostics;

namespace Briverix.XML.Monitor
{
	public class OracleXMLParser : XMLParserBase
	{
    public OracleXMLParser(string XMLFileName) : this(XMLFileName, null)
    {}

    public OracleXMLParser(string XMLFileName, EventLog LogToUse)
        : base(XMLFileName, LogToUse)
		{
			// The validation handler only logs the problem and marks the file as failed, so
			// reading goes on after a validation error.
			xmlValidatingReader = new XmlValidatingReader(xmlTextReader);
			xmlValidatingReader.XmlResolver = null;
      xmlValidatingReader.ValidationEventHandler += new ValidationEventHandler(ValidationFailed);
      // Parsing runs here, so callers can read Formats, DefaultFormatData and XMLFileParsed as
      // soon as the constructor returns.
      ExtractEasylabelCommands();
    }

    void ValidationFailed(object sender,ValidationEventArgs e)
    {
        ValidationFailed(sender, e, "Invalid EASYLABEL/Oracle XML File: ");
    }

	  protected override void ExtractEasylabelCommands()
		{
			try
			{
        bool writeDefaultFormatData = false;
        format theFormat = new format();
        bool formatStarted = false;

				// The first Read consumes the XML declaration before the loop starts checking
				// names.
				xmlValidatingReader.Read(); // XML header

				/* EASYLABEL Oracle XML Input File parsing */
				while( xmlValidatingReader.Read() )
				{
          int attributeCount = 0;

          // Need this to give us the error information regarding the format.
                    xmlValidatingReader.MoveToElement();

                    // Both the start tag and the end tag of a label match this test, so the flag
                    // alternates. For <label>…</label>, the start tag sets formatStarted to true
                    // and starts a fresh format. The end tag then adds that format to the list,
                    // sets the flag back to false and resets theFormat for the next label.
                    if (xmlValidatingReader.Name == "label")
                    {
                      if (formatStarted == true)	// Write out last format struct
                      {
                        formats.Add(theFormat);
                      }

                      formatStarted = !formatStarted; // Set to true at start, false after created format struct
                      CreateFormat(ref theFormat);
                    
                    }

                    // This flag is cleared at the end of every pass. As a result, only the
                    // attributes of the labels element itself are written to the default format
                    // data.
                    if (xmlValidatingReader.Name == "labels")
                    {
                      writeDefaultFormatData = true;
                    }


					if (xmlValidatingReader.HasAttributes)
					{
						if (	(xmlValidatingReader.Name == "variable")
							||	(xmlValidatingReader.Name == "label")
							||	(xmlValidatingReader.Name == "labels") )
						{
							xmlValidatingReader.MoveToAttribute(0); // Move to First
							attributeCount = xmlValidatingReader.AttributeCount;
						}
					}

                   
            // Nodes without handled attributes must be one of the allowed element names or have an
            // empty name. Any other name throws and stops the parse.
            if (attributeCount == 0)
            {
                CheckForValidName();
            }
                    

            while (attributeCount > 0)
            {
                // This counts up through the attribute indexes. With 3 attributes, the reader
                // visits indexes 3-3=0, then 1, then 2.
                xmlValidatingReader.MoveToAttribute(xmlValidatingReader.AttributeCount - attributeCount);
                attributeCount--;

                switch (xmlValidatingReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if( xmlValidatingReader.Name != "label" )
                        {
                            throw new Exception("Invalid Name: "+xmlValidatingReader.Name);
                        }
                        break;
                    case XmlNodeType.Attribute:
                            ReadAttributeValue(ref theFormat, writeDefaultFormatData);
                        break;
                    case XmlNodeType.Text:  // Shouldn't get any of these
                        break;
                }
            }

            writeDefaultFormatData = false;

				}

			}
			catch (Exception ex)
			{
        // Any exception ends parsing at the point where it was thrown. A label whose end tag had
        // not yet been reached is not added to formats.
        WriteErrorMessageToLog("Invalid Oracle/EASYLABEL XML File: " + xmlFileName + "\n" + ex.Message);
      }
			finally
			{
				// The reader is closed whether parsing finished or failed.
				xmlValidatingReader.Close ();
			}


		}


    private void ReadAttributeValue (ref format theFormat, bool writeDefaultFormatData)
    {
        whenPrintedFieldsStruct ExtractedDataFields = new whenPrintedFieldsStruct();

            // Any attribute name not listed here throws, and the outer handler in
            // ExtractEasylabelCommands logs it and ends the parse.
            switch (xmlValidatingReader.Name)
            {
                case "name":
                    {
                        EasylabelVariableNames varNames = new EasylabelVariableNames();
                        ExtractedDataFields.whenPrintedFieldName = varNames.RemapVariableName(xmlValidatingReader.GetAttribute("name"));

                        // The field value is whatever ReadString returns from the current reader
                        // position. It is stored together with the remapped name as one field of
                        // the current format.
                        ExtractedDataFields.whenPrintedFieldValue = xmlValidatingReader.ReadString();
                        theFormat.theWhenPrintedFields.Add(ExtractedDataFields);
                        break;
                    }
                case "_FORMAT":
                    if (writeDefaultFormatData == true) defaultformatdata.formatName = xmlValidatingReader.GetAttribute("_FORMAT");
                    else theFormat.formatName = xmlValidatingReader.GetAttribute("_FORMAT");
                    break;
                case "_QUANTITY":
                    {
                        // Convert.ToUInt16 limits the value to 0–65535. A null attribute gives 0,
                        // for example "5" gives 5, and a value that is negative, too large or not
                        // a number throws.
                        int quantity = Convert.ToUInt16(xmlValidatingReader.GetAttribute("_QUANTITY"));
                        if (writeDefaultFormatData == true) defaultformatdata.formatCount = quantity;
                        else theFormat.formatCount = quantity;
                        break;
                    }
                case "_DUPLICATES":
                    {
                        // _DUPLICATES is stored as the batch size, with the same 0–65535 range as
                        // the quantity.
                        int duplicates = Convert.ToUInt16(xmlValidatingReader.GetAttribute("_DUPLICATES"));
                        if (writeDefaultFormatData == true) defaultformatdata.batchSize = duplicates;
                        else theFormat.batchSize = duplicates;
                        break;
                    }
                case "_PRINTERNAME":
                    if (writeDefaultFormatData == true) defaultformatdata.printerName = xmlValidatingReader.GetAttribute("_PRINTERNAME");
                    else theFormat.printerName = xmlValidatingReader.GetAttribute("_PRINTERNAME");
                    break;
                case "_JOBNAME":
                    if (writeDefaultFormatData == true) defaultformatdata.jobDescription = xmlValidatingReader.GetAttribute("_JOBNAME");
                    else theFormat.jobDescription = xmlValidatingReader.GetAttribute("_JOBNAME");
                    break;
                case "_PAGES":
                case "_PRINTERNUMBER":
                case "SYSTEM":
                    // Ignore these
                    break;
                default:
                    throw new Exception("Invalid Attribute: " + xmlValidatingReader.Name);
            }
    }

    /// <summary>
    /// An empty Name is allowed here, which lets nodes without a name, such as text, pass this
    /// check.
    /// </summary>
    private void CheckForValidName()
    {
        if (xmlValidatingReader.Name != "variable" &&
            xmlValidatingReader.Name != "label" &&
            xmlValidatingReader.Name != "labels" &&
            xmlValidatingReader.Name != "")	// Last ? is Null Name
        {
            throw new Exception("Invalid Name: " + xmlValidatingReader.Name);
        }
    }
	}
}
