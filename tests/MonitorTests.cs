using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Briverix.XML.Configuration;
using Briverix.XML.Gui.Wizard;
using Briverix.XML.MonitorSetup;
using Xunit;

public class MonitorTests
{
    static T Control<T>(object form, string name)
    {
        return (T)Monitor.Field(form, name);
    }

    static List<string> Next(Form setup)
    {
        return Dialogs.CloseWhile(() => WizardTests.Click(setup, "&Next >"));
    }

    [Fact]
    public void ConfigureWizardChecksAndWritesTheSettings()
    {
        using (Monitor monitor = new Monitor(new[] { "LABEL1" }))
        {
            string newFolder = Path.Combine(Path.GetTempPath(), "configured-" + Guid.NewGuid().ToString("N"));
            Control<MenuItem>(monitor.Form, "propertiesMenuItem").PerformClick();
            WizardTests.Click(monitor.Form, "Configure");
            EasylabelXMLMonitorSetup setup = Application.OpenForms.OfType<EasylabelXMLMonitorSetup>().Single();
            Next(setup);

            ListBox printers = Control<ListBox>(setup, "printerNameListBox");
            Assert.Equal(new[] { "LABEL1", "LABEL2" }, printers.Items.Cast<string>().ToArray());
            printers.SetSelected(1, true);
            Assert.Equal(new[] { "Too Many Printers Selected" }, Next(setup));
            Assert.True(Control<WizardPage>(setup, "printersPage").Visible);
            printers.SetSelected(0, false);
            Next(setup);

            TextBox path = Control<TextBox>(setup, "monitoredPathTextBox");
            TextBox port = Control<TextBox>(setup, "portTextBox");
            TextBox timeout = Control<TextBox>(setup, "portTimeoutTextBox");
            path.Text = newFolder;
            Assert.Equal(new[] { "Path Not Found" }, Next(setup));
            Directory.CreateDirectory(newFolder);
            port.Text = "70000";
            Assert.Equal(new[] { "Incorrect Port Number" }, Next(setup));
            port.Text = "9101";
            timeout.Text = "0";
            Assert.Equal(new[] { "Incorrect Port Timeout" }, Next(setup));
            timeout.Text = "450";
            Next(setup);
            Assert.True(Control<WizardPage>(setup, "summaryPage").Visible);
            Assert.Equal(new[] { "LABEL2" }, Control<ListBox>(setup, "summaryPrintersListBox").Items.Cast<string>().ToArray());
            Next(setup);
            WizardTests.Click(setup, "< &Back");
            Assert.True(Control<WizardPage>(setup, "summaryPage").Visible);
            Next(setup);
            WizardTests.Click(setup, "&Finish");

            EasylabelXMLConfiguration config = new EasylabelXMLConfiguration();
            Assert.Equal(newFolder, config.MonitoredPath);
            Assert.Equal(9101, config.MonitoredPort);
            Assert.Equal(450, config.Timeout);
            Assert.Equal(new[] { "LABEL2" }, config.Printers);
            Assert.True(File.Exists(Path.Combine(newFolder, "label.dtd")));
            Assert.Equal("Monitored Path: " + newFolder, Control<Label>(monitor.Form, "monitoredPathLabel").Text);
            Assert.Equal("Timeout: 450", Control<Label>(monitor.Form, "timeoutLabel").Text);
            Assert.Equal(new[] { "LABEL2" }, Control<ListBox>(monitor.Form, "printersListBox").Items.Cast<string>().ToArray());
        }
    }
}
