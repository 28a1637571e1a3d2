/*
 * Gives the other tests `Click`, which presses a visible button found anywhere in a form's control
 * tree, and `All`, which walks that tree depth first. It also checks that the monitor window, the
 * About form and the setup wizard load their icons and images instead of keeping the defaults.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Briverix.Easylabel.Features;
using Briverix.Easylabel.Initialize;
using Briverix.XML.Gui.Wizard;
using Briverix.XML.Monitor;
using Briverix.XML.MonitorSetup;
using Xunit;

public class WizardTests
{
    /// <summary>Clicks the visible button with this text somewhere on the form.</summary>
    internal static void Click(Control root, string text)
    {
        // Hidden buttons with the same text are skipped. `First` throws if no visible button
        // matches.
        Button button = All(root).OfType<Button>().First(b => b.Text == text && b.Visible);
        button.PerformClick();
        // Handles the messages the click queued before the caller inspects the form.
        Application.DoEvents();
    }

    /// <summary>
    /// Yields each control before its children, recursing to any depth.
    /// </summary>
    internal static IEnumerable<Control> All(Control root)
    {
        foreach (Control child in root.Controls)
        {
            yield return child;
            foreach (Control grandChild in All(child))
                yield return grandChild;
        }
    }

    [Fact]
    public void TheFormsLoadTheirResources()
    {
        StartUp.StartEasy();
        // A plain form's icon is the default that the loaded forms must not share.
        Icon defaultIcon = new Form().Icon;
        using (Monitor monitor = new Monitor(new[] { "LABEL1" }))
        using (AboutForm about = new AboutForm())
        using (EasylabelXMLMonitorSetup setup = new EasylabelXMLMonitorSetup(new EasylabelFeatures(false)))
        {
            Assert.NotNull(Monitor.Field<NotifyIcon>(monitor.Form, "myNotifyIcon").Icon);
            Assert.All(new Form[] { monitor.Form, about, setup }, form => Assert.NotSame(defaultIcon, form.Icon));
            Assert.All(new[] { "header1", "header2", "printerPageHeader" }, name => Assert.NotNull(Monitor.Field<Header>(setup, name).Image));
            Assert.All(new[] { "infoContainer1", "infoPage1" }, name => Assert.NotNull(Monitor.Field<InfoContainer>(setup, name).Image));
        }
    }
}
