using System;
using System.Collections.Generic;
using System.IO;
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
        Button button = All(root).OfType<Button>().First(b => b.Text == text && b.Visible);
        button.PerformClick();
        Application.DoEvents();
    }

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
    public void WizardMovesThroughItsPagesAndFinishes()
    {
        Form form = new Form();
        Wizard wizard = new Wizard { Dock = DockStyle.Fill };
        WizardPage intro = new WizardPage(), middle = new WizardPage(), finish = new WizardPage { IsFinishPage = true };
        wizard.Controls.AddRange(new Control[] { intro, middle, finish });
        wizard.Pages.AddRange(new[] { intro, middle, finish });
        form.Controls.Add(wizard);
        List<string> raised = new List<string>();
        bool keep = true;
        middle.ShowFromNext += (s, e) => raised.Add("show middle");
        middle.Enter += (s, e) => raised.Add("enter middle");
        middle.CloseFromNext += (s, e) => { raised.Add("close middle"); if (keep) e.Page = middle; };
        finish.CloseFromNext += (s, e) => raised.Add("close finish");
        form.Show();

        Assert.True(intro.Visible);
        Assert.False(wizard.BackEnabled);
        Click(form, "&Next >");
        Assert.True(middle.Visible);
        Assert.Equal(new[] { "enter middle", "show middle" }, raised);
        Click(form, "&Next >");
        Assert.True(middle.Visible);
        Click(form, "< &Back");
        Assert.True(intro.Visible);
        Click(form, "&Next >");
        keep = false;
        Click(form, "&Next >");
        Assert.True(finish.Visible);
        Click(form, "&Finish");
        Assert.Equal("close finish", raised.Last());
        Assert.False(form.Visible);
    }

    [Fact]
    public void TheFormsLoadTheirResources()
    {
        StartUp.StartEasy();
        using (Monitor monitor = new Monitor(new[] { "LABEL1" }))
        using (AboutForm about = new AboutForm())
        using (EasylabelXMLMonitorSetup setup = new EasylabelXMLMonitorSetup(new EasylabelFeatures(false)))
        {
            Assert.NotNull(monitor.Form.Icon);
            Assert.NotNull(about.Icon);
            Assert.NotNull(setup.Icon);
        }
    }
}
