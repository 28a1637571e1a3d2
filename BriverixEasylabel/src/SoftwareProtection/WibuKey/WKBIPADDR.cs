/*
 * Eight 16-bit values stored inline in the native record; ServerMonitor copies a server's address
 * into aus.
 */
namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct WKBIPADDR
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=8, ArraySubType=UnmanagedType.I2)]
		public  UInt16[]	aus;
	}
}
