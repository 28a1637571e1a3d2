/*
 * A Windows Forms wizard collects the XML monitor settings: the printers to use, the monitored
 * folder, an optional TCP port and timeout, and two processing flags. The pages run in order:
 * intro, printers, other options, summary and finish. Each page is checked when the user clicks
 * Next, and a failed check keeps the wizard on that page. The selectedPrinters field carries saved
 * printer names from the constructor into the printers page. The summary page's list, rebuilt each
 * time that page is entered, is what Finish saves. Finish writes an EasylabelXMLConfiguration,
 * copies label.dtd into the monitored folder and raises SetupFinished.
 */
using Briverix.XML.Gui.Wizard;
using System;
using System.Drawing;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using ELABELOCXLib;
using Briverix.Easylabel.Features;
using Briverix.XML.Configuration;

namespace Briverix.XML.MonitorSetup
{
    /// <summary>
    /// Setup wizard for the XML monitor options.
    /// </summary>
    public class EasylabelXMLMonitorSetup : System.Windows.Forms.Form
	{
		private Briverix.XML.Gui.Wizard.Wizard wizard1;
		private InfoPage infoPage1;
		private WizardPage finishPage;
		private WizardPage introPage;
		private WizardPage printersPage;
		private WizardPage otherOptionsPage;
		private Header header2;
		private Header printerPageHeader;
		private ListBox printerNameListBox;
		private TextBox monitoredPathTextBox;
		private Label label17;
		private CheckBox deleteXMLFilesCheckBox;
		private TextBox portTextBox;
		private Label label1;
		private Label label2;
		private TextBox portTimeoutTextBox;
		private Button pathButton;
		private FolderBrowserDialog folderBrowserDialog1;
		private WizardPage summaryPage;
		private Header header1;
		private ListBox summaryPrintersListBox;
		private Label label3;
		private Label label4;
		private TextBox summaryPortTimeoutTextBox;
		private Label label5;
		private TextBox summaryPortTextBox;
		private CheckBox summaryDeleteXMLFilesCheckBox;
		private TextBox summaryPathTextBox;
		private Label label7;
		private Label label8;
		private InfoContainer infoContainer1;
		private Label finishLabel;
		private Label printersLabel;
        /// <summary>
        /// A new instance replaces this field every time the printers page is entered.
        /// </summary>
        private ELabelPrinterClass axELabelPrinter1;
        /// <summary>
        /// Printer names to preselect on the printers page. The constructor sets it, and it is
        /// replaced only when the printers page accepts a selection. Finish reads the summary list
        /// instead.
        /// </summary>
        private string[] selectedPrinters;
        private System.Windows.Forms.CheckBox MonitorPortCheckbox;
		private System.Windows.Forms.CheckBox ignoreFieldErrorsCheckBox;
		private System.Windows.Forms.CheckBox summaryIgnoreFieldErrorsCheckbox;
		private System.Windows.Forms.Label label6;
		public event SetupFinishedEventHandler SetupFinished;
		/// <summary>
		/// Supplies XMLPrinterCount, the printer limit, and is dereferenced on the printers page,
		/// so it must not be null.
		/// </summary>
		private EasylabelFeatures myFeatures = null;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Defaults are delete files on, empty path, port 9100, timeout 600 ms, no printers, port
        /// monitoring off and field errors ignored.
        /// </summary>
        public EasylabelXMLMonitorSetup(EasylabelFeatures Features)
            :this(Features,true,"",9100,600,new string[]{""},false,true)
        {
            
			
        }

