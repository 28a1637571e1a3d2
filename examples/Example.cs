using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// What the native label program does with the feature bridge: initialize it, ask for the
/// edition, some features and limits, show the about box, and take the program icon and the
/// splash screen.
/// </summary>
static unsafe class Example
{
    [STAThread]
    static void Main()
    {
        Module1.InitializeEasylabelFeatures(0, 0, 0);
        int max;
        Console.WriteLine("EasylabelProgramType: " + Module1.EasylabelProgramType());
        Console.WriteLine("AllowXML: " + Module1.AllowXML());
        Console.WriteLine("DatabaseSupport: " + Module1.DatabaseSupport());
        Console.WriteLine("DemoTextOverlay: " + Module1.DemoTextOverlay());
        Console.WriteLine("XMLPrinterCount: " + Module1.XMLPrinterCount());
        Console.WriteLine("AvailablePrinterDrivers: " + Module1.AvailablePrinterDrivers());
        Console.WriteLine("FieldSources: " + Module1.FieldSources());
        Console.WriteLine("NumberofFieldsIsLimited: " + Module1.NumberofFieldsIsLimited(&max) + ", max " + max);
        Console.WriteLine("NumberofLabelsPrintedIsLimited: " + Module1.NumberofLabelsPrintedIsLimited(&max) + ", max " + max);
        Console.WriteLine("CompanyContactInformation: " + Module1.CompanyContactInformation());

        IntPtr version = Marshal.StringToHGlobalAnsi("6.0.0");
        Module1.ShowAboutBox(null, (sbyte*)version);
        Application.DoEvents();
        foreach (Form form in Application.OpenForms)
            Console.WriteLine("ShowAboutBox: a window titled \"" + form.Text + "\"");
        Console.WriteLine("ProgramIcon: " + ((IntPtr)Module1.ProgramIcon() != IntPtr.Zero ? "an icon handle" : "none"));
        Console.WriteLine("SplashScreen: " + ((IntPtr)Module1.SplashScreen((sbyte*)version) != IntPtr.Zero ? "a bitmap handle" : "none"));
    }
}
