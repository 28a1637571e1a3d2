using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// Runs code that may open modal dialogs (message boxes) on this thread and closes each one,
/// returning their captions.
/// </summary>
public static class Dialogs
{
    public static List<string> CloseWhile(Action action)
    {
        List<string> captions = new List<string>();
        Timer timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
            {
                captions.Add(form.Text);
                form.Close();
            }
        };
        timer.Start();
        try
        {
            action();
        }
        finally
        {
            timer.Dispose();
        }
        return captions;
    }
}
