namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Size = 275 fixes the native buffer. The [out] fields are filled by the network query.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1, Size=275)]
	public struct WKBSYSTEM
	{
		public   UInt32	flCtrl;
		[MarshalAs(UnmanagedType.LPStr)]
		public	 String	pszServerName;				// [out] netsys:server name
		public   UInt16	idNetUser;					// [out] netsys:user id
		/// <summary>
		/// This count is signed, while the free-user count is unsigned.
		/// </summary>
		public   Int16	cMaxUser;					// [out] netsys:of users
		public   UInt16	cFreeUser;					// [out] netsys:of free user connections
		public   UInt16	cbMaxData;					// [out] netsys:max size of data package
		public   UInt16	cRefreshError;				// [out] netsys:counter of failed refresh actions
		private  UInt16	usReserved1;
	}
}