		/// <summary>
		/// Applied to the Back button when the finish page is shown; true leaves Back usable there.
		/// </summary>
		private bool showBackButtonOnFinish = true;
        /// <summary>
        /// The values are copied in after InitializeComponent, so they replace the designer
        /// defaults. Printers is only stored and must not be null, since its Length is read when
        /// the printers page is entered.
        /// </summary>
        public EasylabelXMLMonitorSetup(EasylabelFeatures Features, bool DeleteXMLFiles, string MonitoredPath, int MonitoredPort, int Timeout, string[] Printers, bool IsPortMonitored, bool AreFieldErrorsIgnored)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
			myFeatures = Features;
            deleteXMLFilesCheckBox.Checked = DeleteXMLFiles;
			ignoreFieldErrorsCheckBox.Checked = AreFieldErrorsIgnored;
            monitoredPathTextBox.Text = MonitoredPath;
            // Numbers become plain text here and are parsed again only when the options page is
            // left and at Finish.
            portTextBox.Text = MonitoredPort.ToString();
            portTimeoutTextBox.Text = Timeout.ToString();
            selectedPrinters = Printers;
            MonitorPortCheckbox.Checked = IsPortMonitored;
            // Checked raises CheckedChanged only when the value changes, so the enabled state is
            // set directly to match the checkbox.
            portTextBox.Enabled = IsPortMonitored;
            portTimeoutTextBox.Enabled = IsPortMonitored;
            label1.Enabled = IsPortMonitored;
            label2.Enabled = IsPortMonitored;
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EasylabelXMLMonitorSetup));
			this.wizard1 = new Briverix.XML.Gui.Wizard.Wizard();
			this.finishPage = new Briverix.XML.Gui.Wizard.WizardPage();
			this.infoContainer1 = new Briverix.XML.Gui.Wizard.InfoContainer();
			this.finishLabel = new System.Windows.Forms.Label();
			this.summaryPage = new Briverix.XML.Gui.Wizard.WizardPage();
			this.label6 = new System.Windows.Forms.Label();
			this.summaryIgnoreFieldErrorsCheckbox = new System.Windows.Forms.CheckBox();
			this.label8 = new System.Windows.Forms.Label();
			this.summaryPathTextBox = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.summaryPortTimeoutTextBox = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.summaryPortTextBox = new System.Windows.Forms.TextBox();
			this.summaryDeleteXMLFilesCheckBox = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.summaryPrintersListBox = new System.Windows.Forms.ListBox();
			this.header1 = new Briverix.XML.Gui.Wizard.Header();
			this.otherOptionsPage = new Briverix.XML.Gui.Wizard.WizardPage();
			this.ignoreFieldErrorsCheckBox = new System.Windows.Forms.CheckBox();
			this.MonitorPortCheckbox = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.portTimeoutTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.portTextBox = new System.Windows.Forms.TextBox();
			this.deleteXMLFilesCheckBox = new System.Windows.Forms.CheckBox();
			this.monitoredPathTextBox = new System.Windows.Forms.TextBox();
			this.pathButton = new System.Windows.Forms.Button();
			this.label17 = new System.Windows.Forms.Label();
			this.header2 = new Briverix.XML.Gui.Wizard.Header();
			this.printersPage = new Briverix.XML.Gui.Wizard.WizardPage();
			this.printerNameListBox = new System.Windows.Forms.ListBox();
			this.printersLabel = new System.Windows.Forms.Label();
			this.printerPageHeader = new Briverix.XML.Gui.Wizard.Header();
			this.introPage = new Briverix.XML.Gui.Wizard.WizardPage();
			this.infoPage1 = new Briverix.XML.Gui.Wizard.InfoPage();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.wizard1.SuspendLayout();
			this.finishPage.SuspendLayout();
			this.infoContainer1.SuspendLayout();
			this.summaryPage.SuspendLayout();
			this.otherOptionsPage.SuspendLayout();
			this.printersPage.SuspendLayout();
			this.introPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// wizard1
			// 
			this.wizard1.Controls.Add(this.summaryPage);
			this.wizard1.Controls.Add(this.otherOptionsPage);
			this.wizard1.Controls.Add(this.printersPage);
			this.wizard1.Controls.Add(this.introPage);
			this.wizard1.Controls.Add(this.finishPage);
			this.wizard1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizard1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.wizard1.Location = new System.Drawing.Point(0, 0);
			this.wizard1.Name = "wizard1";
			this.wizard1.Pages.AddRange(new WizardPage[] {
															 this.introPage,
															 this.printersPage,
															 this.otherOptionsPage,
															 this.summaryPage,
															 this.finishPage});
			this.wizard1.Size = new System.Drawing.Size(520, 358);
			this.wizard1.TabIndex = 0;
			// 
			// finishPage
			// 
			this.finishPage.Controls.Add(this.infoContainer1);
			this.finishPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.finishPage.IsFinishPage = true;
			this.finishPage.Location = new System.Drawing.Point(0, 0);
			this.finishPage.Name = "finishPage";
			this.finishPage.Size = new System.Drawing.Size(520, 310);
			this.finishPage.TabIndex = 2;
			this.finishPage.CloseFromNext += new Briverix.XML.Gui.Wizard.PageEventHandler(this.finishPage_CloseFromNext);
			this.finishPage.ShowFromNext += new System.EventHandler(this.finishPage_ShowFromNext);
			// 
			// infoContainer1
			// 
			this.infoContainer1.BackColor = System.Drawing.Color.White;
			this.infoContainer1.Controls.Add(this.finishLabel);
			this.infoContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.infoContainer1.Image = ((System.Drawing.Image)(resources.GetObject("infoContainer1.Image")));
			this.infoContainer1.Location = new System.Drawing.Point(0, 0);
			this.infoContainer1.Name = "infoContainer1";
			this.infoContainer1.PageTitle = "Completing the EASYLABEL XML Monitor Setup Wizard";
			this.infoContainer1.Size = new System.Drawing.Size(520, 310);
			this.infoContainer1.TabIndex = 0;
			// 
			// finishLabel
			// 
			this.finishLabel.Location = new System.Drawing.Point(184, 80);
			this.finishLabel.Name = "finishLabel";
			this.finishLabel.Size = new System.Drawing.Size(288, 48);
			this.finishLabel.TabIndex = 8;
			this.finishLabel.Text = "Click Finish to set the EASYLABEL XML Monitor options.";
			// 
			// summaryPage
			// 
			this.summaryPage.Controls.Add(this.label6);
			this.summaryPage.Controls.Add(this.summaryIgnoreFieldErrorsCheckbox);
			this.summaryPage.Controls.Add(this.label8);
			this.summaryPage.Controls.Add(this.summaryPathTextBox);
			this.summaryPage.Controls.Add(this.label7);
			this.summaryPage.Controls.Add(this.label4);
			this.summaryPage.Controls.Add(this.summaryPortTimeoutTextBox);
			this.summaryPage.Controls.Add(this.label5);
			this.summaryPage.Controls.Add(this.summaryPortTextBox);
			this.summaryPage.Controls.Add(this.summaryDeleteXMLFilesCheckBox);
			this.summaryPage.Controls.Add(this.label3);
			this.summaryPage.Controls.Add(this.summaryPrintersListBox);
			this.summaryPage.Controls.Add(this.header1);
			this.summaryPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.summaryPage.IsFinishPage = false;
			this.summaryPage.Location = new System.Drawing.Point(0, 0);
			this.summaryPage.Name = "summaryPage";
			this.summaryPage.Size = new System.Drawing.Size(520, 310);
			this.summaryPage.TabIndex = 5;
			this.summaryPage.Enter += new System.EventHandler(this.summaryPage_Enter);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(296, 184);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(176, 24);
			this.label6.TabIndex = 26;
			this.label6.Text = "Ignore Field Name Errors";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// summaryIgnoreFieldErrorsCheckbox
			// 
			this.summaryIgnoreFieldErrorsCheckbox.Checked = true;
			this.summaryIgnoreFieldErrorsCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.summaryIgnoreFieldErrorsCheckbox.Enabled = false;
			this.summaryIgnoreFieldErrorsCheckbox.Location = new System.Drawing.Point(280, 184);
			this.summaryIgnoreFieldErrorsCheckbox.Name = "summaryIgnoreFieldErrorsCheckbox";
			this.summaryIgnoreFieldErrorsCheckbox.Size = new System.Drawing.Size(16, 24);
			this.summaryIgnoreFieldErrorsCheckbox.TabIndex = 25;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(296, 152);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(176, 24);
			this.label8.TabIndex = 24;
			this.label8.Text = "Delete XML Files After Processing";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// summaryPathTextBox
			// 
			this.summaryPathTextBox.Location = new System.Drawing.Point(16, 256);
			this.summaryPathTextBox.Name = "summaryPathTextBox";
			this.summaryPathTextBox.ReadOnly = true;
			this.summaryPathTextBox.Size = new System.Drawing.Size(448, 21);
			this.summaryPathTextBox.TabIndex = 23;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 232);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(120, 16);
			this.label7.TabIndex = 22;
			this.label7.Text = "Monitored Path:";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(264, 112);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(160, 24);
			this.label4.TabIndex = 21;
			this.label4.Text = "Monitored Port Timeout (ms):";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// summaryPortTimeoutTextBox
			// 
			this.summaryPortTimeoutTextBox.Location = new System.Drawing.Point(432, 112);
			this.summaryPortTimeoutTextBox.Name = "summaryPortTimeoutTextBox";
			this.summaryPortTimeoutTextBox.ReadOnly = true;
			this.summaryPortTimeoutTextBox.Size = new System.Drawing.Size(40, 21);
			this.summaryPortTimeoutTextBox.TabIndex = 20;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(336, 80);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(88, 24);
			this.label5.TabIndex = 19;
			this.label5.Text = "Monitored Port:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// summaryPortTextBox
			// 
			this.summaryPortTextBox.Location = new System.Drawing.Point(432, 80);
			this.summaryPortTextBox.Name = "summaryPortTextBox";
			this.summaryPortTextBox.ReadOnly = true;
			this.summaryPortTextBox.Size = new System.Drawing.Size(40, 21);
			this.summaryPortTextBox.TabIndex = 18;
			// 
			// summaryDeleteXMLFilesCheckBox
			// 
			this.summaryDeleteXMLFilesCheckBox.Checked = true;
			this.summaryDeleteXMLFilesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.summaryDeleteXMLFilesCheckBox.Enabled = false;
			this.summaryDeleteXMLFilesCheckBox.Location = new System.Drawing.Point(280, 152);
			this.summaryDeleteXMLFilesCheckBox.Name = "summaryDeleteXMLFilesCheckBox";
			this.summaryDeleteXMLFilesCheckBox.Size = new System.Drawing.Size(16, 24);
			this.summaryDeleteXMLFilesCheckBox.TabIndex = 17;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(-32, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 16);
			this.label3.TabIndex = 10;
			this.label3.Text = "Printers:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// summaryPrintersListBox
			// 
			this.summaryPrintersListBox.BackColor = System.Drawing.SystemColors.Control;
			this.summaryPrintersListBox.Location = new System.Drawing.Point(56, 72);
			this.summaryPrintersListBox.Name = "summaryPrintersListBox";
			this.summaryPrintersListBox.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.summaryPrintersListBox.Size = new System.Drawing.Size(176, 108);
			this.summaryPrintersListBox.TabIndex = 1;
			// 
			// header1
			// 
			this.header1.BackColor = System.Drawing.SystemColors.Control;
			this.header1.CausesValidation = false;
			this.header1.Description = "Shows a summary of the printers and options selected for the EASYLABEL XML Monito" +
				"r.";
			this.header1.Dock = System.Windows.Forms.DockStyle.Top;
			this.header1.Image = ((System.Drawing.Image)(resources.GetObject("header1.Image")));
			this.header1.Location = new System.Drawing.Point(0, 0);
			this.header1.Name = "header1";
			this.header1.Size = new System.Drawing.Size(520, 64);
			this.header1.TabIndex = 0;
			this.header1.Title = "EASYLABEL XML Monitor Setup Summary Page";
			// 
			// otherOptionsPage
			// 
			this.otherOptionsPage.Controls.Add(this.ignoreFieldErrorsCheckBox);
			this.otherOptionsPage.Controls.Add(this.MonitorPortCheckbox);
			this.otherOptionsPage.Controls.Add(this.label2);
			this.otherOptionsPage.Controls.Add(this.portTimeoutTextBox);
			this.otherOptionsPage.Controls.Add(this.label1);
			this.otherOptionsPage.Controls.Add(this.portTextBox);
			this.otherOptionsPage.Controls.Add(this.deleteXMLFilesCheckBox);
			this.otherOptionsPage.Controls.Add(this.monitoredPathTextBox);
			this.otherOptionsPage.Controls.Add(this.pathButton);
			this.otherOptionsPage.Controls.Add(this.label17);
			this.otherOptionsPage.Controls.Add(this.header2);
			this.otherOptionsPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.otherOptionsPage.IsFinishPage = false;
			this.otherOptionsPage.Location = new System.Drawing.Point(0, 0);
			this.otherOptionsPage.Name = "otherOptionsPage";
			this.otherOptionsPage.Size = new System.Drawing.Size(520, 310);
			this.otherOptionsPage.TabIndex = 4;
			this.otherOptionsPage.CloseFromNext += new Briverix.XML.Gui.Wizard.PageEventHandler(this.otherOptionsPage_CloseFromNext);
			this.otherOptionsPage.ShowFromNext += new System.EventHandler(this.otherOptionsPage_ShowFromNext);
			// 
			// ignoreFieldErrorsCheckBox
			// 
			this.ignoreFieldErrorsCheckBox.Checked = true;
			this.ignoreFieldErrorsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ignoreFieldErrorsCheckBox.Location = new System.Drawing.Point(120, 264);
			this.ignoreFieldErrorsCheckBox.Name = "ignoreFieldErrorsCheckBox";
			this.ignoreFieldErrorsCheckBox.Size = new System.Drawing.Size(224, 24);
			this.ignoreFieldErrorsCheckBox.TabIndex = 19;
			this.ignoreFieldErrorsCheckBox.Text = "Ignore Field Name Errors";
			// 
			// MonitorPortCheckbox
			// 
			this.MonitorPortCheckbox.Location = new System.Drawing.Point(16, 136);
			this.MonitorPortCheckbox.Name = "MonitorPortCheckbox";
			this.MonitorPortCheckbox.Size = new System.Drawing.Size(136, 24);
			this.MonitorPortCheckbox.TabIndex = 18;
			this.MonitorPortCheckbox.Text = "Monitor TCP/IP Port";
			this.MonitorPortCheckbox.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.MonitorPortCheckbox.CheckedChanged += new System.EventHandler(this.MonitorPortCheckbox_CheckedChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(32, 200);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(160, 24);
			this.label2.TabIndex = 16;
			this.label2.Text = "Monitored Port Timeout (ms):";
			// 
			// portTimeoutTextBox
			// 
			this.portTimeoutTextBox.Location = new System.Drawing.Point(208, 200);
			this.portTimeoutTextBox.Name = "portTimeoutTextBox";
			this.portTimeoutTextBox.Size = new System.Drawing.Size(40, 21);
			this.portTimeoutTextBox.TabIndex = 15;
			this.portTimeoutTextBox.Text = "600";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(32, 168);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 24);
			this.label1.TabIndex = 14;
			this.label1.Text = "Monitored Port:";
			// 
			// portTextBox
			// 
			this.portTextBox.Location = new System.Drawing.Point(208, 168);
			this.portTextBox.Name = "portTextBox";
			this.portTextBox.Size = new System.Drawing.Size(40, 21);
			this.portTextBox.TabIndex = 13;
			this.portTextBox.Text = "9100";
			// 
			// deleteXMLFilesCheckBox
			// 
			this.deleteXMLFilesCheckBox.Checked = true;
			this.deleteXMLFilesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.deleteXMLFilesCheckBox.Location = new System.Drawing.Point(120, 240);
			this.deleteXMLFilesCheckBox.Name = "deleteXMLFilesCheckBox";
			this.deleteXMLFilesCheckBox.Size = new System.Drawing.Size(224, 24);
			this.deleteXMLFilesCheckBox.TabIndex = 12;
			this.deleteXMLFilesCheckBox.Text = "Delete XML Files After Processing";
			// 
			// monitoredPathTextBox
			// 
			this.monitoredPathTextBox.Location = new System.Drawing.Point(16, 96);
			this.monitoredPathTextBox.Name = "monitoredPathTextBox";
			this.monitoredPathTextBox.Size = new System.Drawing.Size(392, 21);
			this.monitoredPathTextBox.TabIndex = 11;
			this.monitoredPathTextBox.TextChanged += new System.EventHandler(this.monitoredPathTextBox_TextChanged);
			// 
			// pathButton
			// 
			this.pathButton.Location = new System.Drawing.Point(424, 96);
			this.pathButton.Name = "pathButton";
			this.pathButton.Size = new System.Drawing.Size(80, 24);
			this.pathButton.TabIndex = 10;
			this.pathButton.Text = "Browse";
			this.pathButton.Click += new System.EventHandler(this.pathButton_Click);
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(16, 72);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(120, 16);
			this.label17.TabIndex = 9;
			this.label17.Text = "Monitored Path:";
			// 
			// header2
			// 
			this.header2.BackColor = System.Drawing.SystemColors.Control;
			this.header2.CausesValidation = false;
			this.header2.Description = "Enter or Browse to the path where you would like the software to continuously che" +
				"ck for the existence of XML files. You can also specify a port number for the sof" +
				"tware to monitor.";
			this.header2.Dock = System.Windows.Forms.DockStyle.Top;
			this.header2.Image = ((System.Drawing.Image)(resources.GetObject("header2.Image")));
			this.header2.Location = new System.Drawing.Point(0, 0);
			this.header2.Name = "header2";
			this.header2.Size = new System.Drawing.Size(520, 64);
			this.header2.TabIndex = 0;
			this.header2.Title = "Other Options";
			// 
			// printersPage
			// 
			this.printersPage.Controls.Add(this.printerNameListBox);
			this.printersPage.Controls.Add(this.printersLabel);
			this.printersPage.Controls.Add(this.printerPageHeader);
			this.printersPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.printersPage.IsFinishPage = false;
			this.printersPage.Location = new System.Drawing.Point(0, 0);
			this.printersPage.Name = "printersPage";
			this.printersPage.Size = new System.Drawing.Size(520, 310);
			this.printersPage.TabIndex = 3;
			this.printersPage.Enter += new System.EventHandler(this.printersPage_Enter);
			this.printersPage.CloseFromNext += new Briverix.XML.Gui.Wizard.PageEventHandler(this.printersPage_CloseFromNext);
			// 
			// printerNameListBox
			// 
			this.printerNameListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.printerNameListBox.Location = new System.Drawing.Point(168, 112);
			this.printerNameListBox.Name = "printerNameListBox";
			this.printerNameListBox.ScrollAlwaysVisible = true;
			this.printerNameListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.printerNameListBox.Size = new System.Drawing.Size(240, 156);
			this.printerNameListBox.TabIndex = 10;
			// 
			// printersLabel
			// 
			this.printersLabel.Location = new System.Drawing.Point(72, 112);
			this.printersLabel.Name = "printersLabel";
			this.printersLabel.Size = new System.Drawing.Size(88, 16);
			this.printersLabel.TabIndex = 9;
			this.printersLabel.Text = "Printers:";
			this.printersLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// printerPageHeader
			// 
			this.printerPageHeader.BackColor = System.Drawing.SystemColors.Control;
			this.printerPageHeader.CausesValidation = false;
			this.printerPageHeader.Description = "Select up to <x> printers from the list below for XML printing support.";
			this.printerPageHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.printerPageHeader.Image = ((System.Drawing.Image)(resources.GetObject("printerPageHeader.Image")));
			this.printerPageHeader.Location = new System.Drawing.Point(0, 0);
			this.printerPageHeader.Name = "printerPageHeader";
			this.printerPageHeader.Size = new System.Drawing.Size(520, 64);
			this.printerPageHeader.TabIndex = 0;
			this.printerPageHeader.Title = "Printers";
			// 
			// introPage
			// 
			this.introPage.Controls.Add(this.infoPage1);
			this.introPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.introPage.IsFinishPage = false;
			this.introPage.Location = new System.Drawing.Point(0, 0);
			this.introPage.Name = "introPage";
			this.introPage.Size = new System.Drawing.Size(520, 310);
			this.introPage.TabIndex = 1;
			// 
			// infoPage1
			// 
			this.infoPage1.BackColor = System.Drawing.Color.White;
			this.infoPage1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.infoPage1.Image = ((System.Drawing.Image)(resources.GetObject("infoPage1.Image")));
			this.infoPage1.Location = new System.Drawing.Point(0, 0);
			this.infoPage1.Name = "infoPage1";
			this.infoPage1.PageText = "This wizard allows you to configure the EASYLABEL XML Monitor.";
			this.infoPage1.PageTitle = "Welcome to the EASYLABEL XML Monitor Setup Wizard";
			this.infoPage1.Size = new System.Drawing.Size(520, 310);
			this.infoPage1.TabIndex = 0;
			// 
			// folderBrowserDialog1
			// 
			this.folderBrowserDialog1.Description = "Select the path to monitor for EASYLABEL XML files.";
			// 
			// EasylabelXMLMonitorSetup
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(520, 358);
			this.Controls.Add(this.wizard1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "EasylabelXMLMonitorSetup";
			this.Text = "EASYLABEL XML Monitor Setup";
			this.wizard1.ResumeLayout(false);
			this.finishPage.ResumeLayout(false);
			this.infoContainer1.ResumeLayout(false);
			this.summaryPage.ResumeLayout(false);
			this.summaryPage.PerformLayout();
			this.otherOptionsPage.ResumeLayout(false);
			this.otherOptionsPage.PerformLayout();
			this.printersPage.ResumeLayout(false);
			this.introPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
        private void printersPage_Enter(object sender, System.EventArgs e)
        {
			// Runs on every entry to the page, so the list and header always reflect the current
			// limit and printer set. Unaccepted selections made before going Back are lost.
			printerPageHeader.Description = "Select up to " + myFeatures.XMLPrinterCount.ToString() + " printers from the list below for EASYLABEL XML support.";
			printerNameListBox.Items.Clear();
            axELabelPrinter1 = new ELabelPrinterClass();
            // Printer indexes run from 1 to Count inclusive.
            for (short i = 1; i <= axELabelPrinter1.Count; i++)
            {
                axELabelPrinter1.PrinterIndex = i;
                // Indexes whose name is blank are skipped, so the list can hold fewer entries than
                // Count.
                if (axELabelPrinter1.PrinterName != "")
                {
                    printerNameListBox.Items.Add(axELabelPrinter1.PrinterName);
                }
            }
			// Reselects saved printers by exact name. The default constructor passes one empty
			// name, which matches nothing because blank names are never listed.
			for(short i=0;i<printerNameListBox.Items.Count;i++)
			{
				// The break stops at the first matching saved name, so duplicates in
				// selectedPrinters select an item only once.
				for(short j=0;j<selectedPrinters.Length;j++)
				{
					if(selectedPrinters[j] == printerNameListBox.Items[i].ToString())
					{
						printerNameListBox.SetSelected(i,true);
						break;
					}
				}
			}

        }
        private void printersPage_CloseFromNext(object sender, Briverix.XML.Gui.Wizard.PageEventArgs e)
        {
			// The limit comes from the licensed feature set.
			if(printerNameListBox.SelectedItems.Count > myFeatures.XMLPrinterCount)
			{
				MessageBox.Show("You have selected more printers than what is allowed. Please select up to " + myFeatures.XMLPrinterCount + " printers from the list.", "Too Many Printers Selected", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// For example, with a limit of 2 and three printers selected, the message appears
				// and the wizard stays here. The field keeps its earlier set. Selecting none
				// passes and stores an empty array.
				e.Page = this.printersPage;
			}
			else
			{
				// This local hides the field and is stored into it only after the count passes, so
				// returning to the page preselects the last accepted set.
				string[] selectedPrinters = new string[printerNameListBox.SelectedItems.Count];
				for(short i=0;i<printerNameListBox.SelectedItems.Count;i++)
				{
					selectedPrinters[i] = printerNameListBox.SelectedItems[i].ToString();
				}
				this.selectedPrinters = selectedPrinters;
			}
		}

        private void otherOptionsPage_ShowFromNext(object sender, System.EventArgs e)
        {
            // Next stays disabled until a path is typed or browsed; whether the folder exists is
            // checked only on leaving the page.
            if (monitoredPathTextBox.Text == "")
                wizard1.NextEnabled = false;
        }

        private void pathButton_Click(object sender, System.EventArgs e)
        {
            // A cancelled dialog keeps the typed path.
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                monitoredPathTextBox.Text = folderBrowserDialog1.SelectedPath;
            // This also re-enables Next after a cancelled dialog when a path was already typed.
            if (monitoredPathTextBox.Text != "")
                wizard1.NextEnabled = true;
        }

        private void monitoredPathTextBox_TextChanged(object sender, System.EventArgs e)
        {
            // Next is enabled on any edit, including one that empties the box. An empty or missing
            // folder is then stopped by otherOptionsPage_CloseFromNext, because Directory.Exists
            // returns false for it.
            wizard1.NextEnabled = true;
        }

        /// <summary>
        /// The checks run in order: path, then port, then timeout. The first failure shows its
        /// message and ends the checks.
        /// </summary>
        private void otherOptionsPage_CloseFromNext(object sender, Briverix.XML.Gui.Wizard.PageEventArgs e)
        {
            if (!Directory.Exists(monitoredPathTextBox.Text))
            {
                MessageBox.Show("The path: " + monitoredPathTextBox.Text + " was not found. Please select a valid path.", "Path Not Found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Setting e.Page to the current page keeps the wizard from advancing.
                e.Page = otherOptionsPage;
            }
            else if (CheckForValidNumericData(portTextBox, "Incorrect Port Number", "The port number must be between 1 and 65535.", otherOptionsPage, e))
            {
                // The timeout is checked only when the port passed, so at most one message box
                // appears. Both boxes are checked even with port monitoring off, because
                // finishPage_CloseFromNext converts both to Int32 regardless.
                CheckForValidNumericData(portTimeoutTextBox, "Incorrect Port Timeout", "The port timeout must be between 1 and 65535.", otherOptionsPage, e);
            }
        }

        private void MonitorPortCheckbox_CheckedChanged(object sender, System.EventArgs e)
        {
            // These four assignments match the ones in the constructor. Disabled boxes keep their
            // text, which is still validated and saved.
            portTextBox.Enabled = MonitorPortCheckbox.Checked;
            portTimeoutTextBox.Enabled = MonitorPortCheckbox.Checked;
            label1.Enabled = MonitorPortCheckbox.Checked;
            label2.Enabled = MonitorPortCheckbox.Checked;
        }

        /// <summary>
        /// Returns true if the box holds a number from 1 to 65535. Otherwise it shows the message,
        /// sets e.Page so the wizard stays on nextPage, and returns false.
        /// </summary>
        private bool CheckForValidNumericData(TextBox textBoxToCheck, string MessageBoxTitle, string MessageBoxText, WizardPage nextPage, Briverix.XML.Gui.Wizard.PageEventArgs e)
        {
            try
            {
                // For example, "9100" gives 9100. Text such as "abc" or an empty box raises
                // FormatException, and "70000" or "-5" raises OverflowException. The number itself
                // is not needed, because only success matters.
                UInt16 number = Convert.ToUInt16(textBoxToCheck.Text);
                // Zero converts cleanly, so it is raised as a FormatException with the matched
                // message to get the same prompt as text that is not a number. Accepted range is 1
                // to 65535.
                if (number == 0)
                    throw new FormatException("Input string was not in a correct format.");
                return true;
            }
            catch (Exception exc)
            {
                // Only format and overflow errors count as bad input, which includes the zero
                // rejected above, whatever language their messages are in. Any other exception is
                // rethrown to the caller.
                if (exc is FormatException || exc is OverflowException)
                {
                    MessageBox.Show(MessageBoxText, MessageBoxTitle);
                    // The caller passes the page being left, so the wizard stays on it.
                    e.Page = nextPage;
                }
                else
                    throw (exc);
            }
            // This is reached only after a format or overflow error has been reported.
            return false;
        }

        private void summaryPage_Enter(object sender, System.EventArgs e)
        {
            summaryPrintersListBox.Items.Clear();
            // This reads the live selection, which the printers page has just limited to the
            // allowed count when the user arrived by Next.
            for (short i = 0; i < printerNameListBox.SelectedItems.Count; i++)
            {
                summaryPrintersListBox.Items.Add(printerNameListBox.SelectedItems[i]);
            }
	        if(MonitorPortCheckbox.Checked)
			{
				summaryPortTextBox.Show();
				summaryPortTimeoutTextBox.Show();
				label4.Show();
				label5.Show();
				summaryPortTextBox.Text = portTextBox.Text;
				summaryPortTimeoutTextBox.Text = portTimeoutTextBox.Text;
			}
			else
			{
				// When port monitoring is off, the port and timeout are only hidden here. Finish
				// still saves both values.
				summaryPortTextBox.Hide();
				summaryPortTimeoutTextBox.Hide();
				label4.Hide();
				label5.Hide();
			}
			// The summary checkboxes are disabled copies of the option checkboxes and are never
			// read back.
			summaryDeleteXMLFilesCheckBox.Checked = deleteXMLFilesCheckBox.Checked;
			summaryIgnoreFieldErrorsCheckbox.Checked = ignoreFieldErrorsCheckBox.Checked;
			summaryPathTextBox.Text = monitoredPathTextBox.Text;
            
            
        }


        private void finishPage_ShowFromNext(object sender, System.EventArgs e)
        {
            wizard1.BackEnabled = showBackButtonOnFinish;
        }

        private void finishPage_CloseFromNext(object sender, Briverix.XML.Gui.Wizard.PageEventArgs e)
        {
            EasylabelXMLConfiguration configuration = new EasylabelXMLConfiguration(true);
            configuration.DeleteXMLFiles = deleteXMLFilesCheckBox.Checked;
            configuration.MonitoredPath = monitoredPathTextBox.Text;
            // The conversion succeeds for any value CheckForValidNumericData accepted, which is 1
            // to 65535.
            configuration.MonitoredPort = Convert.ToInt32(portTextBox.Text);
            configuration.Timeout = Convert.ToInt32(portTimeoutTextBox.Text);
            configuration.IsPortMonitored = MonitorPortCheckbox.Checked;
			configuration.AreFieldErrorsIgnored = ignoreFieldErrorsCheckBox.Checked;
            // The summary list box holds the printers chosen on the printers page, filled each
            // time the summary page is entered.
            string[] selectedPrinters = new string[summaryPrintersListBox.Items.Count];
            for (short i = 0; i < summaryPrintersListBox.Items.Count; i++)
            {
                selectedPrinters[i] = summaryPrintersListBox.Items[i].ToString();
            }
            configuration.Printers = selectedPrinters;
            // The configuration is written before the DTD copy. If a file step below throws, the
            // settings stay saved and SetupFinished is not raised.
            configuration.Write();
            string MonitoredPath = configuration.MonitoredPath;
            // A trailing backslash is added so the comparison with the application path and the
            // file name join both work, e.g. "C:\Jobs" becomes "C:\Jobs\label.dtd".
            if (!MonitoredPath.EndsWith("\\"))
                MonitoredPath += "\\";
            // appPath is joined straight to "label.dtd" and compared with the backslash-terminated
            // MonitoredPath. Both depend on appPath ending in a backslash.
            string appPath = Briverix.Easylabel.CSharpLibrary.EasylabelAppPath.AppPath();
            // The comparison ignores case. When the monitored folder is the application folder,
            // copying label.dtd onto itself would fail, so the copy is skipped.
            if (appPath.ToUpper() != MonitoredPath.ToUpper())
            {
                string DTDFileName = MonitoredPath + "label.dtd";
                // File.Copy with overwrite fails on a read-only target, and a previous run leaves
                // it read-only, so the attribute is cleared first.
                if (File.Exists(DTDFileName))
                    File.SetAttributes(DTDFileName, FileAttributes.Normal);
                File.Copy(appPath + "label.dtd", DTDFileName, true);
                // The copy is marked read-only, and the next Finish clears that attribute before
                // copying again.
                File.SetAttributes(DTDFileName, FileAttributes.ReadOnly);
            }
            // This is raised only after every step above has completed without an exception.
            OnSetupFinished(EventArgs.Empty);
        }

        /// <summary>
        /// With no subscribers, nothing happens. Derived classes can override this to act when
        /// setup finishes.
        /// </summary>
        protected virtual void OnSetupFinished(EventArgs e)
        {
            if(SetupFinished != null)
                SetupFinished(this, e);
        }
	}

}
