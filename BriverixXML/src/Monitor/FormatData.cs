using System.Collections;
using System.Windows.Forms;
using Microsoft.Win32;

using Briverix.Easylabel.CSharpLibrary;

namespace Briverix.XML.Monitor
{
	//-------------------------------------------------------------------            
	//  Data Structure from the XML file
	//-------------------------------------------------------------------            
	public struct format
	{
		// Format info
		public string formatName;
		/// <summary>
		/// Copy count. The SAP parser fills it from "tdcopies", in the range 0 to 65535.
		/// </summary>
		public int formatCount;
		public int batchSize;
		public string printerName;
		public string jobDescription;
		// whenPrintedFields array of format name and value
		public ArrayList theWhenPrintedFields;
	}

	/// <summary>
	/// One name and value pair for a field filled at print time. The SAP parser stores the remapped
	/// field name.
	/// </summary>
	public struct whenPrintedFieldsStruct
	{
		// Format dependent
		public string whenPrintedFieldName;
		public string whenPrintedFieldValue;
	}
}
