/*
 * Shows a dialog in which the user picks which edition of the program to run. The constructor
 * fills every caption from StartUp.MSGStrings, hides the printer-brand editions for a reseller
 * key, checks the button matching the Version passed in and seeds SelectedType with that Version.
 * Clicking OK copies the checked button into SelectedType and closes the form, and the caller
 * reads SelectedType afterwards. Closing the window any other way skips that copy, so SelectedType
 * keeps the Version from the constructor.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Briverix.Easylabel.CSharpLibrary;
using Briverix.Easylabel.Initialize;
using Briverix.Easylabel.Language;

namespace Briverix.Easylabel.SoftwareProtection
{
	/// <summary>
	/// Summary description for ResellerForm.
	/// </summary>
	public class ResellerForm : Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.RadioButton multiUserRadioButton;
		private System.Windows.Forms.RadioButton platinumRadioButton;
		private System.Windows.Forms.RadioButton goldRadioButton;
		private System.Windows.Forms.RadioButton silverRadioButton;
		private System.Windows.Forms.RadioButton terminalServerRadioButton;
		private System.Windows.Forms.RadioButton printOnlyRadioButton;
		private System.Windows.Forms.RadioButton platinumDemoRadioButton;
		private System.Windows.Forms.RadioButton briverixStartRadioButton;
		private System.Windows.Forms.RadioButton tradexStartRadioButton;
		private System.Windows.Forms.RadioButton godexStartRadioButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.TextBox descriptionTextBox;
		/// <summary>
		/// The dialog's result is public so the caller can read it after the form closes. It starts
		/// as the constructor's Version and is overwritten only by SetSelectedType.
		/// </summary>
		public ProgramType SelectedType;
		private System.Windows.Forms.RadioButton tradexStartApolloOnlyRadioButton;
		private System.Windows.Forms.RadioButton tradexStartFargoOnlyRadioButton;
		private System.Windows.Forms.RadioButton tradexStartTSCOnlyRadioButton;
		private System.Windows.Forms.RadioButton netPrintServerRadioButton;
        private RadioButton microplexStartRadioButton;		

		/// <summary>
		/// KeyType only decides which buttons are offered, and only the value Reseller changes
		/// anything. Version decides which button starts checked and the starting value of
		/// SelectedType.
		/// </summary>
		public ResellerForm(ProgramType KeyType, ProgramType Version)
		{
			// This must run first because it creates every control the following lines use. The
			// designer captions it sets are then overwritten with translated text from
			// StartUp.MSGStrings.
			InitializeComponent();

			Text = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGEASYLABELVERSIONSELECT);
			descriptionTextBox.Text = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGRESELLERSELECTIONTEXT);
			okButton.Text = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGOK);
			multiUserRadioButton.Text = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGMULTIUSER);
			platinumRadioButton.Text = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGPLATINUM);
            goldRadioButton.Text = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGGOLD);
            silverRadioButton.Text = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGSILVER);
			terminalServerRadioButton.Text = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGTERMINALSERVER);
			printOnlyRadioButton.Text = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGPRINTONLY);
			platinumDemoRadioButton.Text = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGPLATINUMDEMO);
			briverixStartRadioButton.Text = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGTHAROSTART);
			tradexStartRadioButton.Text = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGTRADEXSTART);
			tradexStartApolloOnlyRadioButton.Text = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGTRADEXSTARTCABONLY);
			tradexStartFargoOnlyRadioButton.Text = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGTRADEXSTARTDATAMAXONLY);
			tradexStartTSCOnlyRadioButton.Text = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGTRADEXSTARTTSCONLY);
			godexStartRadioButton.Text = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGGODEXSTART);
			netPrintServerRadioButton.Text = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGNETPRINTSERVER);
            microplexStartRadioButton.Text = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGMICROPLEXSTART);            

			// A reseller key is offered only the general editions. The printer-brand Start
			// editions and Net Print Server are disabled and hidden, while Briverix Start stays
			// available. This block must run before SetRadioButtonForVersion, which reads Enabled
			// to decide whether to fall back.
			if (KeyType == ProgramType.Reseller)
			{
				netPrintServerRadioButton.Enabled = false;
				netPrintServerRadioButton.Visible = false;
				tradexStartRadioButton.Enabled = false;
                godexStartRadioButton.Enabled = false;          
				tradexStartApolloOnlyRadioButton.Enabled = false;
				tradexStartFargoOnlyRadioButton.Enabled = false;
				tradexStartTSCOnlyRadioButton.Enabled = false;
				godexStartRadioButton.Visible = false;
				tradexStartRadioButton.Visible = false;
				tradexStartApolloOnlyRadioButton.Visible = false;
				tradexStartFargoOnlyRadioButton.Visible = false;
				tradexStartTSCOnlyRadioButton.Visible = false;
                microplexStartRadioButton.Enabled = false; 
                microplexStartRadioButton.Visible = false;
			}

			SetRadioButtonForVersion(Version);
			// SelectedType gets Version itself, not any Platinum fallback. With a reseller key and
			// Version GodexStart, Platinum is shown checked, but SelectedType stays GodexStart
			// until OK runs SetSelectedType.
			SelectedType = Version;
		}

		/// <summary>
		/// Checks the button matching Version. For a Start edition whose button is disabled,
		/// Platinum is checked instead; for example, GodexStart with a reseller key shows Platinum.
		/// A Version with no case here, such as Reseller or BriverixSuper, leaves every button
		/// unchecked.
		/// </summary>
		private void SetRadioButtonForVersion(ProgramType Version)
		{
			// All the radio buttons sit directly on the form with default AutoCheck, so setting
			// Checked on one clears the others. Only the Start editions test Enabled before
			// checking; every other case checks its button directly.
			switch (Version)
			{
				case ProgramType.GodexStart:
					if (godexStartRadioButton.Enabled)
						godexStartRadioButton.Checked = true;
					else
						platinumRadioButton.Checked = true;
					break;
                
				case ProgramType.Gold:
					goldRadioButton.Checked = true;
					break;
				case ProgramType.MultiUser:
					multiUserRadioButton.Checked = true;
					break;
				case ProgramType.NetPrintServer:
					netPrintServerRadioButton.Checked = true;
					break;
				case ProgramType.Platinum:
					platinumRadioButton.Checked = true;
					break;
				case ProgramType.PlatinumDemo:
					platinumDemoRadioButton.Checked = true;
					break;
				case ProgramType.PrintOnly:
					printOnlyRadioButton.Checked = true;
					break;
				case ProgramType.Silver:
					silverRadioButton.Checked = true;
					break;
				case ProgramType.TerminalServer:
					terminalServerRadioButton.Checked = true;
					break;
				// With a reseller key this button stays enabled, so BriverixStart is shown checked
				// here rather than falling back to Platinum.
				case ProgramType.BriverixStart:
					if (briverixStartRadioButton.Enabled)
						briverixStartRadioButton.Checked = true;
					else
						platinumRadioButton.Checked = true;
					break;
				case ProgramType.TradexStart:
					if (tradexStartRadioButton.Enabled)
						tradexStartRadioButton.Checked = true;
					else
						platinumRadioButton.Checked = true;
					break;
                case ProgramType.MicroplexStart:
                    if (microplexStartRadioButton.Enabled)
                        microplexStartRadioButton.Checked = true;
                    else
                        platinumRadioButton.Checked = true;
                    break;
				case ProgramType.TradexStartApolloOnly:
					if (tradexStartApolloOnlyRadioButton.Enabled)
						tradexStartApolloOnlyRadioButton.Checked = true;
					else
						platinumRadioButton.Checked = true;
					break;
				case ProgramType.TradexStartFargoOnly:
					if (tradexStartFargoOnlyRadioButton.Enabled)
						tradexStartFargoOnlyRadioButton.Checked = true;
					else
						platinumRadioButton.Checked = true;
					break;
				case ProgramType.TradexStartTSCOnly:
					if (tradexStartTSCOnlyRadioButton.Enabled)
						tradexStartTSCOnlyRadioButton.Checked = true;
					else
						platinumRadioButton.Checked = true;
					break;
			}
		}

		/// <summary>
		/// This handler is wired to okButton.Click in InitializeComponent. SetSelectedType must run
		/// before Close so the choice is stored by the time the caller reads SelectedType.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			SetSelectedType();
			Close();
		}

		/// <summary>
		/// Each button is tested with independent ifs rather than else-if. Since the buttons are
		/// mutually exclusive, at most one test matches, and if none is checked SelectedType keeps
		/// the Version given to the constructor.
		/// </summary>
		private void SetSelectedType()
		{
			if (godexStartRadioButton.Checked)
				SelectedType = ProgramType.GodexStart;
			if (goldRadioButton.Checked)
				SelectedType = ProgramType.Gold;
			if (tradexStartRadioButton.Checked)
				SelectedType = ProgramType.TradexStart;
			if (tradexStartApolloOnlyRadioButton.Checked)
				SelectedType = ProgramType.TradexStartApolloOnly;
			if (tradexStartFargoOnlyRadioButton.Checked)
				SelectedType = ProgramType.TradexStartFargoOnly;
			if (tradexStartTSCOnlyRadioButton.Checked)
				SelectedType = ProgramType.TradexStartTSCOnly;
			if (briverixStartRadioButton.Checked)
				SelectedType = ProgramType.BriverixStart;
            if (microplexStartRadioButton.Checked)
                SelectedType = ProgramType.MicroplexStart;
            if (silverRadioButton.Checked)
                SelectedType = ProgramType.Silver;
			if (multiUserRadioButton.Checked)
				SelectedType = ProgramType.MultiUser;
			if (platinumRadioButton.Checked)
				SelectedType = ProgramType.Platinum;
			if (platinumDemoRadioButton.Checked)
				SelectedType = ProgramType.PlatinumDemo;
			if (terminalServerRadioButton.Checked)
				SelectedType = ProgramType.TerminalServer;
			if (printOnlyRadioButton.Checked)
				SelectedType = ProgramType.PrintOnly;
			if (netPrintServerRadioButton.Checked)
				SelectedType = ProgramType.NetPrintServer;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a true disposing argument, from an explicit Dispose call, releases the
			// components container, and the null check covers a form where it was never assigned.
			// base.Dispose runs in both cases so the form itself is still torn down.
			if( disposing )
			{
				if(components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResellerForm));
            this.multiUserRadioButton = new System.Windows.Forms.RadioButton();
            this.platinumRadioButton = new System.Windows.Forms.RadioButton();
            this.goldRadioButton = new System.Windows.Forms.RadioButton();
            this.silverRadioButton = new System.Windows.Forms.RadioButton();
            this.terminalServerRadioButton = new System.Windows.Forms.RadioButton();
            this.printOnlyRadioButton = new System.Windows.Forms.RadioButton();
            this.platinumDemoRadioButton = new System.Windows.Forms.RadioButton();
            this.briverixStartRadioButton = new System.Windows.Forms.RadioButton();
            this.tradexStartRadioButton = new System.Windows.Forms.RadioButton();
            this.godexStartRadioButton = new System.Windows.Forms.RadioButton();
            this.okButton = new System.Windows.Forms.Button();
            this.descriptionTextBox = new System.Windows.Forms.TextBox();
            this.tradexStartApolloOnlyRadioButton = new System.Windows.Forms.RadioButton();
            this.tradexStartFargoOnlyRadioButton = new System.Windows.Forms.RadioButton();
            this.tradexStartTSCOnlyRadioButton = new System.Windows.Forms.RadioButton();
            this.netPrintServerRadioButton = new System.Windows.Forms.RadioButton();
            this.microplexStartRadioButton = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            //
            //multiUserRadioButton
            //
            this.multiUserRadioButton.AutoSize = true;
            this.multiUserRadioButton.Location = new System.Drawing.Point(42, 105);
            this.multiUserRadioButton.Name = "multiUserRadioButton";
            this.multiUserRadioButton.Size = new System.Drawing.Size(72, 17);
            this.multiUserRadioButton.TabIndex = 0;
            this.multiUserRadioButton.TabStop = true;
            this.multiUserRadioButton.Text = "Multi-User";
            this.multiUserRadioButton.UseVisualStyleBackColor = true;
            //
            //platinumRadioButton
            //
            this.platinumRadioButton.AutoSize = true;
            this.platinumRadioButton.Location = new System.Drawing.Point(42, 128);
            this.platinumRadioButton.Name = "platinumRadioButton";
            this.platinumRadioButton.Size = new System.Drawing.Size(65, 17);
            this.platinumRadioButton.TabIndex = 1;
            this.platinumRadioButton.TabStop = true;
            this.platinumRadioButton.Text = "Platinum";
            this.platinumRadioButton.UseVisualStyleBackColor = true;
            //
            //goldRadioButton
            //
            this.goldRadioButton.AutoSize = true;
            this.goldRadioButton.Location = new System.Drawing.Point(42, 151);
            this.goldRadioButton.Name = "goldRadioButton";
            this.goldRadioButton.Size = new System.Drawing.Size(47, 17);
            this.goldRadioButton.TabIndex = 2;
            this.goldRadioButton.TabStop = true;
            this.goldRadioButton.Text = "Gold";
            this.goldRadioButton.UseVisualStyleBackColor = true;
            //
            //silverRadioButton
            //
            this.silverRadioButton.AutoSize = true;
            this.silverRadioButton.Location = new System.Drawing.Point(42, 174);
            this.silverRadioButton.Name = "silverRadioButton";
            this.silverRadioButton.Size = new System.Drawing.Size(51, 17);
            this.silverRadioButton.TabIndex = 3;
            this.silverRadioButton.TabStop = true;
            this.silverRadioButton.Text = "Silver";
            this.silverRadioButton.UseVisualStyleBackColor = true;
            //
            //terminalServerRadioButton
            //
            this.terminalServerRadioButton.AutoSize = true;
            this.terminalServerRadioButton.Location = new System.Drawing.Point(174, 105);
            this.terminalServerRadioButton.Name = "terminalServerRadioButton";
            this.terminalServerRadioButton.Size = new System.Drawing.Size(99, 17);
            this.terminalServerRadioButton.TabIndex = 4;
            this.terminalServerRadioButton.TabStop = true;
            this.terminalServerRadioButton.Text = "Terminal Server";
            this.terminalServerRadioButton.UseVisualStyleBackColor = true;
            //
            //printOnlyRadioButton
            //
            this.printOnlyRadioButton.AutoSize = true;
            this.printOnlyRadioButton.Location = new System.Drawing.Point(174, 128);
            this.printOnlyRadioButton.Name = "printOnlyRadioButton";
            this.printOnlyRadioButton.Size = new System.Drawing.Size(70, 17);
            this.printOnlyRadioButton.TabIndex = 5;
            this.printOnlyRadioButton.TabStop = true;
            this.printOnlyRadioButton.Text = "Print Only";
            this.printOnlyRadioButton.UseVisualStyleBackColor = true;
            //
            //platinumDemoRadioButton
            //
            this.platinumDemoRadioButton.AutoSize = true;
            this.platinumDemoRadioButton.Location = new System.Drawing.Point(174, 151);
            this.platinumDemoRadioButton.Name = "platinumDemoRadioButton";
            this.platinumDemoRadioButton.Size = new System.Drawing.Size(96, 17);
            this.platinumDemoRadioButton.TabIndex = 6;
            this.platinumDemoRadioButton.TabStop = true;
            this.platinumDemoRadioButton.Text = "Platinum Demo";
            this.platinumDemoRadioButton.UseVisualStyleBackColor = true;
            //
            //briverixStartRadioButton
            //
            this.briverixStartRadioButton.AutoSize = true;
            this.briverixStartRadioButton.Location = new System.Drawing.Point(42, 197);
            this.briverixStartRadioButton.Name = "briverixStartRadioButton";
            this.briverixStartRadioButton.Size = new System.Drawing.Size(78, 17);
            this.briverixStartRadioButton.TabIndex = 7;
            this.briverixStartRadioButton.TabStop = true;
            this.briverixStartRadioButton.Text = "Briverix Start";
            this.briverixStartRadioButton.UseVisualStyleBackColor = true;
            //
            //tradexStartRadioButton
            //
            this.tradexStartRadioButton.AutoSize = true;
            this.tradexStartRadioButton.Location = new System.Drawing.Point(42, 243);
            this.tradexStartRadioButton.Name = "tradexStartRadioButton";
            this.tradexStartRadioButton.Size = new System.Drawing.Size(83, 17);
            this.tradexStartRadioButton.TabIndex = 8;
            this.tradexStartRadioButton.TabStop = true;
            this.tradexStartRadioButton.Text = "Tradex Start";
            this.tradexStartRadioButton.UseVisualStyleBackColor = true;
            //
            //godexStartRadioButton
            //
            this.godexStartRadioButton.AutoSize = true;
            this.godexStartRadioButton.Location = new System.Drawing.Point(42, 220);
            this.godexStartRadioButton.Name = "godexStartRadioButton";
            this.godexStartRadioButton.Size = new System.Drawing.Size(81, 17);
            this.godexStartRadioButton.TabIndex = 9;
            this.godexStartRadioButton.TabStop = true;
            this.godexStartRadioButton.Text = "Godex Start";
            this.godexStartRadioButton.UseVisualStyleBackColor = true;
            //
            //okButton
            //
            this.okButton.Location = new System.Drawing.Point(148, 308);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(78, 33);
            this.okButton.TabIndex = 10;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            //
            //descriptionTextBox
            //
            this.descriptionTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.descriptionTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.descriptionTextBox.CausesValidation = false;
            this.descriptionTextBox.Location = new System.Drawing.Point(37, 26);
            this.descriptionTextBox.Multiline = true;
            this.descriptionTextBox.Name = "descriptionTextBox";
            this.descriptionTextBox.ReadOnly = true;
            this.descriptionTextBox.Size = new System.Drawing.Size(301, 50);
            this.descriptionTextBox.TabIndex = 11;
            this.descriptionTextBox.Text = "This version is used by reseller for the purpose of demonstration only. Please se" +
                "lect a version to demonstrate from the choices below and click OK to continue.";
            //
            //tradexStartApolloOnlyRadioButton
            //
            this.tradexStartApolloOnlyRadioButton.AutoSize = true;
            this.tradexStartApolloOnlyRadioButton.Location = new System.Drawing.Point(174, 197);
            this.tradexStartApolloOnlyRadioButton.Name = "tradexStartApolloOnlyRadioButton";
            this.tradexStartApolloOnlyRadioButton.Size = new System.Drawing.Size(137, 17);
            this.tradexStartApolloOnlyRadioButton.TabIndex = 12;
            this.tradexStartApolloOnlyRadioButton.TabStop = true;
            this.tradexStartApolloOnlyRadioButton.Text = "Tradex Start (CAB Only)";
            this.tradexStartApolloOnlyRadioButton.UseVisualStyleBackColor = true;
            //
            //tradexStartFargoOnlyRadioButton
            //
            this.tradexStartFargoOnlyRadioButton.AutoSize = true;
            this.tradexStartFargoOnlyRadioButton.Location = new System.Drawing.Point(174, 220);
            this.tradexStartFargoOnlyRadioButton.Name = "tradexStartFargoOnlyRadioButton";
            this.tradexStartFargoOnlyRadioButton.Size = new System.Drawing.Size(158, 17);
            this.tradexStartFargoOnlyRadioButton.TabIndex = 13;
            this.tradexStartFargoOnlyRadioButton.TabStop = true;
            this.tradexStartFargoOnlyRadioButton.Text = "Tradex Start (Datamax Only)";
            this.tradexStartFargoOnlyRadioButton.UseVisualStyleBackColor = true;
            //
            //tradexStartTSCOnlyRadioButton
            //
            this.tradexStartTSCOnlyRadioButton.AutoSize = true;
            this.tradexStartTSCOnlyRadioButton.Location = new System.Drawing.Point(174, 243);
            this.tradexStartTSCOnlyRadioButton.Name = "tradexStartTSCOnlyRadioButton";
            this.tradexStartTSCOnlyRadioButton.Size = new System.Drawing.Size(137, 17);
            this.tradexStartTSCOnlyRadioButton.TabIndex = 14;
            this.tradexStartTSCOnlyRadioButton.TabStop = true;
            this.tradexStartTSCOnlyRadioButton.Text = "Tradex Start (TSC Only)";
            this.tradexStartTSCOnlyRadioButton.UseVisualStyleBackColor = true;
            //
            //netPrintServerRadioButton
            //
            this.netPrintServerRadioButton.AutoSize = true;
            this.netPrintServerRadioButton.Location = new System.Drawing.Point(174, 174);
            this.netPrintServerRadioButton.Name = "netPrintServerRadioButton";
            this.netPrintServerRadioButton.Size = new System.Drawing.Size(100, 17);
            this.netPrintServerRadioButton.TabIndex = 15;
            this.netPrintServerRadioButton.TabStop = true;
            this.netPrintServerRadioButton.Text = "Net Print Server";
            this.netPrintServerRadioButton.UseVisualStyleBackColor = true;
            //
            //microplexStartRadioButton
            //
            this.microplexStartRadioButton.AutoSize = true;
            this.microplexStartRadioButton.Location = new System.Drawing.Point(42, 266);
            this.microplexStartRadioButton.Name = "microplexStartRadioButton";
            this.microplexStartRadioButton.Size = new System.Drawing.Size(95, 17);
            this.microplexStartRadioButton.TabIndex = 16;
            this.microplexStartRadioButton.TabStop = true;
            this.microplexStartRadioButton.Text = "Microplex Start";
            this.microplexStartRadioButton.UseVisualStyleBackColor = true;
            //
            //ResellerForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(375, 353);
            this.Controls.Add(this.microplexStartRadioButton);
            this.Controls.Add(this.netPrintServerRadioButton);
            this.Controls.Add(this.tradexStartTSCOnlyRadioButton);
            this.Controls.Add(this.tradexStartFargoOnlyRadioButton);
            this.Controls.Add(this.tradexStartApolloOnlyRadioButton);
            this.Controls.Add(this.descriptionTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.godexStartRadioButton);
            this.Controls.Add(this.tradexStartRadioButton);
            this.Controls.Add(this.briverixStartRadioButton);
            this.Controls.Add(this.platinumDemoRadioButton);
            this.Controls.Add(this.printOnlyRadioButton);
            this.Controls.Add(this.terminalServerRadioButton);
            this.Controls.Add(this.silverRadioButton);
            this.Controls.Add(this.goldRadioButton);
            this.Controls.Add(this.platinumRadioButton);
            this.Controls.Add(this.multiUserRadioButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ResellerForm";
            this.Text = "EASYLABEL Version Selection";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
