namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Header with one user entry, matching one row per native query.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	internal struct WKM_USERLIST
	{
		public	UInt32		CtrlFlags;			// user list flags
		public  UInt32		UpdateCount;		// cluster update count
		public	UInt16		cEntry;				// number of user entries
		public	Int16		cUser;				// number of users logged
		public	WKM_USER_ORIG	User;			// important user information, as the native record holds it
	}
}
