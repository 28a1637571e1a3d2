/*
 * Byte-packed, sequential bundle of key state: firm and user codes, the selection, entry and
 * system handles, box list, port name, version and system flags, laid out in declaration order for
 * marshaling.
 */
namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Windows.Forms;
	using System.Resources;
	using System.Runtime.InteropServices;

	[StructLayout(LayoutKind.Sequential, Pack = 1)] 
	public struct WIBUKEYDATA
	{
		public int				lFirmCode;
		public int				lUserCode;
		public UInt32			ulSelection; 
		public Int32			wkbsel; 
		public HWKBENTRY		hwkbe;
		public WKBBOXLIST		wkbbxl;
		public WKBPORTNAME		wkbpn;
		public int				hwkbsys;
		public int				nVersion;
		public String			szVersion;
		public bool				fSysDrv;
		public int				ulActionCodeCrypt;
		public bool				fSubsys;
		public UInt32			flSystem;
	}
}
