/*
 * Tests the shared library: `StartUp.StartEasy` loading the language from the registry,
 * `ConfigSettings` reading and writing the appSettings of a config file, the edition and language
 * converters, and `LanguageEnum` scanning the current directory. The assembly attribute turns off
 * parallel runs across all the tests, because they change the same registry key, the edition file,
 * the current directory and PATH.
 */
using System;
using System.IO;
using System.Linq;
using Briverix.Easylabel.CSharpLibrary;
using Briverix.Easylabel.Initialize;
using Briverix.Easylabel.Language;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SharedLibraryTests
{
    [Fact]
    public void StartEasyLoadsTheRegistryLanguage()
    {
        // `StartEasy` reports success and loads `english.uni`, the language chosen in the
        // registry.
        Assert.True(StartUp.StartEasy());
        Assert.EndsWith("english.uni", StartUp.MSGStrings.LanguageFileName);
        Assert.Equal("Gold", StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGGOLD));
        Assert.Equal("6.0.0", StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGVERSIONID));

        // A separate `MessageStrings` instance, reloaded by file name, gives the same translation.
        MessageStrings messages = new MessageStrings("english");
        messages.ChangeLanguageFile("english");
        Assert.Equal("Gold", messages.GetTranslation(MessageStrings.MessageID.MSGGOLD));
    }

    [Fact]
    public void ConfigSettingsReadsWritesAndAddsSettings()
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "<configuration><appSettings><add key=\"A\" value=\"1\"/></appSettings></configuration>");
        ConfigSettings settings = new ConfigSettings(file);
        Assert.Equal("1", settings.ReadSetting("A"));
        // `WriteSetting` both replaces an existing key and adds a missing one. The fresh instances
        // below show both changes reached the file.
        settings.WriteSetting("A", "2");
        settings.WriteSetting("B", "3");
        Assert.Equal("2", new ConfigSettings(file).ReadSetting("A"));
        Assert.Equal("3", new ConfigSettings(file).ReadSetting("B"));
        Assert.Throws<InvalidOperationException>(() => settings.ReadSetting("C"));

        // The same `settings` object sees the rewritten file, so each call reads the file again.
        // Without appSettings, both reading and writing throw `InvalidOperationException`.
        File.WriteAllText(file, "<configuration/>");
        Assert.Throws<InvalidOperationException>(() => settings.ReadSetting("A"));
        Assert.Throws<InvalidOperationException>(() => settings.WriteSetting("A", "1"));
        File.Delete(file);
        // `Assert.Throws` needs the exact type, so a missing file must raise `System.Exception`
        // itself.
        Assert.Throws<Exception>(() => settings.ReadSetting("A"));
    }

    [Fact]
    public void ConvertersGiveTranslatedNamesAndFileNames()
    {
        StartUp.StartEasy();
        Assert.Equal("Platinum Demo", new ProgramTypeConverter(ProgramType.PlatinumDemo).ToString());
        Assert.Equal("Start", new ProgramTypeConverter(ProgramType.GodexStart).ToString());
        Assert.Equal("Invalid", new ProgramTypeConverter(ProgramType.Invalid).ToString());

        Assert.Equal("German", new UserInterfaceLanguageTypeConverter(UserInterfaceLanguageType.German).ToString());
        Assert.Equal("Czech", new UserInterfaceLanguageTypeConverter(UserInterfaceLanguageType.Czech).ToString());
        Assert.Equal("All Languages", new UserInterfaceLanguageTypeConverter(UserInterfaceLanguageType.AllLanguages).ToString());
        // File names are not the display names: Hungarian maps to "hungary", and AllLanguages
        // falls back to "english".
        Assert.Equal("czech", new UserInterfaceLanguageTypeConverter(UserInterfaceLanguageType.Czech).ConvertLanguageTypeToFileName());
        Assert.Equal("hungary", new UserInterfaceLanguageTypeConverter(UserInterfaceLanguageType.Hungarian).ConvertLanguageTypeToFileName());
        Assert.Equal("english", new UserInterfaceLanguageTypeConverter(UserInterfaceLanguageType.AllLanguages).ConvertLanguageTypeToFileName());
    }

    [Fact]
    public void LanguageEnumFindsLanguageAndHelpFiles()
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(folder);
        string appPath = EasylabelAppPath.AppPath();
        File.Copy(Path.Combine(appPath, "english.uni"), Path.Combine(folder, "english.uni"));
        File.WriteAllText(Path.Combine(folder, "helpGerm.chm"), "");
        File.WriteAllText(Path.Combine(folder, "helpXxxx.chm"), "");
        string current = Directory.GetCurrentDirectory();
        try
        {
            // `LanguageEnum` scans the current directory, so the test switches to a folder holding
            // one language file and two help files. Only `helpGerm.chm` is recognised, as
            // "german". The `finally` block restores the directory and deletes the folder.
            Directory.SetCurrentDirectory(folder);
            LanguageEnum languages = new LanguageEnum();
            Assert.Equal(new[] { "english" }, languages.LanguageModuleNameList);
            Assert.Single(languages.LanguageIconList);
            Assert.Equal(new[] { "german" }, languages.HelpFileModuleNameList);
        }
        finally
        {
            Directory.SetCurrentDirectory(current);
            Directory.Delete(folder, true);
        }
    }
}
