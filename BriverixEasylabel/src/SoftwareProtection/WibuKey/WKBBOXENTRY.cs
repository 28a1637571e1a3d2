namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Five 32-bit fields, 5 x 4 = 20 bytes, which matches Size = 20.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1, Size=20)]
	public struct WKBBOXENTRY
	{
		public UInt32	flCtrl;						// control flags
		public UInt32	ulFirmCode;					// firm code
		public UInt32	ulUserCode;					// user code
		public UInt32	ulDataLow;					// low value of unique serial number: = boxreal
		/// <summary>
		/// When this is 0, the range covers a single serial number, ulDataLow.
		/// </summary>
		public UInt32	ulDataHigh;					// high value of unique serial number: if 0, then high value = low value
	}
}
