/*
 * Tests how the edition is chosen. Without a key, it comes from the `ProgramType` setting in the
 * all-users edition file. With a key, it comes from the key code, and the reseller form lets the
 * user pick an edition. Each test that changes the edition file calls `UserSettings.Keep` first,
 * through `WriteEdition` or directly, and calls `Restore` in `finally`, so the machine's own file
 * comes back.
 */
using System.IO;
using System.Windows.Forms;
using Briverix.Easylabel.CSharpLibrary;
using Briverix.Easylabel.Initialize;
using Briverix.Easylabel.SoftwareProtection;
using Xunit;

public class SoftwareProtectionTests
{
    /// <summary>
    /// The edition file the protection code reads. `UserSettings` uses this path to save and
    /// restore it.
    /// </summary>
    public static readonly string EditionFile =
        Path.Combine(MachineFolders.AllUsersApplicationData(), "BriverixEasylabel.dll.config");

    internal static void WriteEdition(string value)
    {
        // Keeps the file's current content before overwriting it. Later calls to `Keep` do nothing
        // until `Restore` runs.
        UserSettings.Keep();
        File.WriteAllText(EditionFile,
            "<configuration><appSettings><add key=\"ProgramType\" value=\"" + value + "\"/></appSettings></configuration>");
    }

    /// <summary>
    /// Only the listed START names and PLATINUM DEMO choose their own edition. GOLD, PLATINUM and
    /// unknown text all give the Platinum Demo.
    /// </summary>
    [Theory]
    [InlineData("PLATINUM DEMO", ProgramType.PlatinumDemo)]
    [InlineData("BRIVERIX START", ProgramType.BriverixStart)]
    [InlineData("GODEX START", ProgramType.GodexStart)]
    [InlineData("TRADEX START", ProgramType.TradexStart)]
    [InlineData("TRADEX START CAB ONLY", ProgramType.TradexStartApolloOnly)]
    [InlineData("TRADEX START DATAMAX ONLY", ProgramType.TradexStartFargoOnly)]
    [InlineData("TRADEX START TSC ONLY", ProgramType.TradexStartTSCOnly)]
    [InlineData("MICROPLEX START", ProgramType.MicroplexStart)]
    [InlineData("GOLD", ProgramType.PlatinumDemo)]
    [InlineData("PLATINUM", ProgramType.PlatinumDemo)]
    [InlineData("SOMETHING ELSE", ProgramType.PlatinumDemo)]
    public void EditionFileChoosesTheEditionWithoutAKey(string value, ProgramType expected)
    {
        StartUp.StartEasy();
        WriteEdition(value);
        try
        {
            // Switching to multi-user is allowed: the refused network licence keeps the edition.
            EasylabelSoftwareProtection protection = new EasylabelSoftwareProtection(true, null, false);
            Assert.Equal(expected, protection.TheProgramType);
            Assert.Equal(ProtectionLocationType.Local, protection.TheProtectionLocationType);
            // Without a key, no printers are licensed and no protection device is found.
            Assert.Equal(0, protection.PrinterCount);
            Assert.False(protection.CheckForValidSoftwareProtectionDevice());
        }
        finally
        {
            UserSettings.Restore();
        }
    }

    [Fact]
    public void MissingEditionFileIsReportedAndRunsTheDemo()
    {
        StartUp.StartEasy();
        UserSettings.Keep();
        // Deletes the edition file after saving it, so construction must report the missing file
        // in at least one dialog. `CloseWhile` closes that dialog and returns what it collected.
        File.Delete(EditionFile);
        try
        {
            EasylabelSoftwareProtection protection = null;
            var shown = Dialogs.CloseWhile(() => protection = new EasylabelSoftwareProtection(false));
            Assert.NotEmpty(shown);
            Assert.Equal(ProgramType.PlatinumDemo, protection.TheProgramType);
        }
        finally
        {
            UserSettings.Restore();
        }
    }

    /// <summary>
    /// Codes 0–9 each name an edition. Code 8 and the unlisted code 12 both give the Platinum Demo.
    /// </summary>
    [Theory]
    [InlineData(0, ProgramType.BriverixSuper, "Briverix Super Key")]
    [InlineData(1, ProgramType.Reseller, "Reseller Key")]
    [InlineData(2, ProgramType.PrintOnly, "Print Only Key")]
    [InlineData(3, ProgramType.TerminalServer, "Terminal Server Key")]
    [InlineData(4, ProgramType.Silver, "Silver Key")]
    [InlineData(5, ProgramType.Gold, "Gold Key")]
    [InlineData(6, ProgramType.Platinum, "Platinum Key")]
    [InlineData(7, ProgramType.MultiUser, "Multi-User Key")]
    [InlineData(8, ProgramType.PlatinumDemo, "Platinum Demo")]
    [InlineData(9, ProgramType.NetPrintServer, "Net Print Server Key")]
    [InlineData(12, ProgramType.PlatinumDemo, "Platinum Demo")]
    public void KeyCodesMapToEditions(int code, ProgramType expected, string name)
    {
        StartUp.StartEasy();
        BriverixWibukeyDataConverter converter = new BriverixWibukeyDataConverter(code);
        Assert.Equal(expected, converter.ProgramType);
        Assert.Equal(name, converter.ToString());
    }

    [Fact]
    public void ResellerKeyHidesTheStartEditionsAndFallsBackToPlatinum()
    {
        StartUp.StartEasy();
        // A Reseller key with GodexStart as the current edition. Every START edition except
        // Briverix Start, and Net Print Server, must be disabled or hidden. Platinum is
        // preselected, but `SelectedType` keeps GodexStart until OK takes the checked button.
        using (ResellerForm form = new ResellerForm(ProgramType.Reseller, ProgramType.GodexStart))
        {
            form.Show();
            foreach (string hidden in new[] { "godexStartRadioButton", "tradexStartRadioButton",
                "tradexStartApolloOnlyRadioButton", "tradexStartFargoOnlyRadioButton",
                "tradexStartTSCOnlyRadioButton", "microplexStartRadioButton", "netPrintServerRadioButton" })
            {
                RadioButton button = Monitor.Field<RadioButton>(form, hidden);
                Assert.False(button.Enabled || button.Visible, hidden);
            }
            Assert.True(Monitor.Field<RadioButton>(form, "briverixStartRadioButton").Visible);
            Assert.True(Monitor.Field<RadioButton>(form, "platinumRadioButton").Checked);
            Assert.Equal(ProgramType.GodexStart, form.SelectedType);
            Monitor.Field<Button>(form, "okButton").PerformClick();
            Assert.Equal(ProgramType.Platinum, form.SelectedType);
        }
    }

    [Fact]
    public void SuperKeyOffersEveryEditionAndOkTakesTheChoice()
    {
        StartUp.StartEasy();
        // A Super key keeps every edition available, preselects the current GodexStart, and
        // returns whatever is checked when OK is clicked.
        using (ResellerForm form = new ResellerForm(ProgramType.BriverixSuper, ProgramType.GodexStart))
        {
            form.Show();
            Assert.Equal("Select Edition", form.Text);
            Assert.True(Monitor.Field<RadioButton>(form, "godexStartRadioButton").Checked);
            Monitor.Field<RadioButton>(form, "silverRadioButton").Checked = true;
            Monitor.Field<Button>(form, "okButton").PerformClick();
            Assert.Equal(ProgramType.Silver, form.SelectedType);
        }
    }
}
