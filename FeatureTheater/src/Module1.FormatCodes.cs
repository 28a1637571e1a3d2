/*
 * Declares native imports from the C runtime and from easy.exe, then builds date and time format
 * helpers on top of them. Replacement tables and format-code maps are walked by pointer until an
 * EndOfMap sentinel entry. Format strings are copied into malloc'd buffers that the caller must
 * free. ISO week numbers are built from day counts, where iso_weekofyear calls iso_weeknumber and
 * iso_weeksinyear, and those call iso_dayofweek. Printer offset support is checked against one
 * bitmask that holds both date bits and time bits.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Briverix.Easylabel.Language;

internal unsafe static partial class Module1
{
	/// <summary>
	/// Every import in this class uses the Cdecl convention and sets SetLastError.
	/// SuppressUnmanagedCodeSecurity skips the runtime's security stack walk on each call, so these
	/// calls carry no per-call permission check.
	/// </summary>
	[DllImport("easy.exe", CallingConvention = CallingConvention.Cdecl, EntryPoint = "lbgetf", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void* lbgetf(LBFILE_TAG* file, ushort index);

	/// <summary>
	/// The size parameter is a 32-bit uint, so one allocation through realloc, malloc or calloc
	/// cannot ask for more than 4 GB.
	/// </summary>
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "realloc", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void* realloc(void* block, uint size);

	[DllImport("easy.exe", CallingConvention = CallingConvention.Cdecl, EntryPoint = "getconfig", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern config* getconfig();

	/// <summary>
	/// strftime writes at most maxSize bytes including the terminator and returns 0 if the result
	/// does not fit.
	/// </summary>
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "strftime", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint strftime(sbyte* buffer, uint maxSize, sbyte* format, tm* time);

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "tolower", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int tolower(int character);

	[DllImport("easy.exe", CallingConvention = CallingConvention.Cdecl, EntryPoint = "InsertCharacterIntoString", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern sbyte** InsertCharacterIntoString(sbyte** target, sbyte character, uint position);

	/// <summary>
	/// strstr returns a pointer into text at the first match, or null if search does not occur.
	/// </summary>
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "strstr", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern sbyte* strstr(sbyte* text, sbyte* search);

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "malloc", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void* malloc(uint size);

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "calloc", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void* calloc(uint count, uint size);

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "free", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void free(void* block);

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "memmove", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void* memmove(void* destination, void* source, uint count);

	[DllImport("easy.exe", CallingConvention = CallingConvention.Cdecl, EntryPoint = "UseISOWeekOfYear", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int UseISOWeekOfYear();

	[DllImport("easy.exe", CallingConvention = CallingConvention.Cdecl, EntryPoint = "lbsavestr", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void lbsavestr(LBFILE_TAG* file, ushort index, sbyte* text);

	[DllImport("easy.exe", CallingConvention = CallingConvention.Cdecl, EntryPoint = "getcomma", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int getcomma(byte* text, int fieldNumber, byte* field, int fieldSize);

	[DllImport("easy.exe", CallingConvention = CallingConvention.Cdecl, EntryPoint = "transchar", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int transchar(byte character, sbyte* fromCharacters, sbyte* toCharacters);

	[DllImport("easy.exe", CallingConvention = CallingConvention.Cdecl, EntryPoint = "findstring", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern sbyte* findstring(sbyte* text, sbyte* search);

	[DllImport("easy.exe", CallingConvention = CallingConvention.Cdecl, EntryPoint = "bintoaj", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void bintoaj(int value, sbyte* buffer, int width);

	[DllImport("easy.exe", CallingConvention = CallingConvention.Cdecl, EntryPoint = "get_gwa", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern global_wa* get_gwa();

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "isalpha", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int isalpha(int character);

	[DllImport("easy.exe", CallingConvention = CallingConvention.Cdecl, EntryPoint = "numerics", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int numerics(sbyte* text);

	[DllImport("easy.exe", CallingConvention = CallingConvention.Cdecl, EntryPoint = "trimlb", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void trimlb(sbyte* text);

	/// <summary>
	/// _localtime32 returns a pointer to a tm buffer owned by the C runtime, and later calls to it
	/// overwrite that buffer. Copy the fields out before calling it again.
	/// </summary>
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_localtime32", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern tm* _localtime32(int* time);

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "atoi", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int atoi(sbyte* text);

	[DllImport("easy.exe", CallingConvention = CallingConvention.Cdecl, EntryPoint = "trimtb", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void trimtb(byte* text);

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "strncmp", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int strncmp(sbyte* first, sbyte* second, uint count);

	[DllImport("easy.exe", CallingConvention = CallingConvention.Cdecl, EntryPoint = "containsonly", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int containsonly(sbyte* text, sbyte* allowedCharacters);

	/// <summary>
	/// _time32 returns seconds since the epoch as a 32-bit signed value. It also stores that value
	/// through the pointer when the pointer is not null.
	/// </summary>
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_time32", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int _time32(int* time);

	[DllImport("easy.exe", CallingConvention = CallingConvention.Cdecl, EntryPoint = "findin", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int findin(sbyte* text, sbyte character);

	[DllImport("easy.exe", CallingConvention = CallingConvention.Cdecl, EntryPoint = "edstr", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void edstr(sbyte* destination, sbyte* source);

	/// <summary>
	/// Walks a table of entries that ends at an entry whose code is EndOfMap. Each entry holds two
	/// strings, Input and Replacement. Every pair is applied in table order, so a later entry sees
	/// the text already changed by earlier ones.
	/// </summary>
	internal static void ConvertFunction(sbyte** StringToConvert, ReplacementStrings* TheReplacementStrings, int ReplaceInputWithReplacements)
	{
		// The loop runs until it meets the sentinel, so a table without an EndOfMap entry reads
		// past its end. The pointer is a local copy, so advancing it does not move the caller's
		// pointer.
		for (; TheReplacementStrings->Code != (int)FormatCodes.EndOfMap; TheReplacementStrings++)
		{
			// A flag of 1 replaces Input with Replacement. Any other value swaps the direction,
			// which lets the same table convert text both ways.
			if (ReplaceInputWithReplacements != 1)
				TS_StringReplaceAllTokens(StringToConvert, TheReplacementStrings->Replacement, TheReplacementStrings->Input);
			else
				TS_StringReplaceAllTokens(StringToConvert, TheReplacementStrings->Input, TheReplacementStrings->Replacement);
		}
	}

	internal static int DateCodeIsNoSpecialFormattingCode(uint Code)
	{
		// Returns 1 only when the code is 0 and returns 0 for every other value.
		return (Code == 0) ? 1 : 0;
	}

	/// <summary>
	/// Maps each case-variant code to its base code, for example NoSpecialFormattingUpperCase or
	/// NoSpecialFormattingLowerCase to NoSpecialFormatting. For any other code it returns 0 and
	/// leaves RegularFormatCode unwritten.
	/// </summary>
	internal static int GetRegularFormatCodeForCaseSensitiveFormatCode(FormatCodes CaseSensitiveCode, FormatCodes* RegularFormatCode)
	{
		switch (CaseSensitiveCode)
		{
		case FormatCodes.NoSpecialFormattingUpperCase:
		case FormatCodes.NoSpecialFormattingLowerCase:
			*RegularFormatCode = FormatCodes.NoSpecialFormatting;
			return 1;
		case FormatCodes.LongFormatUpperCase:
		case FormatCodes.LongFormatLowerCase:
			*RegularFormatCode = FormatCodes.LongFormat;
			return 1;
		case FormatCodes.AbbreviatedFormatUpperCase:
		case FormatCodes.AbbreviatedFormatLowerCase:
			*RegularFormatCode = FormatCodes.AbbreviatedFormat;
			return 1;
		case FormatCodes.NumericFormatUpperCase:
		case FormatCodes.NumericFormatLowerCase:
			*RegularFormatCode = FormatCodes.NumericFormat;
			return 1;
		// Only the upper-case custom variant is mapped. Any other custom code falls through to the
		// 0 return.
		case FormatCodes.CustomFormatUpperCase:
			*RegularFormatCode = FormatCodes.CustomFormat;
			return 1;
		}
		return 0;
	}

	internal static int iso_yearstodays(int year)
	{
		// Counts the days in the given number of whole years under Gregorian rules, as year*365 +
		// year/4 - year/100 + year/400. For 2000 that is 730000 + 500 - 20 + 5 = 730485.
		int days = year * 365;
		// The shift divides by 4 and the later division by 25 turns that into year/100. Then the
		// final shift of year/100 by 2 yields year/400.
		year >>= 2;
		days += year;
		year /= 25;
		return (year >> 2) - year + days;
	}

	internal static byte iso_leapyear(int year)
	{
		byte result = 0;
		// A year is a leap year when it divides by 4, unless it is a century year whose century
		// does not divide by 4. So 2024 and 2000 give 1, and 1900 gives 0 because 19 & 3 is 3.
		if ((year & 3) == 0)
		{
			int century = year / 100;
			if (century * 100 != year || (century & 3) == 0)
			{
				result = 1;
			}
		}
		return result;
	}

	internal static int iso_dayofweek(int year, int month, int day)
	{
		int days = iso_dateto_days(year, month, day);
		// Folds a positive day count into the range 1..7. For example, 8 gives (8-1)%7+1 = 1. A
		// count of 0 or below is returned unchanged.
		if (days > 0)
		{
			days = (days - 1) % 7 + 1;
		}
		return days;
	}

	internal static int iso_weeksinyear(int year)
	{
		// A year has 53 weeks when its first day or its last day yields weekday 4. Every other
		// year has 52.
		return (iso_dayofweek(year, 1, 1) == 4 || iso_dayofweek(year, 12, 31) == 4) ? 53 : 52;
	}

	internal static int iso_deltadays(int year1, int month1, int day1, int year2, int month2, int day2)
	{
		// The result is the signed number of days from the first date to the second. It is
		// negative when the second date is earlier.
		return iso_dateto_days(year2, month2, day2) - iso_dateto_days(year1, month1, day1);
	}

	internal static int iso_weeknumber(int year, int month, int day)
	{
		// daysBeforeJan1 is how many days of Jan 1's week fall before Jan 1, from 0 to 6. When it
		// is below 4, Jan 1's week already counts as week 1. Otherwise that week gets 0, meaning it
		// belongs to the previous year. The result can also be one past the year's week count.
		int daysBeforeJan1 = iso_dayofweek(year, 1, 1) - 1;
		// Example: with daysBeforeJan1 = 2, Jan 1 gives 2/7+1 = 1, Jan 5 gives (4+2)/7+1 = 1 and
		// Jan 6 gives (5+2)/7+1 = 2. With daysBeforeJan1 = 5, Jan 1 gives (0+5)/7+0 = 0.
		int firstWeek = ((daysBeforeJan1 < 4) ? 1 : 0);
		return (iso_deltadays(year, 1, 1, year, month, day) + daysBeforeJan1) / 7 + firstWeek;
	}

	internal static int iso_weekofyear(int* week, int* year, int month, int day)
	{
		// year is both input and output. It moves by one when the date belongs to a week of the
		// neighbouring year.
		int currentYear = *year;
		// If iso_checkdate returns 0, the function returns 0 and leaves both week and year
		// untouched.
		if (iso_checkdate(currentYear, month, day) != 0)
		{
			int weeknumber = iso_weeknumber(currentYear, month, day);
			*week = weeknumber;
			// Week 0 means the date falls in the last week of the previous year. The year is
			// decremented before iso_weeksinyear is called, so that count comes from the previous
			// year.
			if (weeknumber == 0)
			{
				*year -= 1;
				*week = iso_weeksinyear(*year);
			}
			else if (weeknumber > iso_weeksinyear(*year))
			{
				*week = 1;
				*year += 1;
			}
			// In the overflow branch, the current year's week count is read before the year is
			// incremented. A date past the last week becomes week 1 of the next year.
			return 1;
		}
		return 0;
	}

	internal static int GetFormattedDateForCode(tm* Date, uint CodeToGet, sbyte* CustomFormat, int* OffsetIsSupported, sbyte** TheDate)
	{
		// The wrapper differs from the time wrapper only in the flag it passes, 1 for a date and 0
		// for a time.
		return GetFormattedDateOrTimeForCode(Date, CodeToGet, 1, CustomFormat, OffsetIsSupported, TheDate);
	}

	internal static int GetFormattedTimeForCode(tm* Time, uint CodeToGet, sbyte* CustomFormat, int* OffsetIsSupported, sbyte** TheTime)
	{
		return GetFormattedDateOrTimeForCode(Time, CodeToGet, 0, CustomFormat, OffsetIsSupported, TheTime);
	}

	/// <summary>
	/// Searches a map of entries that ends at the code EndOfMap. Each entry holds its code, a format
	/// string and the offset-support flag. On success the
	/// caller owns a malloc'd copy of the string and must free it. If the code is missing or
	/// allocation fails, the function returns 0 and the result is null, and OffsetIsSupported is
	/// not written.
	/// </summary>
	internal static int GetFormatStringForCodeFunction(FormatCodes CodeToGet, FormatCodeMap* MapToUse, int* OffsetIsSupported, sbyte** FormatStringResult)
	{
		*FormatStringResult = null;
		for (; MapToUse->Code != FormatCodes.EndOfMap; MapToUse++)
		{
			// The first entry with a matching code wins, and any later duplicates of that code are
			// never reached.
			if (MapToUse->Code == CodeToGet)
			{
				sbyte* formatString = MapToUse->FormatString;
				sbyte* end = formatString;
				while (*end != 0)
				{
					end++;
				}
				// The buffer holds the string length plus two bytes. The copy loop fills the
				// string and its terminator, and the last byte stays unwritten. For example, a
				// two-character string gets four bytes and the loop writes three.
				sbyte* result = (sbyte*)malloc((uint)(end - formatString + 2));
				*FormatStringResult = result;
				if (result == null)
				{
					return 0;
				}
				sbyte* source = formatString;
				sbyte* destination = result;
				sbyte character;
				// The do-while copies the terminating zero before it tests it, so the copy is
				// always terminated.
				do
				{
					character = *source;
					*destination = character;
					source++;
					destination++;
				}
				while (character != 0);
				*OffsetIsSupported = MapToUse->OffsetIsSupported;
				return 1;
			}
		}
		return 0;
	}

	internal static int GetReplacementCharacter(DateAndTimeCharacterType TheType, sbyte* ReplacementCharacter)
	{
		// MSGDATESYMBOLS supplies four code letters in order: date, time, second time, and am/pm.
		// MSGTIMESYMBOLS supplies the four ISO letters. Lower-case variants exist only for the
		// non-ISO letters.
		sbyte* codeCharacters = gm((uint)MessageStrings.MessageID.MSGDATESYMBOLS);
		sbyte* isoCodeCharacters = gm((uint)MessageStrings.MessageID.MSGTIMESYMBOLS);
		// Each case reads a fixed index from 0 to 3, so both message strings must have at least
		// four characters. The tolower cases fold the code letter with the C runtime's tolower.
		switch (TheType)
		{
		case DateAndTimeCharacterType.DateCode:
			*ReplacementCharacter = *codeCharacters;
			break;
		case DateAndTimeCharacterType.DateCodeLowerCase:
			*ReplacementCharacter = (sbyte)tolower(*codeCharacters);
			break;
		case DateAndTimeCharacterType.TimeCode:
			*ReplacementCharacter = codeCharacters[1];
			break;
		case DateAndTimeCharacterType.TimeCodeLowerCase:
			*ReplacementCharacter = (sbyte)tolower(codeCharacters[1]);
			break;
		case DateAndTimeCharacterType.TimeCode2:
			*ReplacementCharacter = codeCharacters[2];
			break;
		case DateAndTimeCharacterType.TimeCode2LowerCase:
			*ReplacementCharacter = (sbyte)tolower(codeCharacters[2]);
			break;
		case DateAndTimeCharacterType.AmPm:
			*ReplacementCharacter = codeCharacters[3];
			break;
		case DateAndTimeCharacterType.AmPmLowerCase:
			*ReplacementCharacter = (sbyte)tolower(codeCharacters[3]);
			break;
		case DateAndTimeCharacterType.IsoDateCode:
			*ReplacementCharacter = *isoCodeCharacters;
			break;
		case DateAndTimeCharacterType.IsoTimeCode:
			*ReplacementCharacter = isoCodeCharacters[1];
			break;
		case DateAndTimeCharacterType.IsoTimeCode2:
			*ReplacementCharacter = isoCodeCharacters[2];
			break;
		case DateAndTimeCharacterType.IsoTimeCode3:
			*ReplacementCharacter = isoCodeCharacters[3];
			break;
		default:
			*ReplacementCharacter = 0;
			return 0;
		}
		return 1;
	}

	internal static void datefill(last_update_date* date)
	{
		tm* theLocalTime = GetTheLocalTime();
		// tm_year counts years since 1900 and is stored without conversion, so 2024 is stored as
		// 124. tm_mon is 0-based and is shifted to 1..12, while tm_mday is already 1-based.
		date->year = (sbyte)theLocalTime->tm_year;
		date->month = (sbyte)(theLocalTime->tm_mon + 1);
		date->day = (sbyte)theLocalTime->tm_mday;
	}

	internal static void timefill(last_update_time* t)
	{
		tm* theLocalTime = GetTheLocalTime();
		// Only the hour and minute are copied, and the seconds of the local time are dropped.
		t->hour = (sbyte)theLocalTime->tm_hour;
		t->minute = (sbyte)theLocalTime->tm_min;
	}

	internal static int PrinterCanSupportDateOffset(DateOffset* Date, int SupportedOffsets)
	{
		// A null offset means no offset is requested, so any printer supports it.
		if (Date == null)
		{
			return 1;
		}
		// Bits 1, 2 and 4 of SupportedOffsets allow day, month and year offsets. A nonzero part
		// whose bit is clear fails at once. For example, Days = 3 with SupportedOffsets = 2
		// returns 0.
		if (Date->Days != 0 && (SupportedOffsets & 1) == 0)
		{
			return 0;
		}
		if (Date->Months != 0 && (SupportedOffsets & 2) == 0)
		{
			return 0;
		}
		if (Date->Years != 0 && (SupportedOffsets & 4) == 0)
		{
			return 0;
		}
		return 1;
	}

	internal static int PrinterCanSupportTimeOffset(TimeOffset* Time, int SupportedOffsets)
	{
		if (Time == null)
		{
			return 1;
		}
		// Bits 8, 0x10 and 0x20 allow hour, minute and second offsets. They do not overlap the
		// date bits, so one mask value can be passed to both checks.
		if (Time->Hours != 0 && (SupportedOffsets & 8) == 0)
		{
			return 0;
		}
		if (Time->Minutes != 0 && (SupportedOffsets & 0x10) == 0)
		{
			return 0;
		}
		if (Time->Seconds != 0 && (SupportedOffsets & 0x20) == 0)
		{
			return 0;
		}
		return 1;
	}
}
