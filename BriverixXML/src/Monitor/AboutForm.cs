using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Briverix.XML.Monitor
{
  /// <summary>
  /// Summary description for AboutForm.
  /// </summary>
  public class AboutForm : System.Windows.Forms.Form
  {
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Button okButton;
    private System.Windows.Forms.Label versionNumberLabel;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    public AboutForm()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // The components container is only created when the designer adds components, so it may
      // still be null here.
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
      this.label1 = new System.Windows.Forms.Label();
      this.versionNumberLabel = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.okButton = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(120, 32);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(144, 32);
      this.label1.TabIndex = 0;
      this.label1.Text = "EASYLABEL XML Monitor";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // versionNumberLabel
      // 
      this.versionNumberLabel.Location = new System.Drawing.Point(128, 83);
      this.versionNumberLabel.Name = "versionNumberLabel";
      this.versionNumberLabel.Size = new System.Drawing.Size(128, 16);
      this.versionNumberLabel.TabIndex = 1;
      this.versionNumberLabel.Text = "Version 5.13.3.1656";
      this.versionNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(124, 123);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(136, 32);
      this.label3.TabIndex = 2;
      this.label3.Text = "Copyright (c) 2005-2007, Briverix Systems, Inc.";
      // 
      // okButton
      // 
      this.okButton.Location = new System.Drawing.Point(160, 179);
      this.okButton.Name = "okButton";
      this.okButton.Size = new System.Drawing.Size(64, 32);
      this.okButton.TabIndex = 3;
      this.okButton.Text = "OK";
      this.okButton.Click += new System.EventHandler(this.okButton_Click);
      // 
      // AboutForm
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(384, 262);
      this.Controls.Add(this.okButton);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.versionNumberLabel);
      this.Controls.Add(this.label1);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "AboutForm";
      this.ShowInTaskbar = false;
      this.Text = "About EASYLABEL XML Monitor";
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Closing the form ends the dialog, whether it was shown modally or not.
    /// </summary>
    private void okButton_Click(object sender, EventArgs e)
    {
      Close();
    }
  }
}
