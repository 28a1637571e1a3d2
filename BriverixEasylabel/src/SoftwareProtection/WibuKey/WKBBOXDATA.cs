namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The entries of one WibuBox: cEntry entries at the start of awkbbxe. Filled in place.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public class WKBBOXDATA
	{
		public const int MaxEntries = 10;

		public	UInt32			cEntry;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=MaxEntries)]
		public	WKBBOXENTRY[]	awkbbxe = new WKBBOXENTRY[MaxEntries];
	}
}
