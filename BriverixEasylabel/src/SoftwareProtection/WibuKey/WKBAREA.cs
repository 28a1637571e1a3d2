namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Size = 28 fixes the native size. Reordering or adding fields changes the offsets the DLL
	/// expects.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1, Size=28)]
	public struct WKBAREA
	{
		public    UInt32	flCtrl;
		public	  UInt32	flSelCtrl;	// control flags for external addressed memory: flag may be changed
		public    UInt32	ulSelectCode;
		public	  UInt32	ulCrc;		// checksum for actual flag: flag may not be changed
		private   UInt32	ulReserved;
		public    IntPtr	pbGapMap;   // pointer to hole map: for open source lib
		public    IntPtr	pvCtrl;		// private control information: used by WibuKey.dll
	}
}
