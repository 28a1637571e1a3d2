namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Raw native server record, 228 bytes: four counters, the 16-byte IP address and the
	/// server's Unicode name.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1, Size=228)]
	internal struct SERVER_ORIG
	{
		public	UInt32		ulCtrl;
		public	UInt32		idUpdate;
		public	UInt32		cAvailCluster;
		public	UInt32		cUsedCluster;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=8)]
		public	UInt16[]	wkbia;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=196)]
		public	byte[]		ServerData;
	}
}
