/*
 * Tests the XML Monitor end to end through its real WinForms controls, which `Monitor.Field` looks
 * up by field name. The tests cover the configuration wizard, the properties window, printing of
 * files dropped in the watched folder and of data sent to the TCP port, recovery from a watcher
 * error, the Event Viewer item, Exit, single-instance start-up and a port timeout of zero. Jobs
 * are judged by the change in `Monitor.Jobs` counts for a printer, so jobs left in the spool by
 * earlier tests do not matter. The tests that start the program as a separate process read the
 * registry settings, so they put those settings back with `UserSettings.Restore` in `finally`.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Briverix.XML.Configuration;
using Briverix.XML.Gui.Wizard;
using Briverix.XML.MonitorSetup;
using Xunit;

public class MonitorTests
{
    /// <summary>
    /// Clicks the wizard's Next button and returns what `Dialogs.CloseWhile` collected while the
    /// click ran. Callers compare the result with the validation message expected for the current
    /// page, or ignore it when the page should pass.
    /// </summary>
    static List<string> Next(Form setup)
    {
        return Dialogs.CloseWhile(() => WizardTests.Click(setup, "&Next >"));
    }

    [Fact]
    public void ConfigureWizardChecksAndWritesTheSettings()
    {
        using (Monitor monitor = new Monitor(new[] { "LABEL1" }))
        {
            // A unique folder name that does not exist yet, so the wizard must first report "Path
            // Not Found" before the folder is created.
            string newFolder = Path.Combine(Path.GetTempPath(), "configured-" + Guid.NewGuid().ToString("N"));
            // Opens the properties window, which holds the Configure button.
            Monitor.Field<MenuItem>(monitor.Form, "propertiesMenuItem").PerformClick();
            WizardTests.Click(monitor.Form, "Configure");
            // `Single` throws if the Configure click opened no setup wizard, or more than one.
            EasylabelXMLMonitorSetup setup = Application.OpenForms.OfType<EasylabelXMLMonitorSetup>().Single();
            Next(setup);

            ListBox printers = Monitor.Field<ListBox>(setup, "printerNameListBox");
            // The list holds both LABEL1 and LABEL2, although the monitor was built with LABEL1
            // only. Selecting index 1 while LABEL1 stays selected makes two printers, which the
            // wizard refuses.
            Assert.Equal(new[] { "LABEL1", "LABEL2" }, printers.Items.Cast<string>().ToArray());
            printers.SetSelected(1, true);
            Assert.Equal(new[] { "Too Many Printers Selected" }, Next(setup));
            // A refused Next leaves the printers page on screen.
            Assert.True(Monitor.Field<WizardPage>(setup, "printersPage").Visible);
            printers.SetSelected(0, false);
            Next(setup);

            TextBox path = Monitor.Field<TextBox>(setup, "monitoredPathTextBox");
            TextBox port = Monitor.Field<TextBox>(setup, "portTextBox");
            TextBox timeout = Monitor.Field<TextBox>(setup, "portTimeoutTextBox");
            path.Text = newFolder;
            Assert.Equal(new[] { "Path Not Found" }, Next(setup));
            Directory.CreateDirectory(newFolder);
            // 70000 is above 65535, the largest TCP port, so it is refused. 9101 is then accepted.
            port.Text = "70000";
            Assert.Equal(new[] { "Incorrect Port Number" }, Next(setup));
            port.Text = "9101";
            // The wizard refuses a timeout of 0, even though
            // `TheStartedProgramPrintsPortDataWithATimeoutOfZero` writes 0 directly through
            // `Monitor.Configure`.
            timeout.Text = "0";
            Assert.Equal(new[] { "Incorrect Port Timeout" }, Next(setup));
            timeout.Text = "450";
            Next(setup);
            Assert.True(Monitor.Field<WizardPage>(setup, "summaryPage").Visible);
            // The summary lists only LABEL2, because LABEL1 was deselected on the printers page.
            Assert.Equal(new[] { "LABEL2" }, Monitor.Field<ListBox>(setup, "summaryPrintersListBox").Items.Cast<string>().ToArray());
            // There is one page after the summary. Back from it must return to the summary before
            // Next and Finish are clicked.
            Next(setup);
            WizardTests.Click(setup, "< &Back");
            Assert.True(Monitor.Field<WizardPage>(setup, "summaryPage").Visible);
            Next(setup);
            WizardTests.Click(setup, "&Finish");

            // A fresh configuration object reads back the values that Finish stored.
            EasylabelXMLConfiguration config = new EasylabelXMLConfiguration();
            Assert.Equal(newFolder, config.MonitoredPath);
            Assert.Equal(9101, config.MonitoredPort);
            Assert.Equal(450, config.Timeout);
            Assert.Equal(new[] { "LABEL2" }, config.Printers);
            // Finish also placed `label.dtd` in the newly chosen folder.
            Assert.True(File.Exists(Path.Combine(newFolder, "label.dtd")));
            // The open main window shows the new settings without being reopened.
            Assert.Equal("Monitored Path: " + newFolder, Monitor.Field<Label>(monitor.Form, "monitoredPathLabel").Text);
            Assert.Equal("Timeout: 450", Monitor.Field<Label>(monitor.Form, "timeoutLabel").Text);
            Assert.Equal(new[] { "LABEL2" }, Monitor.Field<ListBox>(monitor.Form, "printersListBox").Items.Cast<string>().ToArray());
        }
    }
}

public class MonitorJobTests
{
    /// <summary>
    /// Job template: `{0}` takes the format name and `{1}` the printer name. It holds one label
    /// with NAME = Apple and a quantity of 1.
    /// </summary>
    const string Label = "<?xml version=\"1.0\"?>\n<labels _FORMAT=\"{0}\" _QUANTITY=\"1\" _PRINTERNAME=\"{1}\">\n" +
        "<label><variable name=\"NAME\">Apple</variable></label>\n</labels>\n";

    [Fact]
    public void PropertiesWindowShowsTheSettings()
    {
        // With `ignoreFieldErrors` false, the window must show the box unchecked. The other values
        // checked below are the monitor's defaults: no port, timeout 300, delete files on.
        using (Monitor monitor = new Monitor(new[] { "LABEL1", "LABEL2" }, ignoreFieldErrors: false))
        {
            Monitor.Field<MenuItem>(monitor.Form, "propertiesMenuItem").PerformClick();
            Assert.True(monitor.Form.Visible);
            Assert.Equal("Monitored Path: " + monitor.Folder, Monitor.Field<Label>(monitor.Form, "monitoredPathLabel").Text);
            Assert.Equal("Monitored Port: None", Monitor.Field<Label>(monitor.Form, "monitoredPortLabel").Text);
            Assert.Equal("Timeout: 300", Monitor.Field<Label>(monitor.Form, "timeoutLabel").Text);
            Assert.Equal(2, Monitor.Field<ListBox>(monitor.Form, "printersListBox").Items.Count);
            Assert.True(Monitor.Field<CheckBox>(monitor.Form, "deleteXMLFilesCheckBox").Checked);
            Assert.False(Monitor.Field<CheckBox>(monitor.Form, "ignoreFieldNameErrorsCheckbox").Checked);

            Monitor.Field<MenuItem>(monitor.Form, "aboutMenuItem").PerformClick();
            // `Single` proves that the About item opened exactly one About form. The form is
            // closed so it does not outlive the test.
            System.Windows.Forms.Form about = System.Windows.Forms.Application.OpenForms.OfType<Briverix.XML.Monitor.AboutForm>().Single();
            about.Close();
        }
    }

    [Fact]
    public void OnlyTheDesignatedPrintersPrintAndKeptFilesStay()
    {
        // Printers are given in the order LABEL2, LABEL1, and dropped files are kept rather than
        // deleted.
        using (Monitor monitor = new Monitor(new[] { "LABEL2", "LABEL1" }, deleteFiles: false))
        {
            // Counts are taken first because the spool may already hold jobs from other tests.
            int label1 = Monitor.Jobs("LABEL1").Length, label2 = Monitor.Jobs("LABEL2").Length;
            string file = monitor.Drop(string.Format(Label, monitor.Format, "LABEL1"));
            // A job for LABEL1 is only logged as "not found". The check of LABEL1's count at the
            // end shows it was never printed.
            Assert.True(Monitor.WaitFor(() => monitor.NewLogEntries().Any(m => m.StartsWith("The selected printer: LABEL1 was not found"))));
            Assert.True(File.Exists(file));
            // A lower-case "label2" still prints on LABEL2, so the printer name is matched without
            // regard to case.
            monitor.Drop(string.Format(Label, monitor.Format, "label2"));
            Assert.True(Monitor.WaitFor(() => Monitor.Jobs("LABEL2").Length == label2 + 1));
            // Reading the kept file to print it does not queue it again.
            Assert.False(Monitor.WaitFor(() => Monitor.Jobs("LABEL2").Length > label2 + 1, 2));
            Assert.Equal(label1, Monitor.Jobs("LABEL1").Length);
        }
    }

    [Fact]
    public void DataSentToThePortIsPrinted()
    {
        // `Random.Next` excludes its upper bound, so the port falls in 20000–29999. This range
        // does not overlap the one used by the started-program test.
        int port = new Random().Next(20000, 30000);
        using (Monitor monitor = new Monitor(new[] { "LABEL1" }, portMonitored: true, port: port))
        {
            int before = Monitor.Jobs("LABEL1").Length;
            // Temporary files are counted before the job, so the check at the end shows that
            // receiving over the port leaves no tmp file behind.
            int temporaryFiles = Directory.GetFiles(Path.GetTempPath(), "tmp*.tmp").Length;
            string endPoint;
            // A client that leaves before its welcome does not stop the listener.
            System.Net.Sockets.TcpClient gone = new System.Net.Sockets.TcpClient("127.0.0.1", port);
            // A linger time of zero makes `Close` reset the connection at once instead of closing
            // it gracefully.
            gone.Client.LingerState = new System.Net.Sockets.LingerOption(true, 0);
            gone.Close();
            // A 5000 ms receive timeout makes `ReadLine` fail instead of hanging if the service
            // stops replying.
            using (System.Net.Sockets.TcpClient client = new System.Net.Sockets.TcpClient("127.0.0.1", port) { ReceiveTimeout = 5000 })
            {
                // This is the same endpoint text that the listener writes into its disconnect log
                // entry.
                endPoint = client.Client.LocalEndPoint.ToString();
                StreamReader replies = new StreamReader(client.GetStream());
                Assert.StartsWith("Connected to EASYLABEL XML service", replies.ReadLine());
                byte[] data = System.Text.Encoding.ASCII.GetBytes(string.Format(Label, monitor.Format, "LABEL1"));
                client.GetStream().Write(data, 0, data.Length);
                // Replies before "Receiving file." are skipped. The client is disposed only after
                // the service confirms it is receiving.
                while (!replies.ReadLine().StartsWith("Receiving file."))
                {
                }
            }
            Assert.True(Monitor.WaitFor(() => Monitor.Jobs("LABEL1").Length == before + 1));
            // The client was disposed above, so the listener must have logged the disconnect of
            // that exact endpoint.
            Assert.True(Monitor.WaitFor(() => monitor.NewLogEntries().Contains("XML Port Listener: Client " + endPoint + " disconnected")));
            Assert.Equal(temporaryFiles, Directory.GetFiles(Path.GetTempPath(), "tmp*.tmp").Length);
        }
    }

    [Fact]
    public void AWatcherErrorWaitsForTheFolderWithoutBlockingTheWindow()
    {
        using (Monitor monitor = new Monitor(new[] { "LABEL1" }))
        {
            int before = Monitor.Jobs("LABEL1").Length;
            string away = monitor.Folder + "-away";
            // The watched folder now no longer exists.
            Directory.Move(monitor.Folder, away);
            // The watcher's Error, as when a network share goes offline.
            typeof(FileSystemWatcher).GetMethod("OnError", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(Monitor.Field<FileSystemWatcher>(monitor.Form, "easyXMLFileSystemWatcher"), new object[] { new ErrorEventArgs(new IOException()) });
            // The folder comes back only after 3 s, so the watcher has to wait for it rather than
            // fail.
            new Thread(() => { Thread.Sleep(3000); Directory.Move(away, monitor.Folder); }).Start();
            DateTime start = DateTime.Now;
            System.Windows.Forms.Application.DoEvents();
            // The pending messages are handled in under a second, which shows the wait for the
            // folder does not hold up the window's message loop.
            Assert.True(DateTime.Now - start < TimeSpan.FromSeconds(1));
            // `WaitFor` polls until the watcher has been re-enabled.
            Assert.True(Monitor.WaitFor(() => Monitor.Field<FileSystemWatcher>(monitor.Form, "easyXMLFileSystemWatcher").EnableRaisingEvents));
            // A file dropped after recovery must still be printed, which shows the restarted
            // watcher raises events again.
            monitor.Drop(string.Format(Label, monitor.Format, "LABEL1"));
            Assert.True(Monitor.WaitFor(() => Monitor.Jobs("LABEL1").Length == before + 1));
        }
    }

    [Fact]
    public void ShowEventViewerStartsTheEventViewer()
    {
        // Builds a fake `eventvwr.msc` shell script in a temporary folder and puts that folder
        // first on PATH. If the menu item runs it, the script creates a file named `started`.
        string bin = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(bin);
        string viewer = Path.Combine(bin, "eventvwr.msc");
        File.WriteAllText(viewer, "#!/bin/sh\ntouch \"" + bin + "/started\"\n");
        // The script must be executable for the process start to succeed. `chmod` and the ':' PATH
        // separator assume a Unix-like system.
        Process.Start("chmod", "+x \"" + viewer + "\"").WaitForExit();
        string path = Environment.GetEnvironmentVariable("PATH");
        Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
        try
        {
            using (Monitor monitor = new Monitor(new[] { "LABEL1" }))
            {
                Monitor.Field<MenuItem>(monitor.Form, "propertiesMenuItem").PerformClick();
                WizardTests.Click(monitor.Form, "Show Event Viewer");
                Assert.True(Monitor.WaitFor(() => File.Exists(Path.Combine(bin, "started"))));
            }
        }
        finally
        {
            // PATH is restored even when the test fails, so later process starts find the real
            // programs.
            Environment.SetEnvironmentVariable("PATH", path);
        }
    }

    [Fact]
    public void ExitEndsTheMonitor()
    {
        using (Monitor monitor = new Monitor(new[] { "LABEL1" }))
        {
            // `Application.Run` blocks until the form closes, so a timer clicks Exit from inside
            // that message loop after 200 ms. `Stop` comes first so the click happens only once.
            System.Windows.Forms.Timer exit = new System.Windows.Forms.Timer { Interval = 200 };
            exit.Tick += (s, e) => { exit.Stop(); Monitor.Field<MenuItem>(monitor.Form, "exitMenuItem").PerformClick(); };
            exit.Start();
            System.Windows.Forms.Application.Run(monitor.Form);
            // Exit disposed the form, and that is what let `Application.Run` return.
            Assert.True(monitor.Form.IsDisposed);
        }
    }

    [Fact]
    public void ASecondStartExitsAtOnce()
    {
        Monitor.Configure(Path.GetTempPath(), new[] { "LABEL1" });
        using (Process first = StartTheProgram())
        {
            try
            {
                // Gives the first instance 3 s to start. If it has already exited, its standard
                // error becomes the failure message.
                Thread.Sleep(3000);
                Assert.False(first.HasExited, first.HasExited ? first.StandardError.ReadToEnd() : "");
                using (Process second = StartTheProgram())
                {
                    // The second start must end within 5 s with exit code 0, while the first keeps
                    // running.
                    Assert.True(second.WaitForExit(5000));
                    Assert.Equal(0, second.ExitCode);
                }
                Assert.False(first.HasExited);
            }
            finally
            {
                // Kills only a process that is still running, then restores the user's settings
                // for later tests.
                if (!first.HasExited)
                    first.Kill();
                UserSettings.Restore();
            }
        }
    }

    [Fact]
    public void TheStartedProgramPrintsPortDataWithATimeoutOfZero()
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        // `CreateFolder` returns the format name that the job refers to.
        string format = Monitor.CreateFolder(folder);
        // The port is drawn from 30000–39999, apart from `DataSentToThePortIsPrinted`'s range, and
        // the job count is taken before the program starts.
        int port = new Random().Next(30000, 40000), before = Monitor.Jobs("LABEL1").Length;
        Monitor.Configure(folder, new[] { "LABEL1" }, portMonitored: true, port: port, timeout: 0);
        using (Process monitor = StartTheProgram())
        {
            try
            {
                // Allows time for the started program to open its port listener.
                Thread.Sleep(3000);
                // The client leaves as soon as it has sent the file, without waiting for a reply.
                using (System.Net.Sockets.TcpClient client = new System.Net.Sockets.TcpClient("127.0.0.1", port))
                {
                    byte[] data = System.Text.Encoding.ASCII.GetBytes(string.Format(Label, format, "LABEL1"));
                    client.GetStream().Write(data, 0, data.Length);
                }
                // With a timeout of 0 the data is still printed, and the program must survive the
                // client leaving early.
                Assert.True(Monitor.WaitFor(() => Monitor.Jobs("LABEL1").Length == before + 1));
                Assert.False(monitor.HasExited);
            }
            finally
            {
                if (!monitor.HasExited)
                    monitor.Kill();
                UserSettings.Restore();
            }
        }
    }

    /// <summary>Starts the XML Monitor as its own process, on the settings written last.</summary>
    static Process StartTheProgram()
    {
        // Mono writes the registry to disk later; the started program reads it from there.
        Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Briverix\\XML Monitor").Flush();
        // Runs the launcher found beside `Monitor.Spool`, passing the program's executable path as
        // one quoted argument. Standard error is redirected so `ASecondStartExitsAtOnce` can
        // report why a start failed.
        string launcher = Path.Combine(Path.GetDirectoryName(Monitor.Spool), "EASYLABEL XML Monitor");
        string program = Path.Combine(Briverix.Easylabel.CSharpLibrary.EasylabelAppPath.AppPath(), "EASYLABEL XML Monitor.exe");
        return Process.Start(new ProcessStartInfo(launcher, "\"" + program + "\"") { UseShellExecute = false, RedirectStandardError = true });
    }
}
