/*
 * Holds the state and helpers that the XML print-file parsers share. The constructor opens an
 * XmlTextReader on the file with external resolution turned off, and a subclass wraps that reader
 * and fills formats and defaultformatdata in ExtractEasylabelCommands. Any reported error clears
 * xmlFileParsed.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections;
using System.Diagnostics;

namespace Briverix.XML.Monitor
{
	public abstract class XMLParserBase
	{
    protected string xmlFileName = "";
    protected ArrayList formats = new ArrayList(); 
    public ArrayList Formats { get { return formats; } }
    public format defaultformatdata = new format();
    public format DefaultFormatData { get { return defaultformatdata; } }
    /// <summary>
    /// This flag starts true and is cleared only by WriteErrorMessageToLog, so it reads true unless
    /// some error was reported.
    /// </summary>
    protected bool xmlFileParsed = true;
    public bool XMLFileParsed { get { return xmlFileParsed; } }
    protected XmlValidatingReader xmlValidatingReader;
    protected XmlTextReader xmlTextReader;
    protected EventLog myEventLog;

    public XMLParserBase(string XMLFileName)
      : this(XMLFileName, null)
    {
    }

    public XMLParserBase(string XMLFileName, EventLog LogToUse)
    {
      xmlFileName = XMLFileName;
      myEventLog = LogToUse;
      xmlTextReader = new XmlTextReader(XMLFileName);
      xmlTextReader.XmlResolver = null;
    }

    protected void ValidationFailed(object sender, ValidationEventArgs e, string message)
    {
        WriteErrorMessageToLog(message + xmlFileName + "\n" + e.Message);
    }

    protected abstract void ExtractEasylabelCommands();

    protected void WriteErrorMessageToLog(string MessageToWrite)
    {
        // The event log is optional, but the failure flag is cleared even when no log was
        // supplied.
        if (myEventLog != null)
        {
            myEventLog.WriteEntry(MessageToWrite, EventLogEntryType.Error);
        }
        xmlFileParsed = false;
    }

    protected void CreateFormat(ref format NewFormat)
    {
        CreateFormat(ref NewFormat, "", 0, "", "");
    }

    /// <summary>
    /// This resets the name, count, printer and job fields and gives the format a new empty field
    /// list. It leaves batchSize unchanged.
    /// </summary>
    protected void CreateFormat(ref format NewFormat, string FormatName, int FormatCount, string PrinterName, string JobDescription)
    {
        NewFormat.formatName = FormatName;
        NewFormat.formatCount = FormatCount;
        NewFormat.printerName = PrinterName;
        NewFormat.jobDescription = JobDescription;
        NewFormat.theWhenPrintedFields = new ArrayList();
    }

  }
}
