namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Managed user record. Strings and DateTime values come from WKM_USER_ORIG after decoding.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct WKM_USER
	{
		public	UInt32		CtrlFlags;			// user control flags

		/// <summary>
		/// Left null when the user name decodes equal to the computer name.
		/// </summary>
		public	String		UserName;			// user name
		public	String		AppName;			// application name
		public	String		ComputerName;		// computer name
		public  WKBIPADDR	ComputerIP;			// ip address of computer

		public  UInt16		UserID;				// index id of user
		public  UInt16		cSharedConnection;	// number of shared used connections
		public  UInt32		ConnectionID;		// ID of clients connectionm

		public  DateTime	LogonTime;			// logon time
		public  DateTime	AccessTime;			// last access time
	}
}
