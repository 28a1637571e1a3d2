namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;

	/// <summary>
	/// Managed view of a cluster built from WKM_CLUSTER_ORIG. It has no native layout.
	/// </summary>
	public struct WKM_CLUSTER
	{
		public	UInt32 	CtrlFlags;		// cluster control falgs
		public	String 	Name;			// cluster name
		public	UInt32 	FirmCode;		// firmcode
		public  UInt32	UserCode;		// Usercode
		public	UInt16	ClusterID;		// cluster id
		public	UInt16 	cMaxUser;		// max users
		public	UInt16 	cFreeUser;		// free user
	}
}
