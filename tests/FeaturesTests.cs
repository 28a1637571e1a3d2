/*
 * Checks what each edition enables. It writes the edition into the user settings, builds an
 * EasylabelFeatures, and restores the settings before any assertion runs; the object keeps the
 * values it read. It also covers the default interface language, which follows whatever language
 * file StartUp.MSGStrings holds when the property is read. It also checks the about box and splash
 * screen, whose text and pixels change with the edition, version and printer counts.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Briverix.Easylabel.CSharpLibrary;
using Briverix.Easylabel.Features;
using Briverix.Easylabel.Initialize;
using Briverix.Easylabel.Language;
using Xunit;

public class FeaturesTests
{
    static EasylabelFeatures FeaturesOf(string edition)
    {
        StartUp.StartEasy();
        SoftwareProtectionTests.WriteEdition(edition);
        try
        {
            return new EasylabelFeatures(false);
        }
        finally
        {
            UserSettings.Restore();
        }
    }

    [Fact]
    public void StartLevelHasTheBasicsWithLimits()
    {
        EasylabelFeatures features = FeaturesOf("BRIVERIX START");
        // max starts at -1 so the assertions show that each limit query writes its maximum: 25
        // fields and 100 command file records for the Start edition.
        int max = -1;
        Assert.Equal(ProgramType.BriverixStart, features.TheEasylabelProgramType);
        Assert.True(features.BarcodeWizard);
        Assert.False(features.DatabaseSupport);
        Assert.False(features.AllowXML);
        Assert.True(features.BarcodeSourceLimit);
        Assert.False(features.DemoTextOverlay);
        Assert.Equal(0, features.XMLPrinterCount);
        Assert.True(features.NumberofFieldsIsLimited(ref max));
        Assert.Equal(25, max);
        Assert.True(features.CommandFileRecordsAreLimited(ref max));
        Assert.Equal(100, max);
        Assert.Equal(PrinterDriversType.ALLDRIVERS, features.AvailablePrinterDrivers);
        Assert.Equal(FieldSourceType.Fixed | FieldSourceType.WhenPrinted | FieldSourceType.Serialized |
                     FieldSourceType.Date | FieldSourceType.Time | FieldSourceType.Copy, features.FieldSources);
        Assert.Equal(CompanyContactInformationType.Briverix, features.CompanyContactInformation);
    }

    /// <summary>
    /// Brand Start editions differ in the drivers they allow and in the contact they show. The
    /// CAB-only edition still shows the Briverix contact.
    /// </summary>
    [Theory]
    [InlineData("GODEX START", PrinterDriversType.GODEX, CompanyContactInformationType.Godex)]
    [InlineData("TRADEX START CAB ONLY", PrinterDriversType.CAB, CompanyContactInformationType.Briverix)]
    public void BrandStartEditionsHaveTheirDriversAndContact(string edition, PrinterDriversType drivers,
                                                             CompanyContactInformationType contact)
    {
        EasylabelFeatures features = FeaturesOf(edition);
        Assert.Equal(drivers, features.AvailablePrinterDrivers);
        Assert.Equal(contact, features.CompanyContactInformation);
    }

    [Fact]
    public void PlatinumDemoHasEverythingWithTheOverlayAndOneXmlPrinter()
    {
        EasylabelFeatures features = FeaturesOf("PLATINUM DEMO");
        int max = -1;
        Assert.True(features.AllowXML);
        Assert.True(features.RFIDTags);
        Assert.True(features.DemoTextOverlay);
        Assert.False(features.BarcodeSourceLimit);
        Assert.Equal(1, features.XMLPrinterCount);
        Assert.False(features.AllowNetPrintServer);
        Assert.Equal(0, features.NetPrintServerPrinterCount);
        Assert.False(features.ExecuteUnderTerminalServer);
        Assert.True(features.DemoModeUnderTerminalServer);
        // An unlimited count still writes 0 to max, replacing the -1.
        Assert.False(features.NumberofLabelsPrintedIsLimited(ref max));
        Assert.Equal(0, max);
        Assert.Equal(PrinterDriversType.ALLDRIVERS, features.AvailablePrinterDrivers);
        Assert.Equal(FieldSourceType.AllFieldSources, features.FieldSources);
        Assert.Equal(UserInterfaceLanguageType.AllLanguages, features.AvailableLanguages);
    }

    [Fact]
    public void DefaultLanguageFollowsTheLoadedLanguageFile()
    {
        EasylabelFeatures features = FeaturesOf("PLATINUM DEMO");
        Assert.Equal(UserInterfaceLanguageType.English, features.DefaultUserInterfaceLanguage);
        // The loaded language file is copied as german.uni into a fresh temporary folder so that
        // MessageStrings can load it under the German name. The same features object then reports
        // German, which shows the language is read at each access.
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(folder);
        File.Copy(StartUp.MSGStrings.LanguageFileName, folder + "german.uni");
        MessageStrings english = StartUp.MSGStrings;
        try
        {
            StartUp.MSGStrings = new MessageStrings("german", folder);
            Assert.Equal(UserInterfaceLanguageType.German, features.DefaultUserInterfaceLanguage);
        }
        finally
        {
            // The original strings are put back before the folder is deleted, so later tests keep
            // English.
            StartUp.MSGStrings = english;
            Directory.Delete(folder, true);
        }
    }

    static string AboutText(ProgramType edition, int xml, int netPrintServer)
    {
        // The about box must hold exactly one Label, whose text carries all the information;
        // Single throws otherwise.
        using (EasylabelAboutBox about = new EasylabelAboutBox(edition, null, "6.0.1", xml, netPrintServer))
        {
            return about.Controls.OfType<Label>().Single().Text;
        }
    }

    [Fact]
    public void AboutBoxShowsEditionVersionContactAndCounts()
    {
        StartUp.StartEasy();
        string text = AboutText(ProgramType.Gold, 3, 2);
        Assert.Contains("EASYLABEL Gold", text);
        Assert.Contains("Version 6.0.1", text);
        Assert.Contains("XML Monitor printers: 3", text);
        Assert.Contains("Net Print Server printers: 2", text);
        Assert.Contains("Briverix", text);

        // With zero XML and Net Print Server counts, the printer lines are left out entirely, so
        // no "printers" text remains.
        text = AboutText(ProgramType.GodexStart, 0, 0);
        Assert.Contains("Godex", text);
        Assert.DoesNotContain("printers", text);
    }

    static byte[] Pixels(Bitmap bitmap)
    {
        // Saving as BMP gives bytes that compare the rendered pixels, since Bitmap itself compares
        // by reference.
        using (MemoryStream stream = new MemoryStream())
        {
            bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
            return stream.ToArray();
        }
    }

    [Fact]
    public void SplashScreenDrawsTheEditionAndCounts()
    {
        StartUp.StartEasy();
        SplashScreen splash = new SplashScreen();
        // Each variant changes one input, the edition or the XML printer count, and must alter the
        // image. The last check rules out an image equal to a blank 400 by 200 bitmap.
        byte[] gold = Pixels(splash.GetSplashScreen(ProgramType.Gold, "6.0.1", 0, 0));
        Assert.NotEqual(gold, Pixels(splash.GetSplashScreen(ProgramType.Silver, "6.0.1", 0, 0)));
        Assert.NotEqual(gold, Pixels(splash.GetSplashScreen(ProgramType.Gold, "6.0.1", 4, 0)));
        Assert.NotEqual(Pixels(new Bitmap(400, 200)), gold);
    }
}
