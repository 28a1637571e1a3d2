/*
 * A launcher window whose two buttons each open a WibuKey control-panel view and then end the
 * application. The constructor replaces the designer's captions, title and icon with translated
 * strings and a program-type icon; each click handler starts its target and then calls
 * Application.Exit, so the form serves a single choice.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Briverix.Easylabel.OSVersion;
using Briverix.Easylabel.SoftwareProtection.WibuKey;

using Briverix.Easylabel.Features;
using Briverix.Easylabel.Initialize;
using Briverix.Easylabel.Language;

namespace WibukeyCPL
{
    public partial class LauncherForm : Form
    {
        public LauncherForm()
        {
            InitializeComponent();

            // Called before the lines below that read StartUp.MSGStrings for the translated
            // captions.
            StartUp.StartEasy();
            EasylabelFeatures features = new EasylabelFeatures(false);
            this.Text = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGMENUSENTINELSETTINGS);
            this.Icon = ProgramIcon.GetProgramIcon(features.TheEasylabelProgramType);
            displayKeySettingsButton.Text = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGLOCALSENTINELINFO);
            createRemoteContextFileButton.Text = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGBUTTONGETCONTEXT);
        }

        private void displayKeySettingsButton_Click(object sender, EventArgs e)
        {
            string appname = "wibuke32.cpl";
            // Keeps the 32-bit applet name unless the OS reports 64-bit, in which case the 64-bit
            // applet is started instead.
            if (new RunningOSVersion().OSIs64Bit)
            {
                appname = "wibuke64.cpl";
            }
            System.Diagnostics.Process.Start(appname);
            // The started applet runs as its own process, so the launcher can exit right after
            // starting it.
            Application.Exit();
        }

        private void createRemoteContextFileButton_Click(object sender, EventArgs e)
        {
            // The same context-page flag is passed for both arguments.
            new WibukeyControlPanel().ShowCplPage(CONTROLPANEL_FLAGS.PAGE_CONTEXT, CONTROLPANEL_FLAGS.PAGE_CONTEXT);
            Application.Exit();
        }

    }
}
