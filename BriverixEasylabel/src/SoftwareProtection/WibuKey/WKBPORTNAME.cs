namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Size = 263 fixes the native size regardless of the managed fields.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1, Size=263)]
	public struct WKBPORTNAME
	{
		public  UInt32	flCtrl;					// control flags
		public  Int32	lPort;      		    // parallel port number
		[MarshalAs(UnmanagedType.LPStr)]
		public  String	pszPort;				// port name of serial ports: COM1:, COM2:, ...
	}
}
