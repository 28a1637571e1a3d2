using System;
using System.Drawing;
using Briverix.Easylabel.CSharpLibrary;
using Briverix.Easylabel.Initialize;

namespace Briverix.Easylabel.Features
{
    /// <summary>
    /// Draws the splash screen: the edition, version and printer counts on a plain background.
    /// </summary>
    public class SplashScreen
    {
        public Bitmap GetSplashScreen(ProgramType programType, string versionLabel,
                                      int xmlPrinterCount, int netPrintServerPrinterCount)
        {
            if (StartUp.MSGStrings == null)
            {
                StartUp.StartEasy();
            }
            string text = String.Join(Environment.NewLine, EasylabelAboutBox.DescriptionLines(StartUp.MSGStrings,
                programType, versionLabel, xmlPrinterCount, netPrintServerPrinterCount).ToArray());
            Bitmap splash = new Bitmap(400, 200);
            using (Graphics graphics = Graphics.FromImage(splash))
            using (Font font = new Font(FontFamily.GenericSansSerif, 14f))
            {
                graphics.Clear(Color.White);
                graphics.DrawString(text, font, Brushes.Black, new RectangleF(20, 20, 360, 160));
            }
            return splash;
        }
    }
}
