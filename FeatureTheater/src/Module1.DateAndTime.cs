using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Briverix.Easylabel.Initialize;
using Briverix.Easylabel.Language;

/// <summary>
/// The date and time functions the bridge calls, and the label program's own message and string
/// functions that it uses.
/// </summary>
internal unsafe static partial class Module1
{
	private static readonly int[] daysBeforeMonth = { 0, 31, 59, 90, 120, 151, 181, 212, 243, 273, 304, 334 };
	private static readonly Dictionary<uint, IntPtr> messages = new Dictionary<uint, IntPtr>();
	private static tm* theLocalTime;
	private static FormatCodeMap* dateMap;
	private static FormatCodeMap* timeMap;

	/// <summary>
	/// Days from the start of the count to the date: 1 for 1 January of year 1, 730486 for
	/// 1 January 2001.
	/// </summary>
	internal static int iso_dateto_days(int year, int month, int day)
	{
		int dayOfYear = daysBeforeMonth[month - 1] + day + ((month > 2) ? iso_leapyear(year) : 0);
		return iso_yearstodays(year - 1) + dayOfYear;
	}

	/// <summary>
	/// Non-zero when the month is 1 to 12 and the day exists in that month of that year.
	/// </summary>
	internal static int iso_checkdate(int year, int month, int day)
	{
		if (year < 1 || month < 1 || month > 12 || day < 1)
			return 0;
		int daysInMonth = ((month == 12) ? 365 : daysBeforeMonth[month]) - daysBeforeMonth[month - 1] +
						  ((month == 2) ? iso_leapyear(year) : 0);
		return (day <= daysInMonth) ? 1 : 0;
	}

	/// <summary>
	/// The local time, in one tm that every call overwrites, as the C runtime's localtime does.
	/// </summary>
	internal static tm* GetTheLocalTime()
	{
		if (theLocalTime == null)
			theLocalTime = (tm*)Marshal.AllocHGlobal(sizeof(tm));
		DateTime now = DateTime.Now;
		theLocalTime->tm_sec = now.Second;
		theLocalTime->tm_min = now.Minute;
		theLocalTime->tm_hour = now.Hour;
		theLocalTime->tm_mday = now.Day;
		theLocalTime->tm_mon = now.Month - 1;
		theLocalTime->tm_year = now.Year - 1900;
		theLocalTime->tm_wday = (int)now.DayOfWeek;
		theLocalTime->tm_yday = now.DayOfYear - 1;
		theLocalTime->tm_isdst = now.IsDaylightSavingTime() ? 1 : 0;
		return theLocalTime;
	}

	private static FormatCodeMap* CreateMap(params object[] entries)
	{
		int count = entries.Length / 3;
		FormatCodeMap* map = (FormatCodeMap*)Marshal.AllocHGlobal(sizeof(FormatCodeMap) * (count + 1));
		for (int i = 0; i <= count; i++)
		{
			map[i].Code = (i < count) ? (FormatCodes)entries[i * 3] : FormatCodes.EndOfMap;
			map[i].OffsetIsSupported = (i < count) ? (int)entries[i * 3 + 2] : 0;
			byte[] format = Encoding.ASCII.GetBytes((i < count) ? (string)entries[i * 3 + 1] : "");
			for (int j = 0; j < 300; j++)
				map[i].FormatString[j] = (j < format.Length) ? (sbyte)format[j] : (sbyte)0;
		}
		return map;
	}

	/// <summary>
	/// Formats a date (IsDate non-zero) or a time for a format code into a string the caller frees
	/// with free. The case variants of a code format as the code itself, then upper-case (the
	/// first variant) or lower-case (the second) the result; the custom code formats with
	/// CustomFormat. Returns 0 for a code the map lacks.
	/// </summary>
	internal static int GetFormattedDateOrTimeForCode(tm* Time, uint Code, int IsDate, sbyte* CustomFormat, int* OffsetIsSupported, sbyte** Result)
	{
		if (dateMap == null)
		{
			dateMap = CreateMap(FormatCodes.NoSpecialFormatting, "%m/%d/%Y", 1, FormatCodes.LongFormat, "%A, %B %d, %Y", 1,
								FormatCodes.AbbreviatedFormat, "%a %b %d %Y", 1, FormatCodes.NumericFormat, "%Y%m%d", 1,
								FormatCodes.CustomFormat, "", 1);
			timeMap = CreateMap(FormatCodes.NoSpecialFormatting, "%H:%M:%S", 1, FormatCodes.LongFormat, "%I:%M:%S %p", 1,
								FormatCodes.AbbreviatedFormat, "%I:%M %p", 1, FormatCodes.NumericFormat, "%H%M%S", 1,
								FormatCodes.CustomFormat, "", 1);
		}
		FormatCodes regularCode = (FormatCodes)Code;
		int caseVariant = GetRegularFormatCodeForCaseSensitiveFormatCode((FormatCodes)Code, &regularCode);
		sbyte* format;
		*Result = null;
		if (GetFormatStringForCodeFunction(regularCode, (IsDate != 0) ? dateMap : timeMap, OffsetIsSupported, &format) == 0)
			return 0;
		sbyte* buffer = (sbyte*)malloc(300);
		uint length = strftime(buffer, 300, (regularCode == FormatCodes.CustomFormat && CustomFormat != null) ? CustomFormat : format, Time);
		free(format);
		buffer[length] = 0;
		if (caseVariant != 0)
		{
			bool upper = ((int)Code - (int)regularCode) == 1;
			for (uint i = 0; i < length; i++)
				buffer[i] = (sbyte)(upper ? char.ToUpperInvariant((char)(byte)buffer[i]) : char.ToLowerInvariant((char)(byte)buffer[i]));
		}
		*Result = buffer;
		return 1;
	}

	/// <summary>
	/// The text of a message of the loaded language file, as a C string that stays valid.
	/// </summary>
	internal static sbyte* gm(uint messageId)
	{
		IntPtr text;
		if (!messages.TryGetValue(messageId, out text))
		{
			if (StartUp.MSGStrings == null)
				StartUp.StartEasy();
			text = Marshal.StringToHGlobalAnsi(StartUp.MSGStrings.GetTranslation((MessageStrings.MessageID)messageId));
			messages[messageId] = text;
		}
		return (sbyte*)text;
	}

	/// <summary>
	/// Replaces every Token in the C string *Target (allocated with malloc) with Replacement,
	/// reallocating it when it grows. Returns the number of replacements.
	/// </summary>
	internal static int TS_StringReplaceAllTokens(sbyte** Target, sbyte* Token, sbyte* Replacement)
	{
		string text = new string(*Target), token = new string(Token), replacement = new string(Replacement);
		if (token.Length == 0)
			return 0;
		int count = 0;
		for (int at = text.IndexOf(token, StringComparison.Ordinal); at >= 0; at = text.IndexOf(token, at + token.Length, StringComparison.Ordinal))
			count++;
		if (count == 0)
			return 0;
		byte[] result = Encoding.Default.GetBytes(text.Replace(token, replacement));
		*Target = (sbyte*)realloc(*Target, (uint)result.Length + 1);
		Marshal.Copy(result, 0, (IntPtr)(*Target), result.Length);
		(*Target)[result.Length] = 0;
		return count;
	}
}
