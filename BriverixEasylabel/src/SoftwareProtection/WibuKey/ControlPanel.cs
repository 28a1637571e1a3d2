/*
 * Opens the native control panel through a DllImports caller picked by process bitness; page bits
 * from CONTROLPANEL_FLAGS select which pages appear.
 */
namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;

	#region CONTROLPANEL_FLAGS
	public class CONTROLPANEL_FLAGS
	{
		public const uint PAGE_CONTENTS		= 0x00000001;
		public const uint PAGE_TEST			= 0x00000002;
		public const uint PAGE_CONTEXT		= 0x00000004;
		public const uint PAGE_UPDATE		= 0x00000008;
		public const uint PAGE_SETTINGS		= 0x00000010;
		public const uint PAGE_INSTALL		= 0x00000020;
		public const uint PAGE_DIAGNOSIS	= 0x00000040;
		public const uint PAGE_INFO			= 0x00000080;
		public const uint PAGE_SERVER		= 0x00000100;
		public const uint PAGE_CLIENT		= 0x00000200;
		public const uint PAGE_ALL			= 0x80000000;
	}
	#endregion

	#region ControlPanel

	public class WibukeyControlPanel
	{
		/// <summary>
		/// Assigned only in the constructor and left null when neither Is32Bit nor Is64Bit holds,
		/// so both Show methods rely on one of them being true.
		/// </summary>
		private DllImports DllCaller;
		#region Constructors

		public WibukeyControlPanel()
		{
			if(DllImports.Is32Bit)
				DllCaller = new Dll32();
			else if(DllImports.Is64Bit)
				DllCaller = new Dll64();
		}
		#endregion

		#region String 

		public void ShowCplPage(UInt32 Pages, UInt32 StartPages)
		{
			DllCaller.ShowControlPanel(Pages, (int)StartPages);			
		}

		/// <summary>
		/// PAGE_ALL is the top bit 0x80000000, kept apart from the single-page bits; the start page
		/// is fixed at 1.
		/// </summary>
		public void ShowAllPages()
		{
			DllCaller.ShowControlPanel(CONTROLPANEL_FLAGS.PAGE_ALL, 1);			
		}
		#endregion
	}
	#endregion
}
