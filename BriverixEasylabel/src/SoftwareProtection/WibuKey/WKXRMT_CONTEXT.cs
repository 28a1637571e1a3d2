namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Security;
	using System.Runtime.InteropServices;

	// exclusive mode
	public struct WKXRMT_CONTEXT
	{
		/// <summary>
		/// Exclusive-mode context. The size field must hold this struct's native size.
		/// </summary>
		public int		mcbStructSize;		// size of struct: retrieved by WkXrmtSetContext
		[MarshalAs(UnmanagedType.LPStr)]
		public string	mpszSubSystem;		// name of subsystem
		[MarshalAs(UnmanagedType.LPStr)]
		public string	mpszPortSpec;		// port configuration

		public IntPtr	mpwkbsrFirst;		// selection
		public UInt32	mcBox;				// maximum number of boxes
		public UInt32	mflCtrl;			// control flags
		public int		mfuEntries;			// flag: entries or terms
		[MarshalAs(UnmanagedType.LPStr)]
		public string	mpvDest;			// destination of text
		public UInt32	mcbDest;			// size of destination

		public UInt32	mcExtMemAccess;		// ext. mem. access controls
		public IntPtr	mpxmacc;			// first ext. mem. access control
	}
}
