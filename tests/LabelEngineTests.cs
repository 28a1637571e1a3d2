/*
 * Drives the label engine path with the stub controls. One test has the SAP XML parser read a
 * format's fields. The others have a monitor turn dropped label XML into spooled jobs or logged
 * engine errors. Results are observed only through files in the spool folder and the monitor's
 * log, polled with Monitor.WaitFor.
 */
using System.IO;
using System.Linq;
using Briverix.XML.Monitor;
using ELABELINFOLib;
using Xunit;

public class LabelEngineTests
{
    [Fact]
    public void SapParserReadsTheFormatFieldsAndSplitsRepeatedFields()
    {
        string folder = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        // The format lists NAME and PRICE, so OTHER in the data is dropped and the second NAME
        // starts a second format. That gives Apple and 1.20 in the first format and Pear in the
        // second.
        File.WriteAllText(Path.Combine(folder, "shelf.lbl"), "NAME\nPRICE\n");
        string file = Path.Combine(folder, "sap.xml");
        File.WriteAllText(file, "<?xml version=\"1.0\"?>\n<smartxsf>\n<form>" + Path.Combine(folder, "shelf.lbl") +
            "</form>\n<tdcopies>2</tdcopies>\n<output-device>LABEL1</output-device>\n<tdcovtitle>Shelf</tdcovtitle>\n" +
            "<data>\n<text id=\"NAME\">Apple</text>\n<text id=\"PRICE\" lang=\"en\">1.20</text>\n<text id=\"OTHER\">x</text>\n" +
            "<text id=\"NAME\">Pear</text>\n</data>\n</smartxsf>\n");

        SAPXMLParser parser = new SAPXMLParser(file, new ELabelInfoClass());
        Assert.True(parser.XMLFileParsed);
        Assert.Equal(2, parser.Formats.Count);
        format first = (format)parser.Formats[0];
        format second = (format)parser.Formats[1];
        Assert.Equal(2, first.formatCount);
        Assert.Equal("LABEL1", second.printerName);
        Assert.Equal(new[] { "NAME=Apple", "PRICE=1.20" }, first.theWhenPrintedFields.Cast<whenPrintedFieldsStruct>()
            .Select(f => f.whenPrintedFieldName + "=" + f.whenPrintedFieldValue).ToArray());
        Assert.Equal("Pear", ((whenPrintedFieldsStruct)second.theWhenPrintedFields[0]).whenPrintedFieldValue);
    }

    /// <summary>
    /// The placeholders are the format path, the printer name and the first variable's name. The
    /// stub writes Batches x BatchSize, so _QUANTITY 3 and _DUPLICATES 2 appear as "Labels: 3 x 2".
    /// </summary>
    const string Label = "<?xml version=\"1.0\"?>\n<labels _FORMAT=\"{0}\" _QUANTITY=\"3\" _DUPLICATES=\"2\" _PRINTERNAME=\"{1}\" _JOBNAME=\"Shelf\">\n" +
        "<label>\n<variable name=\"{2}\">Apple</variable>\n<variable name=\"PRICE\">1.20</variable>\n</label>\n</labels>\n";

    [Fact]
    public void PrintedJobCarriesFormatPrinterDescriptionQuantityAndFields()
    {
        using (Monitor monitor = new Monitor(new[] { "LABEL1" }))
        {
            // Jobs are numbered one past the count of job files already in the printer's folder,
            // so the new job is job(before+1).txt.
            int before = Monitor.Jobs("LABEL1").Length;
            monitor.Drop(string.Format(Label, monitor.Format, "LABEL1", "NAME"));
            Assert.True(Monitor.WaitFor(() => Monitor.Jobs("LABEL1").Length == before + 1));
            string job = File.ReadAllText(Path.Combine(Monitor.Spool, "LABEL1", "job" + (before + 1) + ".txt"));
            // Carriage returns are removed because the job lines end with Environment.NewLine.
            Assert.Equal("Format: " + monitor.Format + "\nPrinter: LABEL1\nJob: Shelf\nLabels: 3 x 2\nNAME=Apple\nPRICE=1.20\n",
                job.Replace("\r", ""));
        }
    }

    [Theory]
    [InlineData("missing.lbl", "LABEL1", "NAME", "LABEL1", -1, "Format file not found.")]
    [InlineData("shelf.lbl", "LABEL1", "COLOUR", "LABEL1", -4, "Undefined name.")]
    [InlineData("shelf.lbl", "GHOST", "NAME", "GHOST", -6, "Can’t find printer.")]
    public void EngineErrorCodesAreReported(string format, string printer, string field, string designated, int code, string message)
    {
        // Each case trips one check in the engine's order: format, then field names, then printer.
        // A missing format gives -1, and COLOUR gives -4 because field errors are not ignored.
        // GHOST gives -6 from the printer check. The message must match exactly, including its
        // typographic apostrophe.
        using (Monitor monitor = new Monitor(new[] { designated }, ignoreFieldErrors: false))
        {
            monitor.Drop(string.Format(Label, Path.Combine(monitor.Folder, format), printer, field));
            Assert.True(Monitor.WaitFor(() => monitor.NewLogEntries().Any(m => m.StartsWith("EASYLABEL error number: " + code + "\nEASYLABEL error message: " + message + " "))));
        }
    }
}
