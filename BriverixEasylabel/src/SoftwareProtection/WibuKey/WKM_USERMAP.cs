namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The map length is carried in cbMap, not by marshalling, so abMap must be sized separately.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	internal struct WKM_USERMAP
	{
		public	UInt16		cbMap;			// size of abMap[]
		public	UInt16		idCluster;		// index of cluster
		public  byte[]		abMap;
	}
}
