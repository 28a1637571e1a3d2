/*
 * Runs the XML monitor as a tray application. A file-system watcher queues the path of each new or
 * rewritten *.xml file, and a 250 ms timer prints what each file describes through the EASYLABEL
 * batch control. The timer handler retries files still held open, extracts each ready file's
 * formats and hands them to PrintFormat. PrintFormat merges label values with file defaults,
 * checks the printer against the configured list, creates the job and logs any error code. The
 * form shows the configuration, opens the setup window and reloads settings afterwards, and hides
 * instead of closing.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.IO;
using System.Timers;
using Briverix.Easylabel.Language;
using Briverix.Easylabel.Initialize;
using Briverix.Easylabel.Features;
using Briverix.Easylabel.CSharpLibrary;
using Briverix.XML.Configuration;
using Briverix.XML.MonitorSetup;

using ELABELOCXLib;
using ELABELINFOLib;
namespace Briverix.XML.Monitor
{
	public class MonitorForm : System.Windows.Forms.Form
	{
		private const int WM_QUERYENDSESSION = 17;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.NotifyIcon myNotifyIcon;
		private System.Windows.Forms.ContextMenu myContextMenu;
		private System.Windows.Forms.Button configureButton;
		private System.Windows.Forms.MenuItem propertiesMenuItem;
		private System.Windows.Forms.MenuItem aboutMenuItem;
		private System.Windows.Forms.MenuItem exitMenuItem;
		private System.Windows.Forms.CheckBox deleteXMLFilesCheckBox;
		private System.Windows.Forms.Label monitoredPathLabel;
		private System.Windows.Forms.Label monitoredPortLabel;
		private System.Windows.Forms.Label timeoutLabel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox printersListBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ContextMenu propertiesContextMenu;
		private System.Windows.Forms.MenuItem aboutMenuItem1;
		private System.Windows.Forms.MenuItem exitMenuItem1;
		private System.IO.FileSystemWatcher easyXMLFileSystemWatcher;
		private System.Diagnostics.EventLog eventLog1;
		private System.Timers.Timer easyLaunchTimer;
		/// <summary>
		/// Holds pending XML paths with no two equal ignoring case. It is used only on the form's
		/// thread, because the watcher and the timer both marshal their events through this form.
		/// </summary>
		private ArrayList myFiles = new ArrayList();
		private EasylabelXMLConfiguration myConfig = new EasylabelXMLConfiguration(true);
		/// <summary>
		/// Set by WndProc on session end and by the Exit menu; OnClosing lets a close go through
		/// only while this is true.
		/// </summary>
		private bool endSessionPending = false;
		private EasyXMLPortWatcher myPortWatcher;
		private System.Windows.Forms.Button showEventViewerButton;
		/// <summary>
		/// Cleared once in the constructor if the DTD file is missing and never set again. While it
		/// is false, watcher events queue nothing, so no file is printed for the rest of the run.
		/// </summary>
		private bool xmlDTDFileExists = true;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox ignoreFieldNameErrorsCheckbox;
		
		private EasylabelFeatures myFeatures;
		/// <summary>
		/// A single batch control is created once and used for every print job; PrintFormat sets
		/// its properties anew for each format.
		/// </summary>
		private ELabelBatchClass axELabelBatch1;
		private ELabelInfoClass axELabelInfoControl;
	

		
		public MonitorForm()
		{
			//
			// Required for Windows Form Designer support
			//
			
			
			InitializeComponent();
			myFeatures = new EasylabelFeatures(false);
			// Both controls are created once here. The extractor and PrintFormat reuse these
			// instances for every file.
			axELabelInfoControl = new ELABELINFOLib.ELabelInfoClass();
			axELabelBatch1 = new ELABELOCXLib.ELabelBatchClass();
			
			
			// hide main window before loading any port change routines that would show the window again.
			this.WindowState = FormWindowState.Minimized;
			Hide();
			
			// instantiate the event log
			this.eventLog1.Source = "EASYLABEL XML Monitor";
			// Source and log are set before any WriteEntry below, so every entry this form writes
			// goes to this log under this source.
			this.eventLog1.Log = "EASYLABEL";
			
			// look for the DTD file that is going to be needed to validate XML
			if (!File.Exists(myConfig.DTDFileName))
			{
				this.eventLog1.WriteEntry("EASYLABEL DTD file does not exist: " + myConfig.DTDFileName, System.Diagnostics.EventLogEntryType.Error);
				this.xmlDTDFileExists = false;
			}
			
			// clear the file system watcher to make sure that it doesn't start monitoring a directory
			this.easyXMLFileSystemWatcher.Path = null;
			// The port watcher writes into the configured monitored folder; SetXMLPortWatcher
			// passes the new path after setup finishes.
			this.myPortWatcher = new EasyXMLPortWatcher(myConfig.MonitoredPort, myConfig.IsPortMonitored,
				myConfig.MonitoredPath, myConfig.Timeout, eventLog1);
			this.printersListBox.Items.Clear();
			
			// Reads the configuration and, when the folder exists, gives the watcher its path;
			// until then the watcher has none.
			UpdateProperties();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The tray icon is disposed on both paths, so it leaves the notification area whenever
			// the form is disposed.
			myNotifyIcon.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonitorForm));
			this.myNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.myContextMenu = new System.Windows.Forms.ContextMenu();
			this.propertiesMenuItem = new System.Windows.Forms.MenuItem();
			this.aboutMenuItem = new System.Windows.Forms.MenuItem();
			this.exitMenuItem = new System.Windows.Forms.MenuItem();
			this.configureButton = new System.Windows.Forms.Button();
			this.deleteXMLFilesCheckBox = new System.Windows.Forms.CheckBox();
			this.monitoredPathLabel = new System.Windows.Forms.Label();
			this.monitoredPortLabel = new System.Windows.Forms.Label();
			this.timeoutLabel = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.printersListBox = new System.Windows.Forms.ListBox();
			this.label2 = new System.Windows.Forms.Label();
			this.propertiesContextMenu = new System.Windows.Forms.ContextMenu();
			this.aboutMenuItem1 = new System.Windows.Forms.MenuItem();
			this.exitMenuItem1 = new System.Windows.Forms.MenuItem();
			this.easyXMLFileSystemWatcher = new System.IO.FileSystemWatcher();
			this.eventLog1 = new System.Diagnostics.EventLog();
			this.easyLaunchTimer = new System.Timers.Timer();
			this.showEventViewerButton = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.ignoreFieldNameErrorsCheckbox = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.easyXMLFileSystemWatcher)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eventLog1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.easyLaunchTimer)).BeginInit();
			this.SuspendLayout();
			// 
			// myNotifyIcon
			// 
			this.myNotifyIcon.ContextMenu = this.myContextMenu;
			this.myNotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("myNotifyIcon.Icon")));
			this.myNotifyIcon.Text = "EASYLABEL XML Monitor";
			this.myNotifyIcon.Visible = true;
			this.myNotifyIcon.DoubleClick += new System.EventHandler(this.myNotifyIcon_DoubleClick);
			// 
			// myContextMenu
			// 
			this.myContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.propertiesMenuItem,
																						  this.aboutMenuItem,
																						  this.exitMenuItem});
			// 
			// propertiesMenuItem
			// 
			this.propertiesMenuItem.Index = 0;
			this.propertiesMenuItem.Text = "Properties";
			this.propertiesMenuItem.Click += new System.EventHandler(this.myNotifyIcon_DoubleClick);
			// 
			// aboutMenuItem
			// 
			this.aboutMenuItem.Index = 1;
			this.aboutMenuItem.Text = "About";
			this.aboutMenuItem.Click += new System.EventHandler(this.aboutMenuItem_Click);
			// 
			// exitMenuItem
			// 
			this.exitMenuItem.Index = 2;
			this.exitMenuItem.Text = "Exit";
			this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
			// 
			// configureButton
			// 
			this.configureButton.Location = new System.Drawing.Point(280, 288);
			this.configureButton.Name = "configureButton";
			this.configureButton.Size = new System.Drawing.Size(144, 40);
			this.configureButton.TabIndex = 0;
			this.configureButton.Text = "Configure";
			this.configureButton.Click += new System.EventHandler(this.configureButton_Click);
			// 
			// deleteXMLFilesCheckBox
			// 
			this.deleteXMLFilesCheckBox.Enabled = false;
			this.deleteXMLFilesCheckBox.Location = new System.Drawing.Point(24, 20);
			this.deleteXMLFilesCheckBox.Name = "deleteXMLFilesCheckBox";
			this.deleteXMLFilesCheckBox.Size = new System.Drawing.Size(16, 24);
			this.deleteXMLFilesCheckBox.TabIndex = 1;
			this.deleteXMLFilesCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// monitoredPathLabel
			// 
			this.monitoredPathLabel.Location = new System.Drawing.Point(24, 120);
			this.monitoredPathLabel.Name = "monitoredPathLabel";
			this.monitoredPathLabel.Size = new System.Drawing.Size(416, 40);
			this.monitoredPathLabel.TabIndex = 2;
			this.monitoredPathLabel.Text = "Monitored Path: <NOT CONFIGURED>";
			// 
			// monitoredPortLabel
			// 
			this.monitoredPortLabel.Location = new System.Drawing.Point(24, 88);
			this.monitoredPortLabel.Name = "monitoredPortLabel";
			this.monitoredPortLabel.Size = new System.Drawing.Size(208, 24);
			this.monitoredPortLabel.TabIndex = 3;
			this.monitoredPortLabel.Text = "Monitored Port: <NOT CONFIGURED>";
			this.monitoredPortLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// timeoutLabel
			// 
			this.timeoutLabel.Location = new System.Drawing.Point(24, 56);
			this.timeoutLabel.Name = "timeoutLabel";
			this.timeoutLabel.Size = new System.Drawing.Size(168, 24);
			this.timeoutLabel.TabIndex = 4;
			this.timeoutLabel.Text = "Timeout: <NOT CONFIGURED>";
			this.timeoutLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 168);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 16);
			this.label1.TabIndex = 5;
			this.label1.Text = "Printers:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// printersListBox
			// 
			this.printersListBox.Location = new System.Drawing.Point(88, 168);
			this.printersListBox.Name = "printersListBox";
			this.printersListBox.Size = new System.Drawing.Size(144, 160);
			this.printersListBox.TabIndex = 6;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(40, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(176, 16);
			this.label2.TabIndex = 7;
			this.label2.Text = "Delete XML Files After Processing";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// propertiesContextMenu
			// 
			this.propertiesContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								   this.aboutMenuItem1,
																								   this.exitMenuItem1});
			// 
			// aboutMenuItem1
			// 
			this.aboutMenuItem1.Index = 0;
			this.aboutMenuItem1.Text = "About";
			this.aboutMenuItem1.Click += new System.EventHandler(this.aboutMenuItem_Click);
			// 
			// exitMenuItem1
			// 
			this.exitMenuItem1.Index = 1;
			this.exitMenuItem1.Text = "Exit";
			this.exitMenuItem1.Click += new System.EventHandler(this.exitMenuItem_Click);
			// 
			// easyXMLFileSystemWatcher
			// 
			this.easyXMLFileSystemWatcher.EnableRaisingEvents = true;
			init_SystemFileWatcher();
			// 
			// eventLog1
			// 
			this.eventLog1.SynchronizingObject = this;
			// 
			// easyLaunchTimer
			// 
			this.easyLaunchTimer.Interval = 250;
			this.easyLaunchTimer.SynchronizingObject = this;
			this.easyLaunchTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.easyLaunchTimer_Elapsed);
			// 
			// showEventViewerButton
			// 
			this.showEventViewerButton.Location = new System.Drawing.Point(280, 232);
			this.showEventViewerButton.Name = "showEventViewerButton";
			this.showEventViewerButton.Size = new System.Drawing.Size(144, 40);
			this.showEventViewerButton.TabIndex = 9;
			this.showEventViewerButton.Text = "Show Event Viewer";
			this.showEventViewerButton.Click += new System.EventHandler(this.showEventViewerButton_Click);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(256, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(136, 16);
			this.label3.TabIndex = 11;
			this.label3.Text = "Ignore Field Name Errors";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ignoreFieldNameErrorsCheckbox
			// 
			this.ignoreFieldNameErrorsCheckbox.Enabled = false;
			this.ignoreFieldNameErrorsCheckbox.Location = new System.Drawing.Point(240, 20);
			this.ignoreFieldNameErrorsCheckbox.Name = "ignoreFieldNameErrorsCheckbox";
			this.ignoreFieldNameErrorsCheckbox.Size = new System.Drawing.Size(16, 24);
			this.ignoreFieldNameErrorsCheckbox.TabIndex = 10;
			this.ignoreFieldNameErrorsCheckbox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// MonitorForm
			// 
			this.AllowDrop = true;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(464, 350);
			this.ContextMenu = this.propertiesContextMenu;
			this.Controls.Add(this.label3);
			this.Controls.Add(this.ignoreFieldNameErrorsCheckbox);
			this.Controls.Add(this.showEventViewerButton);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.printersListBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.timeoutLabel);
			this.Controls.Add(this.monitoredPortLabel);
			this.Controls.Add(this.monitoredPathLabel);
			this.Controls.Add(this.deleteXMLFilesCheckBox);
			this.Controls.Add(this.configureButton);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MonitorForm";
			this.ShowInTaskbar = false;
			this.Text = "EASYLABEL XML Monitor Properties";
			this.Resize += new System.EventHandler(this.MonitorForm_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MonitorForm_Closing);
			this.Load += new System.EventHandler(this.MonitorForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.easyXMLFileSystemWatcher)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eventLog1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.easyLaunchTimer)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			StartUp.StartEasy();
			Process [] processes = Process.GetProcesses();
			bool foundMonitor = false;
			
			// The current process is one of the matches, so a second match means another instance
			// is already running and this one returns silently. Example: one running instance plus
			// this one gives two matches, and the second triggers the return.
			for (int count =0; count <= processes.GetUpperBound(0); count++)
			{
				if (String.Compare(processes[count].ProcessName, "EASYLABEL XML Monitor") == 0)
				{
					// we found ourselves - quit if we already knew about ourselves.
					if (foundMonitor)
						return;
					else
						foundMonitor = true;
				}
			}
			
			EasylabelFeatures myEasylabelFeatures = new EasylabelFeatures(true);
			
			// Without the XML feature the monitor never starts: a message names the program type
			// and Main returns before the form is created.
			if (!myEasylabelFeatures.AllowXML )
			{
				MessageBox.Show(
					String.Format(StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGXMLMONITORUNAVAILABLE), 
					(new ProgramTypeConverter(myEasylabelFeatures.TheEasylabelProgramType)).ToString()), 
					StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGXMLMONITORUNAVAILABLETITLE), 
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				return;
			}
			
			// The constructor minimizes and hides the form, so at start only the tray icon is
			// visible while Run keeps the message loop going.
			System.Windows.Forms.Application.Run(new MonitorForm());
		}

		#region private methods
		

		private void MonitorForm_Resize(object sender, System.EventArgs e)
		{
			// Minimizing hides the window entirely; since ShowInTaskbar is off, the tray icon is
			// then the only way back to it.
			if(this.WindowState == FormWindowState.Minimized)
			{
				Hide();
			}
		}
		#endregion private methods

		#region protected methods
		protected override void WndProc(ref Message m)
		{
			// Recording WM_QUERYENDSESSION lets OnClosing allow a close that Windows shutdown or
			// logoff asks for.
			if (m.Msg ==WM_QUERYENDSESSION)
			{
				this.endSessionPending = true;
			}
			base.WndProc (ref m);
		}

		/// <summary>
		/// An ordinary close is cancelled and only minimizes the window, and MonitorForm_Resize then
		/// hides it. The form really closes only during session end or through Application.Exit
		/// from the Exit menu.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = !endSessionPending;
			this.WindowState = FormWindowState.Minimized;
			base.OnClosing (e);
		}
		#endregion protected methods

		#region building the system tray controls
		private void myNotifyIcon_DoubleClick(object sender, System.EventArgs e)
		{
			// Restored before it is shown: shown while still minimized, MonitorForm_Resize hides it again.
			this.WindowState = FormWindowState.Normal;
			this.Show();
		}

		private void exitMenuItem_Click(object sender, System.EventArgs e)
		{
			this.myNotifyIcon.Visible = false;
			// Application.Exit raises OnClosing, which cancels every close but a pending one.
			this.endSessionPending = true;
			System.Windows.Forms.Application.Exit();
		}
		private void aboutMenuItem_Click(object sender, System.EventArgs e)
		{
			// Each click opens a new, modeless About window.
			new AboutForm().Show();
		}
		#endregion building the system tray controls

		private void UpdateProperties()
		{
			// Settings are reloaded from storage on every call, so the labels and the watcher
			// follow the latest saved setup.
			myConfig.Read();
			string message;
			// If the folder is missing, the watcher keeps whatever path it had before, and
			// mySetup_SetupFinished passes that old path on to the port watcher.
			if (Directory.Exists(this.myConfig.MonitoredPath))
			{
				// The assignment inside the expression points the watcher at the folder and also
				// yields the text shown in the label.
				this.monitoredPathLabel.Text = "Monitored Path: " + (this.easyXMLFileSystemWatcher.Path = this.myConfig.MonitoredPath);
				// Only writes count: reading a file to print it changes its access time, and that
				// would queue the kept file again.
				this.easyXMLFileSystemWatcher.NotifyFilter = NotifyFilters.LastWrite;
			}
			else
			{
				// This also runs from the constructor, so a missing folder shows this box at
				// startup, before Application.Run starts the message loop.
				message = "The monitored directory cannot be found or is not accessible. Please verify that it still exists and is available.";
				MessageBox.Show(message, "Monitored Directory Not Found", MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.eventLog1.WriteEntry(message, EventLogEntryType.Error);
				this.monitoredPathLabel.Text = "Monitored Path: <NONE>";
			}
			
			this.deleteXMLFilesCheckBox.Checked = this.myConfig.DeleteXMLFiles;
			this.ignoreFieldNameErrorsCheckbox.Checked = this.myConfig.AreFieldErrorsIgnored;
			this.monitoredPortLabel.Text = "Monitored Port: " + ((this.myConfig.IsPortMonitored) ? this.myConfig.MonitoredPort.ToString() : "None");
			this.timeoutLabel.Text = "Timeout: " + this.myConfig.Timeout.ToString();
			// Cleared first so that repeated calls replace the list instead of appending to it.
			this.printersListBox.Items.Clear();
			this.printersListBox.Items.AddRange(this.myConfig.Printers);
		}

		private void configureButton_Click(object sender, System.EventArgs e)
		{
			EasylabelXMLMonitorSetup mySetup;
			// With a saved configuration the setup opens prefilled with every current value;
			// otherwise it receives only the feature set.
			if (this.myConfig.XMLConfigurationExists)
			{
				mySetup = new EasylabelXMLMonitorSetup(this.myFeatures, this.myConfig.DeleteXMLFiles, this.myConfig.MonitoredPath, 
					this.myConfig.MonitoredPort, this.myConfig.Timeout, this.myConfig.Printers, this.myConfig.IsPortMonitored,
					this.myConfig.AreFieldErrorsIgnored);
			}
			else
			{
				mySetup = new EasylabelXMLMonitorSetup(this.myFeatures);
			}
			// The setup window is modeless, so its result arrives through SetupFinished. Each
			// click creates and subscribes a new setup window.
			mySetup.SetupFinished += new SetupFinishedEventHandler(this.mySetup_SetupFinished);
			mySetup.Show();
		}

		private void mySetup_SetupFinished(object sender, System.EventArgs e)
		{
			this.UpdateProperties();
			// Runs after UpdateProperties so the port watcher gets the freshly read port, flag and
			// timeout, with the watcher's current path as its folder.
			this.myPortWatcher.SetXMLPortWatcher(this.myConfig.MonitoredPort, this.myConfig.IsPortMonitored, this.easyXMLFileSystemWatcher.Path, this.myConfig.Timeout);
		}

		private void showEventViewerButton_Click(object sender, System.EventArgs e)
		{
			// Opens the Windows Event Viewer, where this form's entries appear in the EASYLABEL
			// log.
			System.Diagnostics.Process.Start("eventvwr.msc");
		}

		private void easyXMLFileSystemWatcher_ChangedOrCreated(object sender, System.IO.FileSystemEventArgs e)
		{
			if (this.xmlDTDFileExists)
			{
				string newFile = e.FullPath;

				System.Collections.IComparer myComparer = new System.Collections.CaseInsensitiveComparer();
				// BinarySearch needs a sorted list, so the list is sorted with the same
				// case-insensitive comparer before each search. A list of one entry is already
				// sorted.
				if (myFiles.Count > 1)
					myFiles.Sort(myComparer);
    
				// A Changed event after Created for the same file, or a path differing only in
				// case, finds the entry and adds nothing. Example: with A.xml queued, an event for
				// a.xml gets a non-negative index and is skipped.
				if ((myFiles.Count == 0) ||  (myFiles.BinarySearch(newFile, myComparer) < 0))
				{
					myFiles.Add(newFile);
					this.eventLog1.WriteEntry("XML file found: " + newFile);
					// The timer handler drains everything queued by the time it runs, so a burst
					// of events is normally handled in one pass.
					this.easyLaunchTimer.Enabled = true;
				}
			}
		}

		private void easyXMLFileSystemWatcher_Error(object sender, System.IO.ErrorEventArgs e)
		{
			// This replaces the watcher with a fresh one, its handlers attached once, and retries
			// every 2 seconds until it can start raising events, for example once the folder is
			// reachable again. It waits on a thread of its own, so the window and tray menu stay
			// responsive.
			easyXMLFileSystemWatcher.Dispose();
			easyXMLFileSystemWatcher = new FileSystemWatcher();
			// Reapplies the *.xml filter, the LastWrite notify filter, marshaling and the handlers
			// to the fresh watcher, which still has no path.
			init_SystemFileWatcher();
			new Thread(delegate()
			{
				while (!easyXMLFileSystemWatcher.EnableRaisingEvents)
				{
					try
					{
						// Setting Path throws while the folder is unreachable, so the catch sleeps
						// and the loop tries again.
						easyXMLFileSystemWatcher.Path = myConfig.MonitoredPath;
						easyXMLFileSystemWatcher.EnableRaisingEvents = true;
					}
					catch
					{
						Thread.Sleep(2000);
					}
				}
			}) { IsBackground = true }.Start();
		}

		private void init_SystemFileWatcher()
		{
			easyXMLFileSystemWatcher.Filter = "*.xml";
			easyXMLFileSystemWatcher.NotifyFilter = NotifyFilters.LastWrite;
			// Raises events on the form's thread, so the handlers touch myFiles and the controls
			// from that thread only.
			easyXMLFileSystemWatcher.SynchronizingObject = this;
			easyXMLFileSystemWatcher.Created += new FileSystemEventHandler(easyXMLFileSystemWatcher_ChangedOrCreated);
			easyXMLFileSystemWatcher.Changed += new FileSystemEventHandler(easyXMLFileSystemWatcher_ChangedOrCreated);
			// Each call adds handlers to whatever watcher the field holds, so it must run once per
			// watcher object; a second call on the same watcher would run each handler twice per
			// event.
			easyXMLFileSystemWatcher.Error += new ErrorEventHandler(easyXMLFileSystemWatcher_Error);
		}

		private void easyLaunchTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			ArrayList newFileList = new ArrayList();
			// Disabled first so the timer doesn't fire again while files are printed; it is turned
			// on again below only when files must be retried.
			this.easyLaunchTimer.Enabled = false;
			while (myFiles.Count > 0)
			{
				string fileName = (string)myFiles[0];
				try
				{
					// The file is opened with FileShare.None only to test that no other process
					// still holds it. An IOException means it is still being written, so it is
					// retried on the next tick, unless the file is gone.
					FileStream fs = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.None);
					fs.Close();
				}
				catch (IOException)
				{
					// A file that is still locked is kept for a retry, while one deleted in the
					// meantime is dropped.
					if (File.Exists(fileName))
						newFileList.Add(fileName);
					myFiles.RemoveAt(0);
					continue;
				}
				catch (Exception Exc)
				{
					// Any other failure, such as denied access, is logged and the file is dropped
					// without a retry.
					eventLog1.WriteEntry("Unable to process file: " + fileName + " : " + Exc.Message, EventLogEntryType.Error);
					myFiles.RemoveAt(0);
					continue;
				}
				// The feature is checked per file. Without it the error is logged, and the file is
				// still deleted below if deletion is configured, without printing.
				if (myFeatures.AllowXML)
				{
					// Each entry of formats becomes one PrintFormat call, with formatdefaults
					// supplying fallback values for every entry.
					EasyXMLCommandExtractor myExtractor = new EasyXMLCommandExtractor(fileName, eventLog1, this.axELabelInfoControl);
							
					for(int count = 0; count < myExtractor.formats.Count; count++)
					{
						this.PrintFormat((format)myExtractor.formats[count], myExtractor.formatdefaults);
					}   
				}
				else
				{
					this.eventLog1.WriteEntry("WIBUKEY error: No EASYLABEL WIBUKEY found.", EventLogEntryType.Error);
				}
				// Deletion comes after every format of the file has been sent, whatever the job
				// results were.
				if (myConfig.DeleteXMLFiles)
					File.Delete(fileName);
				myFiles.RemoveAt(0);
			}
			
			// Locked files become the new queue and the timer restarts, so each is retried about
			// every 250 ms until it can be opened or disappears.
			if(newFileList.Count > 0)
			{
				myFiles.Clear();
				foreach (string fileName in newFileList)
				{
					myFiles.Add(fileName);
				}
				this.easyLaunchTimer.Enabled = true;
			}
		}

		/// <summary>
		/// Label values override the defaults field by field. A zero count, or a null or empty
		/// format or printer name, falls back to DefaultFormatData. Example: a label with
		/// formatCount 0 and defaults with 5 gives Batches 5.
		/// </summary>
		private void PrintFormat (format FormatToUse, format DefaultFormatData)
		{

			// Each of the three checks fails only when both the label and the defaults lack the
			// value, so each fallback below always finds a value.
			if (FormatToUse.formatCount == 0 && DefaultFormatData.formatCount == 0)
			{
				eventLog1.WriteEntry("All label elements or the labels element must have a valid _QUANTITY attribute.", 
					EventLogEntryType.Error);
				return;
			}
			if ((FormatToUse.formatName == null || FormatToUse.formatName == "") &&
				(DefaultFormatData.formatName == null || DefaultFormatData.formatName == ""))
			{
				eventLog1.WriteEntry("All label elements or the labels elemect must have a valid _FORMAT attribute.", 
					EventLogEntryType.Error);
				return;
			}
			if ((FormatToUse.printerName == null || FormatToUse.printerName == "") &&
				(DefaultFormatData.printerName == null || DefaultFormatData.printerName == ""))
			{
				eventLog1.WriteEntry("All label elements must have a valid _PRINTERNAME attribute.", 
					EventLogEntryType.Error);
				return;
			}

			// check for valid count
			int theLabelCount = FormatToUse.formatCount;
			if (theLabelCount == 0)
			{
				theLabelCount = DefaultFormatData.formatCount;
			}

			// check for valid format
			string theFormat = FormatToUse.formatName;
			if (theFormat == null || theFormat == "")
			{
				theFormat = DefaultFormatData.formatName;
			}
			
			// check for valid printer
			string thePrinter = FormatToUse.printerName;
			if (thePrinter == null|| thePrinter == "")
			{
				thePrinter = DefaultFormatData.printerName;
			}
			bool foundPrinter = false;
			// Only the first XMLPrinterCount configured printers are accepted, compared ignoring
			// case. Example: with XMLPrinterCount 2 and printers A, B and C, a label naming b
			// prints and one naming c is rejected and logged.
			for(int count = 0; count < myFeatures.XMLPrinterCount && count < this.myConfig.Printers.Length; count++) 
			{
				if (myConfig.Printers[count].ToUpper()== thePrinter.ToUpper()) 
				{
					foundPrinter = true;
					break;
				}
			}
			if (!foundPrinter) 
			{
				eventLog1.WriteEntry("The selected printer: " + thePrinter + " was not found in the list of designated printers for EASYLABEL.", 
					EventLogEntryType.Error);
				return;
			} 
			
			// set EASYLABEL properties
			axELabelBatch1.FormatName = theFormat;

			// The batch control is shared and reused for every format, so any property not set
			// here keeps its value from the previous job.
			axELabelBatch1.IgnoreFieldError = this.myConfig.AreFieldErrorsIgnored;
			
			// check for a valid batch size
			if (FormatToUse.batchSize != 0)
			{
				axELabelBatch1.BatchSize = FormatToUse.batchSize;
			}
			else if (DefaultFormatData.batchSize != 0)
			{
				axELabelBatch1.BatchSize = DefaultFormatData.batchSize;
			}
			else
			{
				// Neither the label nor the defaults give a batch size, so 1 is used and a zero is
				// never passed to the control.
				axELabelBatch1.BatchSize = 1;
			}
			
			axELabelBatch1.Batches = theLabelCount;
			axELabelBatch1.PrinterName = thePrinter;
			
			// check for a job description
			if (FormatToUse.jobDescription != null && FormatToUse.jobDescription != "")
			{
				axELabelBatch1.JobDescription = FormatToUse.jobDescription;
			}
			else if (DefaultFormatData.jobDescription != null && DefaultFormatData.jobDescription != "")
			{
				axELabelBatch1.JobDescription = DefaultFormatData.jobDescription;
			}
			else
			{
				axELabelBatch1.JobDescription = "";
			}
			
			//now process all of the whenprinted elements
			for(int count = 0; count < FormatToUse.theWhenPrintedFields.Count; count++)
			{
				// Only the label's own fields are applied; the defaults contribute no field
				// values.
				whenPrintedFieldsStruct easyField = (whenPrintedFieldsStruct)FormatToUse.theWhenPrintedFields[count];
				axELabelBatch1.set_Field(easyField.whenPrintedFieldName, easyField.whenPrintedFieldValue);
			}
			// create the job
			axELabelBatch1.CreateJob(false);
			
			// check for errors
			WriteAnyEasylabelErrorsToEventLog(axELabelBatch1.LastJobNumber);

		}

		private void WriteAnyEasylabelErrorsToEventLog(int LastJobNumber)
		{
			// Non-negative job numbers write nothing. Each code from -1 to -18 gets its own text,
			// and any other negative value is logged as "Unknown error."
			if (LastJobNumber < 0)
			{
				string errorMessage;
				switch (LastJobNumber)
				{
					case (-1) : errorMessage = "Format file not found. The format file name specified by the FormatName property could not be found. Make sure that the full path is specified, or that the format file is in the current “default” directory.";
						break;
					case (-2) : errorMessage = "Format created for another printer controller. The printer type specified in the format file does not match any of the configured printers.";
						break;
					case (-3) : errorMessage = "No valid format name found. This is an internal error. This could also mean that the file path specified by the FormatName property does not refer to a valid format file.";
						break;
					case (-4) : errorMessage = "Undefined name. A name defined by the Field() property does not match any of the variable field names in the format file.";
						break;
					case (-5) : errorMessage = "Database error. An error occurred while doing database lookups.";
						break;
					case (-6) : errorMessage = "Can’t find printer. This is an internal error indicating a missing printer control block.";
						break;
					case (-7) : errorMessage = "Can’t select printer. This is an internal error indicating an error during loading of the printer DLL.";
						break;
					case (-8) : errorMessage = "ODBC SELECT error. An error occurred during processing of an ODBC SQL SELECT statement.";
						break;
					case (-9) : errorMessage = "Can’t create job data. An error occurred during the creation of the job data. This could indicate a low memory condition.";
						break;
					case (-10) : errorMessage = "Format saved with demo version. Attempting to print a format that was created with the demo version, and a print-only sentinel device was detected.";
						break;
					case (-11) : errorMessage = "Destination file not allowed in demo. No sentinel device was detected, and the job was attempting to do a \"print to file\".";
						break;
					case (-12) : errorMessage = "Invalid format count. This is an internal error.";
						break;
					case (-13) : errorMessage = "Database is empty. Attempting to print from a database and no records were selected to be printed.";
						break;
					case (-14) : errorMessage = "Out of memory. An internal error occurred while allocating memory to process the ActiveX request.";
						break;
					case (-15) : errorMessage = "No formats selected for printing. The count of formats selected to be printed is equal to zero.";
						break;
					case (-16) : errorMessage = "Can’t find report file. The selected format has an associated report file, but the report file could not be opened and/or updated.";
						break;
					case (-17) : errorMessage = "Can’t find external file. A field on the format referenced an external file which could not be found in the path specified.";
						break;
					case (-18) : errorMessage = "InvokeError - The control cannot communicate with the ActiveX server.";
						break;
					default : errorMessage = "Unknown error.";
						break;
				}
				// The number and the text go into one error entry, separated by a line break.
				eventLog1.WriteEntry("EASYLABEL error number: " + LastJobNumber.ToString() + "\nEASYLABEL error message: " + errorMessage, 
					EventLogEntryType.Error);
			}
		}

		private void MonitorForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		
		}

		private void MonitorForm_Load(object sender, System.EventArgs e)
		{
		
		}
	}
	
	public class EasylabelVariableNames
	{
		/// <summary>
		/// QUANTITY in any letter case gets a 1 appended while its own case is kept, and names over
		/// 32 characters are cut to 32. Example: Quantity becomes Quantity1, and a 40-character
		/// name keeps its first 32. NameToRemap must not be null.
		/// </summary>
		public string RemapVariableName(string NameToRemap)
		{
			if (NameToRemap.ToUpper().Equals("QUANTITY"))
			{
				return NameToRemap + "1";
			}
			if (NameToRemap.Length > 32)
			{
				return NameToRemap.Substring(0, 32);
			}
			return NameToRemap;
		}
	}
}
