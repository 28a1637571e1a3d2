/*
 * Calls the Module1 bridge through raw pointers: ISO calendar helpers, format-code mapping, text
 * replacement, replacement characters from the language file, printer offset checks, date
 * formatting and edition limits. Buffers that the bridge may replace or returns are allocated and
 * freed with Module1.malloc and Module1.free. Tests that depend on the edition call
 * StartUp.StartEasy, write the edition, and restore the user settings in a finally block.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Briverix.Easylabel.CSharpLibrary;
using Briverix.Easylabel.Initialize;
using Xunit;

public unsafe class FeatureBridgeTests
{
    /// <summary>
    /// Returns the success flag, the ISO week and the ISO year. The year goes by address because
    /// the ISO year can differ from the calendar year.
    /// </summary>
    static int[] WeekOfYear(int year, int month, int day)
    {
        int week = 0;
        int ok = Module1.iso_weekofyear(&week, &year, month, day);
        return new[] { ok, week, year };
    }

    [Fact]
    public void IsoWeeksAroundTheYearEnds()
    {
        Assert.Equal(53, Module1.iso_weeksinyear(2020));
        Assert.Equal(52, Module1.iso_weeksinyear(2021));
        // 2020 has 53 ISO weeks, so 31 December 2020 and Friday 1 January 2021 both fall in week
        // 53 of 2020. Monday 30 December 2024 opens week 1 of 2025. The invalid 29 February 2023
        // returns 0 and leaves the week and year as passed.
        Assert.Equal(new[] { 1, 53, 2020 }, WeekOfYear(2020, 12, 31));
        Assert.Equal(new[] { 1, 1, 2025 }, WeekOfYear(2024, 12, 30));
        Assert.Equal(new[] { 1, 53, 2020 }, WeekOfYear(2021, 1, 1));
        Assert.Equal(new[] { 1, 2, 2026 }, WeekOfYear(2026, 1, 5));
        Assert.Equal(new[] { 0, 0, 2023 }, WeekOfYear(2023, 2, 29));
    }

    [Fact]
    public void LeapYearsDayCountsAndDaysOfWeek()
    {
        // 1900 is divisible by 100 but not by 400, so it is not a leap year. Days of the week
        // count from Monday as 1, so Sunday 13 December 2026 gives 7.
        Assert.Equal(0, Module1.iso_leapyear(1900));
        Assert.Equal(1, Module1.iso_leapyear(2000));
        Assert.Equal(1, Module1.iso_leapyear(2024));
        Assert.Equal(0, Module1.iso_leapyear(2023));
        Assert.Equal(730486, Module1.iso_dateto_days(2001, 1, 1));
        Assert.Equal(1, Module1.iso_dayofweek(2001, 1, 1));
        Assert.Equal(7, Module1.iso_dayofweek(2026, 12, 13));
        Assert.Equal(4, Module1.iso_dayofweek(2024, 2, 29));
        Assert.Equal(1, Module1.iso_checkdate(2024, 2, 29));
        Assert.Equal(0, Module1.iso_checkdate(2024, 13, 1));
    }

    [Fact]
    public void CaseVariantCodesMapToTheirRegularCode()
    {
        // 99 is a sentinel: the failing call with the regular code 3 must leave the output
        // untouched.
        FormatCodes regular = (FormatCodes)99;
        Assert.Equal(1, Module1.GetRegularFormatCodeForCaseSensitiveFormatCode((FormatCodes)2, &regular));
        Assert.Equal((FormatCodes)0, regular);
        Assert.Equal(1, Module1.GetRegularFormatCodeForCaseSensitiveFormatCode((FormatCodes)37, &regular));
        Assert.Equal((FormatCodes)36, regular);
        regular = (FormatCodes)99;
        Assert.Equal(0, Module1.GetRegularFormatCodeForCaseSensitiveFormatCode((FormatCodes)3, &regular));
        Assert.Equal((FormatCodes)99, regular);
    }

    static sbyte* CString(string text)
    {
        byte[] bytes = Encoding.ASCII.GetBytes(text);
        sbyte* result = (sbyte*)Module1.malloc((uint)bytes.Length + 1);
        Marshal.Copy(bytes, 0, (IntPtr)result, bytes.Length);
        result[bytes.Length] = 0;
        return result;
    }

    [Fact]
    public void ConvertFunctionReplacesBothWays()
    {
        // The table holds two entries plus a terminator with code 38. Each string is copied with
        // its NUL into a fixed 30-byte field.
        ReplacementStrings* table = stackalloc ReplacementStrings[3];
        string[,] pairs = { { "dd", "%d" }, { "yyyy", "%Y" } };
        for (int i = 0; i < 2; i++)
        {
            table[i].Code = i;
            byte[] input = Encoding.ASCII.GetBytes(pairs[i, 0] + "\0"), replacement = Encoding.ASCII.GetBytes(pairs[i, 1] + "\0");
            Marshal.Copy(input, 0, (IntPtr)table[i].Input, input.Length);
            Marshal.Copy(replacement, 0, (IntPtr)table[i].Replacement, replacement.Length);
        }
        table[2].Code = 38;
        sbyte* text = CString("dd.dd.yyyy");
        // Direction 1 replaces each Input with its Replacement, turning "dd.dd.yyyy" into
        // "%d.%d.%Y", and direction 0 swaps them back. The result is read through text because the
        // pointer goes by address.
        Module1.ConvertFunction(&text, table, 1);
        Assert.Equal("%d.%d.%Y", new string(text));
        Module1.ConvertFunction(&text, table, 0);
        Assert.Equal("dd.dd.yyyy", new string(text));
        Module1.free(text);
    }

    [Fact]
    public void ReplacementCharactersComeFromTheLanguageFile()
    {
        StartUp.StartEasy();
        sbyte character;
        Assert.Equal(1, Module1.GetReplacementCharacter(DateAndTimeCharacterType.DateCode, &character));
        Assert.Equal((sbyte)'D', character);
        Assert.Equal(1, Module1.GetReplacementCharacter(DateAndTimeCharacterType.TimeCodeLowerCase, &character));
        Assert.Equal((sbyte)'t', character);
        Assert.Equal(1, Module1.GetReplacementCharacter(DateAndTimeCharacterType.IsoTimeCode3, &character));
        Assert.Equal((sbyte)'M', character);
        // An unknown character type returns 0 and clears the character.
        Assert.Equal(0, Module1.GetReplacementCharacter((DateAndTimeCharacterType)99, &character));
        Assert.Equal(0, character);
    }

    [Fact]
    public void PrintersMustSupportEachNonZeroOffset()
    {
        // Each nonzero offset part needs its own support bit. Days alone pass with 1, days plus
        // months need 3, and a null offset needs none. A minutes offset passes with 0x10 but not
        // with 8.
        DateOffset date = new DateOffset { Days = 1 };
        Assert.Equal(1, Module1.PrinterCanSupportDateOffset(null, 0));
        Assert.Equal(1, Module1.PrinterCanSupportDateOffset(&date, 1));
        date.Months = 2;
        Assert.Equal(0, Module1.PrinterCanSupportDateOffset(&date, 1));
        Assert.Equal(1, Module1.PrinterCanSupportDateOffset(&date, 3));
        TimeOffset time = new TimeOffset { Minutes = 5 };
        Assert.Equal(1, Module1.PrinterCanSupportTimeOffset(&time, 0x10));
        Assert.Equal(0, Module1.PrinterCanSupportTimeOffset(&time, 8));
    }

    static string FormattedDate(uint code, string custom)
    {
        // This is 14 December 2026: tm_year counts from 1900 and tm_mon from 0. tm_yday 347 is the
        // 334 days before December plus 13. offsetIsSupported starts at -1, so the assertion
        // proves the call wrote it.
        tm date = new tm { tm_year = 126, tm_mon = 11, tm_mday = 14, tm_wday = 1, tm_yday = 347 };
        IntPtr customFormat = Marshal.StringToHGlobalAnsi(custom);
        int offsetIsSupported = -1;
        sbyte* result;
        Assert.Equal(1, Module1.GetFormattedDateForCode(&date, code, (sbyte*)customFormat, &offsetIsSupported, &result));
        Assert.Equal(1, offsetIsSupported);
        string text = new string(result);
        Module1.free(result);
        return text;
    }

    [Fact]
    public void DatesFormatForRegularCaseVariantAndCustomCodes()
    {
        // Codes 3 to 5 are the long format and its upper- and lower-case variants. Code 37
        // upper-cases the custom format, giving "MON 14/12".
        Assert.Equal("Monday, December 14, 2026", FormattedDate(3, null));
        Assert.Equal("MONDAY, DECEMBER 14, 2026", FormattedDate(4, null));
        Assert.Equal("monday, december 14, 2026", FormattedDate(5, null));
        Assert.Equal("MON 14/12", FormattedDate(37, "%a %d/%m"));
    }

    [Fact]
    public void BridgePassesTheEditionAndALimit()
    {
        StartUp.StartEasy();
        // The edition is written before InitializeEasylabelFeatures reads it. Restore puts the
        // user settings back even if an assertion fails.
        SoftwareProtectionTests.WriteEdition("BRIVERIX START");
        try
        {
            Module1.InitializeEasylabelFeatures(0, 0, 0);
            int max = -1;
            Assert.Equal(ProgramType.BriverixStart, Module1.EasylabelProgramType());
            Assert.Equal(1, Module1.NumberofBatchesIsLimited(&max));
            Assert.Equal(10, max);
            Assert.Equal(0, Module1.AllowXML());
        }
        finally
        {
            UserSettings.Restore();
        }
    }
}
