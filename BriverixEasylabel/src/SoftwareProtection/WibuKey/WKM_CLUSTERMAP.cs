namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The byte array here has no MarshalAs size, so this struct is not marshalled as an inline
	/// buffer.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	internal struct WKM_CLUSTERMAP
	{
		public	UInt32		ulCtrl;			// set on return
		public	UInt32		idUpdate;		// cluster update id
		public  byte[]		abMap;			// cluster map content
	}
}
