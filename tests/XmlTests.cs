/*
 * Tests reading of label job files and the stored monitor configuration. `Write` builds a fresh
 * folder with a format file, an optional empty `label.dtd` and a `request.xml` whose FORMATFILE
 * placeholder names that format file. The parser and extractor tests then read it.
 * `EasyXMLCommandExtractor` picks the SAP or Oracle parser by the root element and logs when
 * `label.dtd` is missing. The configuration test deletes the registry key to see the defaults, so
 * it saves and restores the user's settings around itself.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Briverix.Easylabel.CSharpLibrary;
using Briverix.XML.Configuration;
using Briverix.XML.Monitor;
using ELABELINFOLib;
using Microsoft.Win32;
using Xunit;

public class XmlTests
{
    /// <summary>
    /// Returns the path of `request.xml`. Each call uses a new folder, so files never clash.
    /// </summary>
    static string Write(string xml, bool withDtd = true)
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        if (withDtd)
            File.WriteAllText(Path.Combine(folder, "label.dtd"), "");
        File.WriteAllText(Path.Combine(folder, "shelf.lbl"), "NAME\n");
        string file = Path.Combine(folder, "request.xml");
        File.WriteAllText(file, xml.Replace("FORMATFILE", Path.Combine(folder, "shelf.lbl")));
        return file;
    }

    [Fact]
    public void OracleParserTakesLabelsDefaultsAndPerLabelValues()
    {
        // Attributes on `labels` set the defaults. Each `label` may override quantity, format and
        // printer, and `_DUPLICATES` sets the batch size. The variable "quantity" is stored as
        // "quantity1".
        OracleXMLParser parser = new OracleXMLParser(Write(
            "<?xml version=\"1.0\"?>\n<labels _FORMAT=\"shelf\" _QUANTITY=\"2\" _PRINTERNAME=\"LABEL1\" _JOBNAME=\"Shelf\">\n" +
            "<label _QUANTITY=\"5\" _DUPLICATES=\"3\"><variable name=\"NAME\">Apple</variable><variable name=\"quantity\">9</variable></label>\n" +
            "<label _FORMAT=\"bin\" _PRINTERNAME=\"LABEL2\"><variable name=\"NAME\">Pear</variable></label>\n</labels>\n"));
        Assert.True(parser.XMLFileParsed);
        Assert.Equal("shelf", parser.DefaultFormatData.formatName);
        Assert.Equal(2, parser.DefaultFormatData.formatCount);
        Assert.Equal("LABEL1", parser.DefaultFormatData.printerName);
        Assert.Equal("Shelf", parser.DefaultFormatData.jobDescription);
        format first = (format)parser.Formats[0], second = (format)parser.Formats[1];
        Assert.Equal(5, first.formatCount);
        Assert.Equal(3, first.batchSize);
        Assert.Equal(new[] { "NAME=Apple", "quantity1=9" }, first.theWhenPrintedFields.Cast<whenPrintedFieldsStruct>()
            .Select(f => f.whenPrintedFieldName + "=" + f.whenPrintedFieldValue).ToArray());
        Assert.Equal("bin", second.formatName);
        Assert.Equal("LABEL2", second.printerName);
        // The second label has no `_QUANTITY`, so its own count stays 0 instead of taking the
        // default 2.
        Assert.Equal(0, second.formatCount);
    }

    /// <summary>
    /// Cases in order: a quantity of 70000, an unknown attribute, a wrong child element, and an
    /// unclosed element.
    /// </summary>
    [Theory]
    [InlineData("<labels _QUANTITY=\"70000\"><label/></labels>")]
    [InlineData("<labels _COLOUR=\"red\"><label/></labels>")]
    [InlineData("<labels><labelz/></labels>")]
    [InlineData("<labels><label></labels>")]
    public void OracleParserRefusesBadFiles(string body)
    {
        Assert.False(new OracleXMLParser(Write("<?xml version=\"1.0\"?>\n" + body)).XMLFileParsed);
    }

    [Fact]
    public void ExtractorChoosesTheParserByRootElementAndNeedsLabelDtd()
    {
        // A `smartxsf` root selects the SAP parser, where `tdcopies` 4 becomes the label count. A
        // `labels` root selects the Oracle parser.
        string sap = "<?xml version=\"1.0\"?>\n<smartxsf>\n<form>FORMATFILE</form>\n<tdcopies>4</tdcopies>\n" +
                     "<data><text id=\"NAME\">Apple</text></data>\n</smartxsf>\n";
        string oracle = "<?xml version=\"1.0\"?>\n<labels _QUANTITY=\"7\"><label><variable name=\"NAME\">Pear</variable></label></labels>\n";
        EasyXMLCommandExtractor fromSap = new EasyXMLCommandExtractor(Write(sap), new ELabelInfoClass());
        Assert.Equal(4, ((format)fromSap.formats[0]).formatCount);
        EasyXMLCommandExtractor fromOracle = new EasyXMLCommandExtractor(Write(oracle), new ELabelInfoClass());
        Assert.Equal(7, fromOracle.formatdefaults.formatCount);
        Assert.Single(fromOracle.formats);

        EventLog log = new EventLog("EASYLABEL", ".", "EASYLABEL XML Monitor");
        // The entry count before the call is the index of the first new entry, which must report
        // the missing `label.dtd`.
        int entries = Monitor.LogCount();
        EasyXMLCommandExtractor noDtd = new EasyXMLCommandExtractor(Write(oracle, withDtd: false), log, new ELabelInfoClass());
        Assert.Empty(noDtd.formats);
        Assert.StartsWith("Label.DTD does not exist", log.Entries[entries].Message);
    }

    [Fact]
    public void VariableNamesAvoidQuantityAndKeep32Characters()
    {
        EasylabelVariableNames names = new EasylabelVariableNames();
        // "Quantity" is renamed to "Quantity1", and a 40-character name is cut to 32. Other names
        // stay unchanged.
        Assert.Equal("Quantity1", names.RemapVariableName("Quantity"));
        Assert.Equal(new string('x', 32), names.RemapVariableName(new string('x', 40)));
        Assert.Equal("NAME", names.RemapVariableName("NAME"));
    }

    [Fact]
    public void ConfigurationWritesDefaultsOnFirstUseAndReadsBackWhatIsWritten()
    {
        UserSettings.Keep();
        try
        {
            // With the key deleted, a default configuration reads a timeout of 600. The key is
            // deleted again so that the constructor given `true` has to create it with defaults.
            Registry.CurrentUser.DeleteSubKeyTree("Software\\Briverix\\XML Monitor", false);
            Assert.Equal(600, new EasylabelXMLConfiguration().Timeout);
            Registry.CurrentUser.DeleteSubKeyTree("Software\\Briverix\\XML Monitor", false);
            EasylabelXMLConfiguration config = new EasylabelXMLConfiguration(true);
            Assert.True(config.XMLConfigurationExists);
            Assert.True(config.DeleteXMLFiles);
            Assert.Equal(EasylabelAppPath.AppPath(), config.MonitoredPath);
            Assert.Equal(9100, config.MonitoredPort);
            Assert.Equal(600, config.Timeout);
            // The default printer list is one empty string, not an empty array.
            Assert.Equal(new[] { "" }, config.Printers);
            Assert.False(config.IsPortMonitored);
            Assert.True(config.AreFieldErrorsIgnored);

            config.MonitoredPort = 9200;
            config.Printers = new[] { "LABEL1", "LABEL2" };
            config.IsPortMonitored = true;
            // `Write` stores the changed values, and a fresh object reads them back.
            config.Write();
            EasylabelXMLConfiguration again = new EasylabelXMLConfiguration();
            Assert.Equal(9200, again.MonitoredPort);
            Assert.Equal(new[] { "LABEL1", "LABEL2" }, again.Printers);
            Assert.True(again.IsPortMonitored);
        }
        finally
        {
            UserSettings.Restore();
        }
    }
}
