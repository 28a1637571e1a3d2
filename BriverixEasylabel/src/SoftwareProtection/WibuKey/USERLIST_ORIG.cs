/*
 * Native user-list record with a fixed 278-byte, byte-packed layout whose last 200 bytes hold the
 * user's name strings.
 */
namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System.Runtime.InteropServices;

	[StructLayout(LayoutKind.Sequential, Pack = 1, Size = 278)]
	internal class USERLIST_ORIG
	{
		public uint ulCtrl;
		public uint idUpdate;
		public ushort cEntry;
		public short cSubsequent;
		public WKM_USER_ORIG awkmusr;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
		public byte[] UserData = new byte[200];
	}
}
