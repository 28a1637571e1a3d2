namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Serial number of one WibuBox: its mask and its number.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct WKBSERIAL
	{
		public	UInt32	ulMask;
		public	UInt32	ulSerial;
	}
}
