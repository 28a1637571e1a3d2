namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	// [classic source information, pointers are unsatisfactory]
	// WKM_USERINFO_E WKM_USERINFO, *PWKM_USERINFO;
	// [WKM_USERLIST: decription  see case USERLIST]
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	internal struct WKM_USER_ORIG
	{
		/// <summary>
		/// Raw native user record. The three name offsets are measured from the start of the whole
		/// list buffer, not from the string area.
		/// </summary>
		public	UInt32		ulCtrl;				// user control flags
		public	UInt32		ofszUserName;		// offset of aubData[] for user name
		public	UInt32		ofszAppName;		// offset of aubData[] for application name
		public	UInt32		ofszComputer;		// offset of aubData[] for computer name
		public  WKBIPADDR	wkbiaComputer;		// ip address of computer
		public  UInt16		idUser;				// index id of user
		public  UInt16		cSharedConnection;  // number of shared used connections
		public  UInt32		idConnection;		// ID of clients connection
		/// <summary>
		/// Timestamps arrive as 16-byte WKBTIMESTAMP values and are converted to DateTime by the
		/// monitor.
		/// </summary>
		public  WKBTIMESTAMP wkbtsLogon;			// time of logon
		public  WKBTIMESTAMP wkbtsAccess;		// time of last access
	}

}
