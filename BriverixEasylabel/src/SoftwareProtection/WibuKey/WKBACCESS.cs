namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// What a session asks of the WibuBox server in WkbAccess; pszServerName null is the local
	/// server.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct WKBACCESS
	{
		public	UInt32	flCtrl;
		public	Int32	lFirmCode;
		public	Int32	lUserCode;
		public	byte	bVersionHigh;
		public	byte	bVersionLow;
		public	UInt16	usRefreshTime;
		public	UInt32	flStdCtrl;
		[MarshalAs(UnmanagedType.LPStr)]
		public	String	pszAppName;
		public	UInt16	idNetuser;
		[MarshalAs(UnmanagedType.LPStr)]
		public	String	pszServerName;
	}
}
