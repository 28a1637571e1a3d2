using System.Runtime.InteropServices;

// Types of the native label program that the bridge passes on. The opaque ones are only handled
// through pointers.
internal struct HICON__ { }
internal struct HBITMAP__ { }
internal struct tlangfile_tag { }
internal struct LBFILE_TAG { }
internal struct config { }
internal struct global_wa { }

/// <summary>
/// The C runtime's struct tm.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct tm
{
	public int tm_sec;
	public int tm_min;
	public int tm_hour;
	public int tm_mday;
	public int tm_mon;
	public int tm_year;
	public int tm_wday;
	public int tm_yday;
	public int tm_isdst;
}

/// <summary>
/// One entry of a replacement table: a code (38 ends the table), the text to find and the text
/// that replaces it.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 64)]
internal unsafe struct ReplacementStrings
{
	public int Code;
	public fixed sbyte Input[30];
	public fixed sbyte Replacement[30];
}

/// <summary>
/// Date and time format codes. Each regular code is followed by its upper-case and lower-case
/// variants; EndOfMap ends a FormatCodeMap.
/// </summary>
internal enum FormatCodes
{
	NoSpecialFormatting = 0,
	NoSpecialFormattingUpperCase = 1,
	NoSpecialFormattingLowerCase = 2,
	LongFormat = 3,
	LongFormatUpperCase = 4,
	LongFormatLowerCase = 5,
	AbbreviatedFormat = 6,
	AbbreviatedFormatUpperCase = 7,
	AbbreviatedFormatLowerCase = 8,
	NumericFormat = 9,
	NumericFormatUpperCase = 10,
	NumericFormatLowerCase = 11,
	CustomFormat = 36,
	CustomFormatUpperCase = 37,
	EndOfMap = 38
}

/// <summary>
/// One entry of a format code map: the code, its strftime format and whether a date or time
/// offset may be applied with it.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 308)]
internal unsafe struct FormatCodeMap
{
	public FormatCodes Code;
	public fixed sbyte FormatString[300];
	public int OffsetIsSupported;
}

internal enum DateAndTimeCharacterType
{
	DateCode,
	DateCodeLowerCase,
	TimeCode,
	TimeCodeLowerCase,
	TimeCode2,
	TimeCode2LowerCase,
	AmPm,
	AmPmLowerCase,
	IsoDateCode,
	IsoTimeCode,
	IsoTimeCode2,
	IsoTimeCode3
}

/// <summary>
/// Years since 1900, the month from 1 and the day of the month.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct last_update_date
{
	public sbyte year;
	public sbyte month;
	public sbyte day;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct last_update_time
{
	public sbyte hour;
	public sbyte minute;
}

/// <summary>
/// Offsets added to a printed date, each checked against its own bit of a printer's support.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct DateOffset
{
	public int Days;
	public int Months;
	public int Years;
}

[StructLayout(LayoutKind.Sequential)]
internal struct TimeOffset
{
	public int Hours;
	public int Minutes;
	public int Seconds;
}
