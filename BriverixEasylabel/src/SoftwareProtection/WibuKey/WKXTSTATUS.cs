namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Status of a remote context or update transfer. Filled in place.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public class WKXTSTATUS
	{
		public	UInt32	mcbStructSize;
		public	UInt32	mflCtrl;
		public	UInt32	mulStatus;
	}
}
