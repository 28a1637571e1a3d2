namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The configuration of one WibuBox. Filled in place.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public class WKBBOXCONFIG
	{
		public	UInt32	flCtrl;
		public	UInt32	ulVersion;
		public	UInt32	cEntryMax;
	}
}
