// Stand-in for the label engine's ELabelBatch and ELabelPrinter ActiveX controls (COM does not
// exist under Mono). A printer is a folder under the spool folder that LABEL_SPOOL names (its name
// matched ignoring case); a format is a plain text file listing its variable field names, one per
// line. CreateJob writes the job into the printer's folder and sets LastJobNumber to its number, or
// to the engine's error codes -1 (format not found), -4 (undefined field name) and -6 (printer not
// found).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ELABELOCXLib
{
    public class ELabelPrinterClass
    {
        private short printerIndex;

        internal static string Spool
        {
            get { return Environment.GetEnvironmentVariable("LABEL_SPOOL") ?? ""; }
        }

        internal static string[] Printers
        {
            get
            {
                if (!Directory.Exists(Spool))
                    return new string[0];
                return Directory.GetDirectories(Spool).Select(Path.GetFileName).OrderBy(name => name).ToArray();
            }
        }

        public short Count
        {
            get { return (short)Printers.Length; }
        }

        /// <summary>Printers count from 1.</summary>
        public short PrinterIndex
        {
            set { printerIndex = value; }
        }

        public string PrinterName
        {
            get
            {
                string[] printers = Printers;
                return (printerIndex >= 1 && printerIndex <= printers.Length) ? printers[printerIndex - 1] : "";
            }
        }
    }

    public class ELabelBatchClass
    {
        private const int FormatNotFound = -1;
        private const int UndefinedName = -4;
        private const int PrinterNotFound = -6;

        private string formatName = "";
        private string printerName = "";
        private string jobDescription = "";
        private bool ignoreFieldError;
        private int batchSize = 1;
        private int batches = 1;
        private List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        private int lastJobNumber;

        public string FormatName { set { formatName = value; } }
        public bool IgnoreFieldError { set { ignoreFieldError = value; } }
        public int BatchSize { set { batchSize = value; } }
        public int Batches { set { batches = value; } }
        public string PrinterName { set { printerName = value; } }
        public string JobDescription { set { jobDescription = value; } }
        public int LastJobNumber { get { return lastJobNumber; } }

        public void set_Field(string FieldName, string Value)
        {
            fields.Add(new KeyValuePair<string, string>(FieldName, Value));
        }

        /// <summary>
        /// Checks the format, the field names and the printer, then writes the job; the field
        /// values are used up by the job, valid or not.
        /// </summary>
        public void CreateJob(bool bfMonitorEvents)
        {
            List<KeyValuePair<string, string>> jobFields = fields;
            fields = new List<KeyValuePair<string, string>>();
            string[] formatFields = ELABELINFOLib.ELabelInfoClass.ReadFieldNames(formatName);
            string printer = ELabelPrinterClass.Printers.FirstOrDefault(name => string.Equals(name, printerName, StringComparison.OrdinalIgnoreCase));
            if (formatFields == null)
            {
                lastJobNumber = FormatNotFound;
                return;
            }
            if (!ignoreFieldError && jobFields.Any(field => !formatFields.Contains(field.Key, StringComparer.OrdinalIgnoreCase)))
            {
                lastJobNumber = UndefinedName;
                return;
            }
            if (printer == null)
            {
                lastJobNumber = PrinterNotFound;
                return;
            }
            string printerFolder = Path.Combine(ELabelPrinterClass.Spool, printer);
            int jobNumber = Directory.GetFiles(printerFolder, "job*.txt").Length + 1;
            StringBuilder job = new StringBuilder();
            job.AppendLine("Format: " + formatName);
            job.AppendLine("Printer: " + printer);
            job.AppendLine("Job: " + jobDescription);
            job.AppendLine("Labels: " + batches + " x " + batchSize);
            foreach (KeyValuePair<string, string> field in jobFields)
                job.AppendLine(field.Key + "=" + field.Value);
            File.WriteAllText(Path.Combine(printerFolder, "job" + jobNumber + ".txt"), job.ToString());
            lastJobNumber = jobNumber;
        }
    }
}
