namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	// access control to an external memeber

	[StructLayout(LayoutKind.Sequential, Pack=4, Size=8)]
	public struct WKXEXTMEMACCESS
	{
		/// <summary>
		/// Pack = 4 with Size = 8: two 16-bit fields plus a 4-byte string pointer.
		/// </summary>
		public UInt16	mfsCtrl;		// control flags
		public UInt16	miPage;			// external memory page
		[MarshalAs(UnmanagedType.LPStr)]

		public string	mabSignature;	// RSA signature: challenge & response
	}
}
