namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Security;

	/// <summary>
	/// Managed server summary filled by ServerMonitor.QueryNetServer. Description is never set
	/// there.
	/// </summary>
	public struct WKM_SERVER
	{

		public	UInt32	CtrlFlags;
		public  String	Name;			// NetSys:servername
		public  String	Description;	// NetSys: servicedescription
		public  WKBIPADDR IPAddr;		// NetSys:server ip adresss

		public  UInt32  iUpdate;		// IPC:update counter for NetSys
		/// <summary>
		/// The number of clusters that QueryNetCluster iterates over. When it is 0, QueryNetCluster
		/// returns an empty array.
		/// </summary>
		public	UInt32	cAvailCluster;	// IPC:connected available clusters
		public	UInt32	cUsedCluster;	// IPC:used clusters (getting used)

	}
}
