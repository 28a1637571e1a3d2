namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Native cluster list header followed by a single inline cluster entry. Each query returns one
	/// cluster.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]

	internal struct WKM_CLUSTERLIST
	{
		public	UInt32		ulCtrl;			// set on return
		public	UInt32		idUpdate;		// cluster update id
		public	UInt16		cEntry;			// number of entries in supsequent c. list
		/// <summary>
		/// The header is 12 bytes, so the following entry starts at an offset that is not
		/// 4-aligned.
		/// </summary>
		public	UInt16		cSubsequent;	// number of subsequent c. list
		// struct size is not a multiple of 4!
		internal WKM_CLUSTER_ORIG awkmclu;
	}
}
