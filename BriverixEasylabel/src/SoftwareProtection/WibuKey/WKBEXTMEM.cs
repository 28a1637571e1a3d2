namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// A page of a WibuBox's external memory: 32 data bytes and an 8-byte signature. Filled in
	/// place.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public class WKBEXTMEM
	{
		public	UInt32	flCtrl;
		public	UInt32	iPage;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=32)]
		public	byte[]	abData;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=8)]
		public	byte[]	abSignature;
	}
}
