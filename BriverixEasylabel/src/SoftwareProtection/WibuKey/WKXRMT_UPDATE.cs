namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Security;
	using System.Runtime.InteropServices;

	// updating shared memory sections
	public struct WKXRMT_UPDATE
	{
		/// <summary>
		/// Same header layout as WKXRMT_CONTEXT, but carrying source text for an update.
		/// </summary>
		public int		mcbStructSize;		// size of struct: retrieved by WkXrmtSetContext
		[MarshalAs(UnmanagedType.LPStr)]
		public string	mpszSubSystem;		// name of subsystem
		[MarshalAs(UnmanagedType.LPStr)]
		public string	mpszPortSpec;		// port configuration

		public IntPtr	mpwkbsrFirst;		// selection
		public UInt32	mcBox;				// maximum number of boxes
		public UInt32	mflCtrl;			// control flags
		[MarshalAs(UnmanagedType.LPStr)]
		public string	mpvSrc;				// source of text
		public UInt32	mcbSrc;				// source of size
	}
}
