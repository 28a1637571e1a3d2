namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// User-map list header followed by one map entry.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]

	internal struct WKM_USERMAPLIST
	{
		public	UInt32	ulCtrl;			// set on return
		public	UInt32	idUpdate;		// cluster update id
		public	UInt16	cEntry;			// number of entries in supsequent c. list
		public	UInt16	cSubsequent;	// number of subsequent c. list
		public	WKM_USERMAP awkmusm;	// user map content
	}
}
