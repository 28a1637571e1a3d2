namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The WibuBoxes found on one port: cBox serial numbers at the start of awkbsr.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct WKBBOXLIST
	{
		public const int MaxBoxes = 32;

		public	UInt32		cBox;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=MaxBoxes)]
		public	WKBSERIAL[]	awkbsr;
	}
}
