using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WibukeyCPL;
using Xunit;

public class LauncherTests
{
    [Fact]
    public void LauncherShowsTranslatedCaptionsAndTheProgramIcon()
    {
        using (LauncherForm launcher = new LauncherForm())
        {
            Assert.Equal("Software Key Settings", launcher.Text);
            Assert.Equal(new[] { "Create Remote Context File", "Display Key Settings" },
                WizardTests.All(launcher).OfType<Button>().Select(b => b.Text).OrderBy(t => t).ToArray());
            Assert.NotSame(new Form().Icon, launcher.Icon);
        }
    }

    /// <summary>Runs the launcher, clicks the button and returns what the control panel stand-ins reported.</summary>
    static string Run(string button)
    {
        string report = Path.GetTempFileName();
        Environment.SetEnvironmentVariable("WIBUKEY_CPL_LOG", report);
        try
        {
            LauncherForm launcher = new LauncherForm();
            Timer click = new Timer { Interval = 200 };
            // The timer stops itself before clicking, so the button is pressed once from inside
            // the message loop that Application.Run starts. Run continues only when the launcher
            // closes.
            click.Tick += (s, e) => { click.Stop(); launcher.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick(); };
            click.Start();
            Application.Run(launcher);
            // The report can arrive after the launcher has closed, so the file is polled until it
            // is no longer empty.
            Monitor.WaitFor(() => File.ReadAllText(report) != "");
            return File.ReadAllText(report);
        }
        finally
        {
            Environment.SetEnvironmentVariable("WIBUKEY_CPL_LOG", null);
        }
    }

    [Fact]
    public void DisplayKeySettingsStartsTheControlPanelForTheSystemAndExits()
    {
        // The applet name ends in 64 or 32 depending on the operating system's bitness.
        Assert.StartsWith("WibuKey control panel applet wibuke" + (Environment.Is64BitOperatingSystem ? "64" : "32") + ".cpl started",
            Run("Display Key Settings"));
    }

    [Fact]
    public void CreateRemoteContextFileOpensPageFourAndExits()
    {
        Assert.Equal("WibuKey control panel: pages 0x00000004, start page 4\n", Run("Create Remote Context File"));
    }
}
