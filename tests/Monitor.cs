using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Briverix.Easylabel.Initialize;
using Briverix.XML.Configuration;
using Briverix.XML.Monitor;

/// <summary>
/// A monitored folder holding label.dtd and a format file (fields NAME and PRICE), the monitor's
/// settings pointing at it, and the XML Monitor's window running on it; Dispose puts the user's
/// own settings back.
/// </summary>
public class Monitor : IDisposable
{
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "monitored-" + Guid.NewGuid().ToString("N"));
    public readonly string Format;
    public MonitorForm Form;
    private int logStart;

    public static readonly string Spool = Environment.GetEnvironmentVariable("LABEL_SPOOL");

    public Monitor(string[] printers, bool ignoreFieldErrors = true, bool portMonitored = false, int port = 9100, bool deleteFiles = true, int timeout = 300)
    {
        StartUp.StartEasy();
        SoftwareProtectionTests.WriteEdition("PLATINUM DEMO");
        Format = CreateFolder(Folder);
        Configure(Folder, printers, ignoreFieldErrors, portMonitored, port, deleteFiles, timeout);
        logStart = LogCount();
        Form = new MonitorForm();
        IntPtr handle = Form.Handle;
    }

    /// <summary>Creates the folder with label.dtd and the format file; returns the format's path.</summary>
    public static string CreateFolder(string folder)
    {
        Directory.CreateDirectory(folder);
        File.Copy(Path.Combine(Briverix.Easylabel.CSharpLibrary.EasylabelAppPath.AppPath(), "label.dtd"), Path.Combine(folder, "label.dtd"));
        string format = Path.Combine(folder, "shelf.lbl");
        File.WriteAllText(format, "NAME\nPRICE\n");
        return format;
    }

    public static void Configure(string folder, string[] printers, bool ignoreFieldErrors = true, bool portMonitored = false, int port = 9100, bool deleteFiles = true, int timeout = 300)
    {
        UserSettings.Keep();
        EasylabelXMLConfiguration config = new EasylabelXMLConfiguration(true);
        config.MonitoredPath = folder;
        config.Printers = printers;
        config.DeleteXMLFiles = deleteFiles;
        config.AreFieldErrorsIgnored = ignoreFieldErrors;
        config.IsPortMonitored = portMonitored;
        config.MonitoredPort = port;
        config.Timeout = timeout;
        config.Write();
    }

    public static EventLog Log
    {
        get { return new EventLog("EASYLABEL"); }
    }

    /// <summary>The number of entries in the monitor's event log, which exists from its first entry.</summary>
    public static int LogCount()
    {
        return EventLog.Exists("EASYLABEL") ? Log.Entries.Count : 0;
    }

    /// <summary>The event log entries written since the monitor started.</summary>
    public string[] NewLogEntries()
    {
        return (LogCount() == 0) ? new string[0] : Log.Entries.Cast<EventLogEntry>().Skip(logStart).Select(e => e.Message).ToArray();
    }

    /// <summary>Pumps the window's messages until the condition holds or the seconds pass.</summary>
    public static bool WaitFor(Func<bool> condition, int seconds = 10)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!condition() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
        return condition();
    }

    /// <summary>Writes an XML file into the monitored folder and waits until the monitor has taken it.</summary>
    public string Drop(string xml)
    {
        string file = Path.Combine(Folder, Guid.NewGuid().ToString("N") + ".xml");
        int entries = NewLogEntries().Length;
        File.WriteAllText(file, xml);
        WaitFor(() => !File.Exists(file) || NewLogEntries().Length > entries + 1);
        return file;
    }

    public static string[] Jobs(string printer)
    {
        string folder = Path.Combine(Spool, printer);
        return Directory.Exists(folder) ? Directory.GetFiles(folder, "job*.txt") : new string[0];
    }

    internal static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    public void Dispose()
    {
        Field<FileSystemWatcher>(Form, "easyXMLFileSystemWatcher").EnableRaisingEvents = false;
        Field<EasyXMLPortWatcher>(Form, "myPortWatcher").SetXMLPortWatcher(0, false, Folder, 300);
        Form.Dispose();
        UserSettings.Restore();
    }
}
