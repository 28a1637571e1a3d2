namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// What WkbProgram writes into a WibuBox entry.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct WKBPROGRAM
	{
		public	UInt32		flCtrl;
		public	UInt32		iEntry;
		public	WKBBOXENTRY	wkbbxe;
	}
}
