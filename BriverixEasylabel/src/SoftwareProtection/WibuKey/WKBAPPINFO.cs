/*
 * Byte-packed application record for the native library; the name goes out as an ANSI string
 * pointer, and the private reserved fields still take up their bytes in the marshaled layout.
 */
namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct WKBAPPINFO
	{
		public UInt32			flCtrl;
		[MarshalAs(UnmanagedType.LPStr)]
		public String			pszAppName;			// application name
		public Byte				bVersionLow;
		public Byte				bVersionHigh;
		public UInt16			fsAccessMask;		// access mask for subsys/prot. field functions: krnl drv
		public HandleRef		hwndMainWindow;
		private UInt32			flMenuItemCtrl;
		public UInt16			idLanguage;
		private UInt16			usReserved1;
		private UInt32			ulReserved2;
		private UInt32			ulReserved3;
	}
}
