using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;

/// <summary>
/// The user's own XML Monitor settings (HKCU) and edition file as the tests found them: a test that
/// changes either calls Keep first and Restore when it is done.
/// </summary>
public static class UserSettings
{
    const string MonitorKey = "Software\\Briverix\\XML Monitor";
    static bool kept;
    static string edition;
    static Dictionary<string, object> monitorValues;

    public static void Keep()
    {
        if (kept)
            return;
        kept = true;
        edition = File.Exists(SoftwareProtectionTests.EditionFile) ? File.ReadAllText(SoftwareProtectionTests.EditionFile) : null;
        RegistryKey key = Registry.CurrentUser.OpenSubKey(MonitorKey);
        monitorValues = (key == null) ? null : key.GetValueNames().ToDictionary(name => name, name => key.GetValue(name));
    }

    public static void Restore()
    {
        if (edition == null)
            File.Delete(SoftwareProtectionTests.EditionFile);
        else
            File.WriteAllText(SoftwareProtectionTests.EditionFile, edition);
        Registry.CurrentUser.DeleteSubKeyTree(MonitorKey, false);
        if (monitorValues != null)
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey(MonitorKey);
            foreach (KeyValuePair<string, object> value in monitorValues)
                key.SetValue(value.Key, value.Value);
            // Mono writes the registry to disk later; other processes read it from there.
            key.Flush();
        }
    }
}
