namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Raw native cluster record. ofszName points into the trailing data. Readers decode
	/// ClusterData directly as the name.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	internal struct WKM_CLUSTER_ORIG
	{
		public	UInt32	ulCtrl;					// cluster control flags
		public	UInt32	ofszName;				// offset of aubData[] for cluster name
		public	UInt32	ulFirmCode;
		public	UInt32	ulUserCode;
		public  UInt16	idCluster;				// unique cluster id
		public  UInt16	cMaxUser;				// maximal connected users
		public  UInt16	cFreeUser;				// free user connections (for available)
		public  UInt16	cFreeUserWkNet;			// free user connections (for available)
		/// <summary>
		/// A fixed 200-byte inline buffer. Text longer than this cannot be returned.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=200)]
		public byte[]	ClusterData;			// unicode buffer aubCluster[ ]
	}
}
