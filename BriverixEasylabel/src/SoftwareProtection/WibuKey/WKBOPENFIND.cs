namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// This struct alone uses Pack = 8. Its four UInt32 fields are naturally aligned, so the layout
	/// stays 16 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=8)]
	public struct WKBOPENFIND
	{
		public  UInt32    flCtrl;		// control flags
		public  UInt32    ulFirmCode; 	// search criterion list
		public  UInt32    ulUserCode;
		/// <summary>
		/// Lets the search continue past matches that were already returned.
		/// </summary>
		public  UInt32    ulEntrySkip;  // number of unselected entries to skip
	}

}
