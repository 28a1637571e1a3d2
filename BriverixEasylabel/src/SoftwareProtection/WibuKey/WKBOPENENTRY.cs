namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The entry an open selects, and what a query of an opened entry returns.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct WKBOPENENTRY
	{
		public	UInt32		flCtrl;
		public	WKBSERIAL	wkbsr;
		public	WKBBOXENTRY	wkbbxe;
	}
}
