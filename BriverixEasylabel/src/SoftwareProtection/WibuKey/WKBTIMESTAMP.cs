/*
 * Sixteen bytes of eight 16-bit fields in the Win32 SYSTEMTIME order; ServerMonitor turns logon
 * and access stamps into DateTime through Serializer.
 */
namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	[StructLayout(LayoutKind.Sequential, Pack=1, Size=16)]
	public struct WKBTIMESTAMP
	{
		public	UInt16	wYear;
		public	UInt16	wMonth;
		public	UInt16	wDayOfWeek;
		public	UInt16	wDay;
		public	UInt16	wHour;
		public	UInt16	wMinute;
		public	UInt16	wSecond;
		public	UInt16	wMilliseconds;
	}
}
